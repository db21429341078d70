/*
 * Shows the high score by rewriting its Text whenever the gameplay high-score event fires. It
 * listens only while enabled, so any update raised while it is disabled is missed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreText : MonoBehaviour 
{
	[SerializeField] private Text highScoreText;

	private void OnEnable() 
	{
		GameplayEventManager.OnHighScoreUpdated += OnHighScoreUpdated;
	}

	private void OnDisable()
	{
		GameplayEventManager.OnHighScoreUpdated -= OnHighScoreUpdated;
	}

	private void OnHighScoreUpdated(int highScore) 
	{
		PopulateHighScoreText(highScore);
	}

	private void PopulateHighScoreText(int highScore) 
	{
		highScoreText.text = highScore.ToString();
	}
}
