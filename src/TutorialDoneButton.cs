/*
 * Ends the tutorial: raises its event and plays the sound, sends the step-two analytics event only
 * on the first completion, then sets the tutorial flag and saves it.
 */
using UnityEngine;

public class TutorialDoneButton : MonoBehaviour 
{
	public void OnTutorialDoneButtonClicked()
	{
		// Handlers run before the flag is set, so they still see its old value.
		SceneEventManager.TriggerTutorialDoneButtonClicked();
		GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_PICK");

		if (!GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.IsTutorialPlayedFirstTime)
		{
			AnalyticsEventManager.SendEvent("TUTORIAL_STEP_2_COMPLETED");
		}
		
		GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.IsTutorialPlayedFirstTime = true;
		GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.Save();
	}
}
