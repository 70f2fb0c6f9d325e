/*
 * Level select button whose click hides the ad banner and loads the level whose number is parsed
 * from the object's name. SetStars shows one star per point, up to three.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class LevelLoadButton : MonoBehaviour
{
	Button button;
	public Transform star1;
	public Transform star2;
	public Transform star3;
	public Text txt;

	private void Awake()
	{
		button = GetComponent<Button>();
		// The name is read at click time, so renaming the object after Instantiate, when Awake has
		// already run, still takes effect; it must parse as an integer.
		button.onClick.AddListener((() => OnClick(transform.name)));

		star1.gameObject.SetActive(false);
		star2.gameObject.SetActive(false);
		star3.gameObject.SetActive(false);
	}

	public void SetText(string t)
	{
		txt.text = t;
	}

	public void SetInteractable(bool i)
	{
		if (button)
			button.interactable = i;
	}

	public void SetStars(int s)
	{
		if (s > 0)
		{
			star1.gameObject.SetActive(true);

			if (s > 1)
			{
				star2.gameObject.SetActive(true);
				
				if (s > 2)
				{
					star3.gameObject.SetActive(true);
				}
			}
		}
	}

	private void OnClick(string level)
	{
		AdController.Instance.HideBanner();
		LevelList.Instance.LoadLevel(int.Parse(level));
	}
}
