/*
 * Deactivates this component's GameObject whenever DoDeactive is called.
 */
using UnityEngine;

public class PublicDeactive : MonoBehaviour
{
    public void DoDeactive()
    {
        gameObject.SetActive(false);
    }
}
