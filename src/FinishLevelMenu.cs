/*
 * End-of-level canvas, hidden at start and shown on the "FinishLevel" event. The stars animator is
 * set from the level manager's CompleteLevel value, and the slowdown bonus image is shown only
 * when that bonus was added. The next-level button is enabled only when the following level is
 * open. Any "UnPause" event, restart or next-level action hides the canvas again.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishLevelMenu : MonoBehaviour
{
	private Canvas c;
	public Text completeCount;
	public Button nextLevelButton;
	public Animator starsAnim;
	public Image slowdownBonusImage;

	private void Awake()
	{
		c = GetComponent<Canvas>();
	}

	private void Start()
	{
		c.enabled = false;
		EventManager.StartListening("FinishLevel", OnFinishLevel);
		EventManager.StartListening("UnPause", UnPause);

		slowdownBonusImage.gameObject.SetActive(false);
	}

	private void OnFinishLevel()
	{
		starsAnim.StopPlayback();
		starsAnim.SetInteger (Animator.StringToHash("Stars"), LevelManager.Instance.CompleteLevel);

		// CurrentLevel is 1-based, so adding 1 gives the following level's number.
		if (LevelList.Instance.LevelIsOpen(LevelList.Instance.CurrentLevel() + 1))
		{
			nextLevelButton.interactable = true;
			// The listener is removed before it is added, so repeated finishes on this menu keep
			// a single handler.
			nextLevelButton.onClick.RemoveListener(LoadNextLevel);
			nextLevelButton.onClick.AddListener(LoadNextLevel);
		}
		else
		{
			nextLevelButton.interactable = false;
		}


		c.enabled = true;

		slowdownBonusImage.gameObject.SetActive(LevelManager.Instance.slowdownBonusAdded);
	}

	void LoadNextLevel()
	{
		UnPause();
		LevelManager.Reset();
		LevelList.Instance.LoadNextLevel();
	}

	private void UnPause()
	{
		c.enabled = false;
	}

	public void GoToMainMenu()
	{
		LevelManager.Instance.ExitLevel();
	}

	public void RestartButton()
	{
		UnPause();
		LevelManager.Instance.RestartLevel();
	}
}
