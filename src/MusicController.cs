/*
 * Keeps its GameObject alive across scene loads with DontDestroyOnLoad.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }
}
