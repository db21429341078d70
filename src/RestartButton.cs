/*
 * Click handler that raises the restart event, then plays the click sound and sends the restart
 * analytics event.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour
{
	public void OnRestartButtonClicked() 
	{
		SceneEventManager.TriggerRestartButtonClicked();
		GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_PICK");

		AnalyticsEventManager.SendEvent("BUTTON_TAPPED_RESTART");
	}
}
