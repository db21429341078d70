/*
 * Copies the score into every assigned Text whenever OnScoreUpdated fires. It subscribes only
 * while enabled and unsubscribes in OnDisable, so the static event holds no handler of a disabled
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTextController : MonoBehaviour {

    #region Private Variables
    [SerializeField] Text[] scoreTexts;
    #endregion

    #region Unity Methods
    void OnEnable() {
        GameplayEventManager.OnScoreUpdated+=OnScoreUpdated;
    }

    void OnDisable() {
        GameplayEventManager.OnScoreUpdated-=OnScoreUpdated;
    }
    #endregion

    #region Event Handlers
    void OnScoreUpdated(int score) {
        PopulateScoreText(score);
    }

    #endregion

    #region Methods
    void PopulateScoreText(int score) {
        // Update score by the input specified
        foreach (Text scoreText in scoreTexts) {
            scoreText.text=score.ToString();
        }
    }

    #endregion
}
