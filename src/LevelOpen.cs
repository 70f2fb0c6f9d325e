/*
 * Declares a serialized debug flag and a LevelList field; its Awake, Start and Update methods have
 * empty bodies.
 */
using UnityEngine;

public class LevelOpen : MonoBehaviour
{

    [SerializeField] private bool m_debugOpenAll = false;

    LevelList m_levelList;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
        
        
    }
}
