/*
 * Click handler that raises the tutorial-next event and plays the click sound, with no analytics.
 */
using UnityEngine;

public class TutorialNextButton : MonoBehaviour 
{
	public void OnTutorialNextButtonClicked()
	{
		SceneEventManager.TriggerTutorialNextButtonClicked();
		GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_PICK");
	}
}
