/*
 * Shows the ad banner through the AdController singleton when the scene starts.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{    
    void Start()
    {                
        MonoBehaviourSingleton<AdController>.Instance.ShowBanner();
    }
}
