/*
 * Routes the play click by the saved tutorial flag: once it is set, a game starts and the tap is
 * logged; before that, the tutorial opens instead. The sound plays in both cases.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
	public void OnPlayButtonClicked() 
	{
		if (GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.IsTutorialPlayedFirstTime)
		{
			SceneEventManager.TriggerPlayButtonClicked();

			AnalyticsEventManager.SendEvent("BUTTON_TAPPED_PLAY");
		}
		else
		{
			SceneEventManager.TriggerTutorialButtonClicked();
		}
		
		GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("EXPLODE_3");
	}
}
