/*
 * Settings menu that, on start, hides buttons that do not apply to the running platform or to a
 * bought no-ads product, and restores the music toggle from the saved "Music" preference. The
 * toggle handler writes that preference back and pauses and mutes the global audio listener when
 * music is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigMenuController : MonoBehaviour
{
	public Button noAdButton;
	public Button slowdownButton;
	public Button restorePurchases;
	public Toggle musicToggle;

	public Button openAllButton;

	void Start()
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			HideRestorePurchasesButton();
		}

		if (Purchaser.IsBought(Purchaser.kProductIDNoAD))
		{
			HideNoADButton();
		}

		// The open-all button stays visible only in Windows player builds.
		if (Application.platform != RuntimePlatform.WindowsPlayer)
		{
			openAllButton.gameObject.SetActive(false);
		}
		// A missing key defaults to 1, so music starts on until it is turned off.
		musicToggle.isOn = PlayerPrefs.GetInt("Music", 1) != 0;
	}

	public void HideNoADButton()
	{
		noAdButton.gameObject.SetActive(false);
	}

	public void HideSlowdownButton()
	{
		slowdownButton.gameObject.SetActive(false);
	}

	public void HideRestorePurchasesButton()
	{
		restorePurchases.gameObject.SetActive(false);
	}

	public void OnMusicToggleChanged(bool music)
	{
		// The toggle's own isOn state is read here; the bool argument is not used.
		if (musicToggle.isOn)
		{
			PlayerPrefs.SetInt("Music", 1);
			AudioListener.pause = false;
			AudioListener.volume = 1f;
		}
		else
		{
			PlayerPrefs.SetInt("Music", 0);
			AudioListener.pause = true;
			AudioListener.volume = 0f;
		}
	}

	public void OpenAll()
	{
		for (int i = 1; i <= 20; ++i)
		{
			// Keys run from Level0_1 to Level0_20, and each is set to 3.
			string key = "Level" + 0 + "_" + i.ToString();

			PlayerPrefs.SetInt(key, 3);
		}
	}
}
