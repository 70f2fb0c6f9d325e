/*
 * Singleton holding the ordered scene names of the levels. Level numbers are 1-based indices into
 * that list, and each level's saved stars are kept in PlayerPrefs under its scene name. It loads
 * levels by number, remembers the last one loaded for LoadNextLevel, and sums the stars to decide
 * which levels are open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LevelList : MonoBehaviourSingleton<LevelList>
{
	[SerializeField]
	private List<string> levels;
	int currentLevel;

	#region public getters
	public List<string> Levels
	{
		get { return levels; }
		set { levels = value; }
	}
	#endregion

	private void Awake()
	{
	}

	public void LoadLevel(int l)
	{
		Debug.Log(levels[l-1]);
		SceneManager.LoadScene(levels[l-1]);
		currentLevel = l;
	}

	public void LoadNextLevel()
	{
		if (LevelIsOpen(currentLevel + 1))
		{
			LoadLevel(currentLevel + 1);
		}
	}

	public int CurrentLevel()
	{
		return currentLevel;
	}

	public int LevelStarsCount(int l)
	{
		return PlayerPrefs.GetInt(levels[l - 1], 0);
	}

	public int TotalScore()
	{
		int score = 0;

		foreach (var lvl in levels)
		{
			score += PlayerPrefs.GetInt(lvl, 0);
		}

		return score;
	}

	public int TotalCompletedLevels()
	{
		int completed = 0;

		foreach (var lvl in levels)
		{
			if (PlayerPrefs.GetInt(lvl, 0) > 0)
				completed ++;
		}

		return completed;
	}

	public bool IsCompleted(int l)
	{
		// Level 1, and any number below it, counts as completed.
		if (l < 2)
		{
			return true;
		}
		else
		{
			if (PlayerPrefs.GetInt(levels[l - 1], 0) > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

	}

	public bool LevelIsOpen(int l)
	{
		bool res = true;
		int score = TotalScore();

		// Level 5 needs 11 stars (5 × 2.2). With fewer it stays closed unless level 5 itself or
		// level 4 has stars, because the checks below override this result.
		if (l > 3 && score < l*2.2f)
		{
			res = false;
		}

		if (l > levels.Count)
		{
			return false;
		}
		else
		{
			if (IsCompleted(l))
			{
				res = true;
			}
			else if (l >= 2 && IsCompleted(l-1))
			{
				res = true;
			}
		}
		return res;
	}

	public int LevelCount()
	{
		return levels.Count;
	}
}
