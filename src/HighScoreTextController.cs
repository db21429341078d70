/*
 * Copies the high score into every assigned Text whenever OnHighScoreUpdated fires. It listens
 * only while enabled, removing its handler in OnDisable so the static event keeps no reference to
 * a disabled component.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreTextController : MonoBehaviour {

    #region Private Variables
    [SerializeField] Text[] highScoreTexts;
    #endregion

    #region Unity Methods
    void OnEnable() {
        GameplayEventManager.OnHighScoreUpdated+=OnHighScoreUpdated;
    }

    void OnDisable() {
        GameplayEventManager.OnHighScoreUpdated-=OnHighScoreUpdated;
    }
    #endregion

    #region Event Handlers
    void OnHighScoreUpdated(int highScore) {
        PopulateHighScoreText(highScore);
    }

    #endregion

    #region Methods
    void PopulateHighScoreText(int highScore) {
        // Update high score by the input specified
        foreach (Text highScoreText in highScoreTexts) {
            highScoreText.text=highScore.ToString();
        }
    }

    #endregion
}
