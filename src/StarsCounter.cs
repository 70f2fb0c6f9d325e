/*
 * Shows once, at start, the total saved stars across all levels in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsCounter : MonoBehaviour
{
	Text txt;

	void Awake()
	{
		txt = GetComponent<Text>();
	}

	void Start()
	{
		txt.text = CountStars().ToString();
	}

	int CountStars()
	{
		int s = 0;

		foreach (string lvl in LevelList.Instance.Levels)
		{
			s += PlayerPrefs.GetInt(lvl, 0);
		}

		return s;
	}

	void Update()
	{

	}
}
