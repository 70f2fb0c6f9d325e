/*
 * Fills this object with one button per level, named and labelled with its 1-based number. Each
 * button is disabled when its level is locked and shows that level's saved stars.
 */
using UnityEngine;

public class GenerateLevelList : MonoBehaviour
{
	public LevelLoadButton selectLevelButtonPrefab;
	public int count;

	void Start()
	{
		for (int i = 1; i <= LevelList.Instance.LevelCount(); i++)
		{
			LevelLoadButton newLvlBtn = Instantiate(selectLevelButtonPrefab);
			newLvlBtn.gameObject.transform.SetParent(transform, false);
			newLvlBtn.gameObject.name = i.ToString();
			newLvlBtn.transform.localScale = Vector3.one;

			if (!LevelList.Instance.LevelIsOpen(i))
				newLvlBtn.SetInteractable(false);

			newLvlBtn.SetText(i.ToString());
			newLvlBtn.SetStars(LevelList.Instance.LevelStarsCount(i));
		}
	}

	void Update()
	{
	}
}
