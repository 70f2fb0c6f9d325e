/*
 * Gives each MonoBehaviour type T a single lazily found instance. The first Instance access looks
 * up every active T in the scene, creates a new GameObject with a T if none exists, and otherwise
 * keeps the first one found and destroys the extra components. The chosen instance is then marked
 * DontDestroyOnLoad, and later calls return it until it is destroyed.
 */
using UnityEngine;

public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    private static object mLock = new object();

    public static T Instance
    { 
        get {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    // Only runs while no instance is cached or the cached one has been destroyed,
                    // which Unity's null comparison reports as null.
                    T[] instances = FindObjectsOfType(typeof(T)) as T[];

                    if (instances == null || instances.Length == 0)
                    {
                        GameObject go = new GameObject("(Singleton) " + typeof(T));
                        mInstance = go.AddComponent<T>();
                    }
                    else
                    {
                        if (instances.Length > 1)
                        {
                            Debug.LogWarning("[Singleton]: There is more than one instance of `" + typeof(T) +
                            "` in your scene. Destroying all, keeping only one...");

                            for (int i = 1, len = instances.Length; i < len; ++i)
                            {
                                // Destroys the extra components only, not their GameObjects.
                                GameObject.Destroy(instances[i]);
                            }
                        }
                        else if (instances.Length == 1)
                        {

                        }

                        mInstance = instances[0];
                    }

                    // Applies to the component's whole GameObject, so it survives scene loads.
                    DontDestroyOnLoad(mInstance);
                }

                return mInstance;
            } 
        } 
    }
}
