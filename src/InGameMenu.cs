/*
 * Pause menu canvas, hidden at start and shown on the "InGameMenu" event. Resume unpauses through
 * the level manager and hides it, as does any "UnPause" event.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour
{
	private Canvas c;

	private void Awake()
	{
		c = GetComponent<Canvas>();
	}

	private void Start()
	{
		c.enabled = false;
		EventManager.StartListening("InGameMenu", DoInGameMenu);
		EventManager.StartListening("UnPause", UnPause);
	}

	void DoInGameMenu()
	{
		c.enabled = true;
	}

	private void UnPause()
	{
		c.enabled = false;
	}

	public void GoToMainMenu()
	{
		LevelManager.Instance.ExitLevel();
	}

	public void ResumeButton()
	{
		LevelManager.Instance.UnpauseGame();
		UnPause();
	}
}
