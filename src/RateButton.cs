/*
 * Opens a fixed store URL through Application.OpenURL whenever RateUS is called.
 */
using UnityEngine;

public class RateButton : MonoBehaviour {

	public void RateUS()
    {
        Application.OpenURL("market://details?id=com.belsara.drawtheline");
    }	
}
