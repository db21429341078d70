/*
 * Click handler that raises the home event, then plays the click sound and sends the home
 * analytics event, in that order.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour 
{
	public void OnHomeButtonClicked()
	{
		SceneEventManager.TriggerHomeButtonClicked();
		GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_PICK");

		AnalyticsEventManager.SendEvent("BUTTON_TAPPED_HOME");
	}
}
