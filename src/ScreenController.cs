/*
 * Switches which UI screen is shown in response to button events and the game-finished event.
 * Play, restart and tutorial-done hide every overlay screen and bring the game screen to the
 * front. Pause, home, tutorial and game over each activate one screen and move it to the last
 * sibling so it draws on top. The game screen itself is never deactivated here, only reordered.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour
{
    [SerializeField] private RectTransform menuScreen;
    [SerializeField] private RectTransform gameScreen;
    [SerializeField] private RectTransform pauseScreen;
    [SerializeField] private RectTransform gameOverScreen;
    [SerializeField] private RectTransform tutorialScreen;

    private void OnEnable()
    {
        SceneEventManager.OnPlayButtonClicked += OnPlayButtonClicked;
        SceneEventManager.OnRestartButtonClicked += OnRestartButtonClicked;
        SceneEventManager.OnPauseButtonClicked += OnPauseButtonClicked;
        SceneEventManager.OnHomeButtonClicked += OnHomeButtonClicked;
        SceneEventManager.OnTutorialButtonClicked += OnTutorialButtonClicked;
        SceneEventManager.OnTutorialDoneButtonClicked += OnTutorialDoneButtonClicked;
        GameplayEventManager.OnGameFinished += OnGameFinished;
	}

    private void OnDisable()
    {
        SceneEventManager.OnPlayButtonClicked -= OnPlayButtonClicked;
        SceneEventManager.OnRestartButtonClicked -= OnRestartButtonClicked;
        SceneEventManager.OnPauseButtonClicked -= OnPauseButtonClicked;
        SceneEventManager.OnHomeButtonClicked -= OnHomeButtonClicked;
        SceneEventManager.OnTutorialButtonClicked -= OnTutorialButtonClicked;
        SceneEventManager.OnTutorialDoneButtonClicked -= OnTutorialDoneButtonClicked;
        GameplayEventManager.OnGameFinished -= OnGameFinished;
    }

    private void OnPlayButtonClicked()
    {
        // The game screen is not toggled here, so hiding the four overlays is what reveals it.
        HideAllScreens();
        gameScreen.SetAsLastSibling();
    }

    private void OnTutorialDoneButtonClicked()
    {
        HideAllScreens();
        gameScreen.SetAsLastSibling();
    }

    private void OnGameFinished()
    {
        // The game-over screen is shown on top of whatever is visible, without hiding the other
        // screens.
        gameOverScreen.gameObject.SetActive(true);
        gameOverScreen.SetAsLastSibling();
    }

    private void OnRestartButtonClicked()
    {
        HideAllScreens();
        gameScreen.SetAsLastSibling();
    }
    
    private void OnPauseButtonClicked()
    {
        pauseScreen.gameObject.SetActive(true);
        pauseScreen.SetAsLastSibling();
    }
    
    private void OnHomeButtonClicked()
    {
        menuScreen.gameObject.SetActive(true);
        menuScreen.SetAsLastSibling();
    }

    private void OnTutorialButtonClicked()
    {
        tutorialScreen.gameObject.SetActive(true);
        tutorialScreen.SetAsLastSibling();
    }

    /// <summary>
    /// Covers the four overlay screens and leaves the game screen as it is.
    /// </summary>
    private void HideAllScreens()
    {
        gameOverScreen.gameObject.SetActive(false);
        pauseScreen.gameObject.SetActive(false);
        menuScreen.gameObject.SetActive(false);
        tutorialScreen.gameObject.SetActive(false);
    }
}
