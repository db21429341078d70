/*
 * Reloads the main scene directly by build index, so the value of SceneName.MAIN must equal that
 * index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetButton : MonoBehaviour 
{
	public void OnResetButtonClicked()
	{
		SceneManager.LoadScene((int)SceneName.MAIN);
	}
}
