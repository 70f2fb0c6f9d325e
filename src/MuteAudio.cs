/*
 * Applies the saved Music preference at Start: a stored 0 pauses and silences the global
 * AudioListener, while any other value, or no saved value, restores full volume.
 */
using UnityEngine;

public class MuteAudio : MonoBehaviour
{
    void Start()
    {
        var musicEnabled = PlayerPrefs.GetInt("Music", 1) != 0;

        if (musicEnabled)
        {
            AudioListener.pause = false;
            AudioListener.volume = 1f;
        }
        else
        {
            AudioListener.pause = true;
            AudioListener.volume = 0f;
        }
    }
}
