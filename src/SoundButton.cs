/*
 * Click handler that raises the sound button event, then plays the click sound and sends the sound
 * analytics event.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour 
{
	public void OnSoundButtonClicked()
	{
		SceneEventManager.TriggerSoundButtonClicked();
		GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_PICK");

		AnalyticsEventManager.SendEvent("BUTTON_TAPPED_SOUND");
	}
}
