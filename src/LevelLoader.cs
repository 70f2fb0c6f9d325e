/*
 * Loads scenes by name, with a configurable menu scene that defaults to "menu".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
	public string menuSceneName = "menu";

	public void LoadScene(string level)
	{
		SceneManager.LoadScene(level);
	}

	public void LoadMenu()
	{
		SceneManager.LoadScene(menuSceneName);
	}
}
