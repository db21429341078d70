/*
 * Hides the score and high score texts when a game finishes and shows them again once the scene is
 * cleaned. It listens to both events only while enabled.
 */
using UnityEngine;

public class ScorePanel : MonoBehaviour 
{
	[SerializeField] private GameObject scoreTextGO;
	[SerializeField] private GameObject highScoreTextGO;

	private void OnEnable() 
	{
		GameplayEventManager.OnGameFinished += OnGameFinished;
		SceneEventManager.OnSceneCleaned += OnSceneCleaned;
	}

	private void OnDisable()
	{
		GameplayEventManager.OnGameFinished -= OnGameFinished;
		SceneEventManager.OnSceneCleaned -= OnSceneCleaned;
	}

	private void OnGameFinished() 
	{
		Hide();
	}

	private void OnSceneCleaned() 
	{
		Show();
	}

	/// <summary>
	/// Both objects must be assigned in the inspector, or this call throws.
	/// </summary>
	private void Show() 
	{
		scoreTextGO.SetActive(true);
		highScoreTextGO.SetActive(true);
	}

	private void Hide()
	{
		scoreTextGO.SetActive(false);
		highScoreTextGO.SetActive(false);
	}
}
