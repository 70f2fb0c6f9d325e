/*
 * Fades a CanvasGroup in or out with coroutines. Each frame it makes the group interactive and
 * raycast-blocking only while alpha is above zero. It hides the exit button on iOS, and ExitGame
 * quits the application.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CanvasGroup))]
public class PanelController : MonoBehaviour
{
	CanvasGroup group;

	public GameObject exitButton;
	public float Fade = 2f;

	void Awake()
	{
		group = GetComponent<CanvasGroup>();

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			exitButton.SetActive(false);
		}
	}

	void Update()
	{
		if (group.alpha <= 0)
		{
			group.interactable = false;
			group.blocksRaycasts = false;
		}
		else
		{
			group.interactable = true;
			group.blocksRaycasts = true;
		}

	}

	public void FadeIn()
	{
		StartCoroutine("FadeInCoroutine");
	}

	public void FadeOut()
	{
		StartCoroutine("FadeOutCoroutine");
	}

	IEnumerator FadeInCoroutine()
	{
		float t = group.alpha;

		while (t <= 1)
		{
			group.alpha = t;
			yield return null;
			// The step is fixedDeltaTime times Fade per frame, whatever the frame time: with Fade
			// 2 and a 0.02 step, alpha rises 0.04 per frame.
			t += Time.fixedDeltaTime * Fade;
		}

		if (group.alpha > 0.05f)
		{
			group.alpha = 1;
		}
	}

	IEnumerator FadeOutCoroutine()
	{
		float t = group.alpha;

		while (t >= 0)
		{
			group.alpha = t;
			yield return null;
			t -= Time.fixedDeltaTime * Fade;
		}

		if (group.alpha < 0.05f)
		{
			group.alpha = 0;
		}
	}

	public void ExitGame()
	{
		Application.Quit();
	}
}
