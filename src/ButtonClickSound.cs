/*
 * Plays the assigned clip on this object's AudioSource whenever the Button on the same object is
 * clicked; if there is no Button, nothing is hooked up.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.AudioSource))]
public class ButtonClickSound : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClip;
    UnityEngine.UI.Button btn;
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // Play on awake is turned off, so the clip sounds only on a click.
        audioSource.playOnAwake = false;
        audioSource.clip = audioClip;
        btn = GetComponent<UnityEngine.UI.Button>();
        if(btn)
        {
            btn.onClick.AddListener(() =>
                {
                    Click();
                });
        }
    }

    void Click()
    {
        audioSource.Play();
    }
}
