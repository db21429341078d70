/*
 * Click handler that raises the tutorial event, then plays the click sound and sends the tutorial
 * analytics event.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour 
{
	public void OnTutorialButtonClicked()
	{
		SceneEventManager.TriggerTutorialButtonClicked();
		GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_PICK");

		AnalyticsEventManager.SendEvent("BUTTON_TAPPED_TUTORIAL");
	}
}
