/*
 * Click handler that raises the pause event, then plays the click sound and sends the pause
 * analytics event.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour 
{
	public void OnPauseButtonClicked()
	{
		SceneEventManager.TriggerPauseButtonClicked();
		GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_PICK");

		AnalyticsEventManager.SendEvent("BUTTON_TAPPED_PAUSE");
	}
}
