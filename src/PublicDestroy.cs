/*
 * Destroys this component's GameObject whenever SelfDestroy is called.
 */
using UnityEngine;

public class PublicDestroy : MonoBehaviour
{
    public void SelfDestroy()
    {        
        Destroy(gameObject);
    }
}
