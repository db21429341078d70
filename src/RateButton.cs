/*
 * Sends the rate analytics event, then opens the store listing URL.
 */
using UnityEngine;

public class RateButton : MonoBehaviour 
{
	public void OnRateButtonClicked()
	{
		AnalyticsEventManager.SendEvent("BUTTON_TAPPED_RATE");

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.lanveren.obdalor6");
	}
}
