/*
 * In-game overlay canvas, hidden on the "Pause" event and shown on "UnPause"; its buttons hand the
 * menu and restart actions to the level manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
	private Canvas c;

	private void Awake()
	{
		c = GetComponent<Canvas>();
		c.enabled = true;
		EventManager.StartListening("Pause", Pause);
		EventManager.StartListening("UnPause", UnPause);
	}

	private void Pause()
	{
		c.enabled = false;
	}

	private void UnPause()
	{
		c.enabled = true;
	}

	public void InGameMenu()
	{
		LevelManager.Instance.DoInGameMenu();
	}

	public void RestartGame()
	{
		LevelManager.Instance.RestartLevel();
	}
}
