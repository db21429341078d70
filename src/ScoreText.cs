/*
 * Rewrites its Text with the score each time the gameplay score event fires. While disabled it
 * misses updates and keeps the last value shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour 
{
	[SerializeField] private Text scoreText;

	private void OnEnable() 
	{
		GameplayEventManager.OnScoreUpdated += OnScoreUpdated;
	}

	private void OnDisable()
	{
		GameplayEventManager.OnScoreUpdated -= OnScoreUpdated;
	}

	private void OnScoreUpdated(int score) 
	{
		PopulateScoreText(score);
	}

	private void PopulateScoreText(int score) 
	{
		scoreText.text = score.ToString();
	}
}
