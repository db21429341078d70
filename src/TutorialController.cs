/*
 * Steps through a two-page tutorial. The tutorial button resets to page one with a Next button,
 * and Next then shows page two with a Done button. Analytics events are sent only while the saved
 * data says the tutorial has not yet been played the first time.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    [SerializeField] private GameObject tutorialImage01GO;
    [SerializeField] private GameObject tutorialImage02GO;
    [SerializeField] private GameObject nextButtonGO;
    [SerializeField] private GameObject doneButtonGO;

    /// <summary>
    /// Counts Next presses since the tutorial button was last clicked.
    /// </summary>
    private int tutorialIndex;

    private void OnEnable()
    {
        SceneEventManager.OnTutorialButtonClicked += OnTutorialButtonClicked;
        SceneEventManager.OnTutorialNextButtonClicked += OnTutorialNextButtonClicked;
    }

    private void OnDisable()
    {
        SceneEventManager.OnTutorialButtonClicked -= OnTutorialButtonClicked;
        SceneEventManager.OnTutorialNextButtonClicked -= OnTutorialNextButtonClicked;
    }

    private void OnTutorialButtonClicked()
    {
        tutorialIndex = 0;

        tutorialImage01GO.SetActive(true);
        tutorialImage02GO.SetActive(false);
        nextButtonGO.SetActive(true);
        doneButtonGO.SetActive(false);

        if(!GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.IsTutorialPlayedFirstTime)
        {
            AnalyticsEventManager.SendEvent("TUTORIAL_STARTED");
        }
    }

    private void OnTutorialNextButtonClicked()
    {
        tutorialIndex++;

        // Only the first Next press changes the view. An index of 2 or more leaves everything as
        // it is.
        if(tutorialIndex == 1)
        {
            tutorialImage01GO.SetActive(false);
            tutorialImage02GO.SetActive(true);
            nextButtonGO.SetActive(false);
            doneButtonGO.SetActive(true);

            if (!GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.IsTutorialPlayedFirstTime)
            {
                AnalyticsEventManager.SendEvent("TUTORIAL_STEP_1_COMPLETED");
            }
        }
    }
}
