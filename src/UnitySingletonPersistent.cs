using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A singleton pattern for Unity. Apply this to any class you will be deriving that needs to be a singleton.
/// </summary>
/// <typeparam name="T">The type that you wish to make a singleton.</typeparam>
public class UnitySingletonPersistent<T> : MonoBehaviour where T : Component
{
    /// <summary>
    /// Static per closed generic type, so each T has its own instance.
    /// </summary>
    private static T _instance;
    public static T Instance
    {
        //this is the implementation a static singleton pattern. Instance lazy loads the singleton instance of this class (if the instance has not yet been assigned)
        get
        {
            if (UnitySingletonPersistent<T>._instance == null)
            {
                // Prefers an instance already in a scene, and creates a new GameObject only when
                // none exists.
                UnitySingletonPersistent<T>._instance = FindObjectOfType(typeof(T)) as T;
            }
            if (UnitySingletonPersistent<T>._instance == null)
            {
                GameObject go = new GameObject();
                UnitySingletonPersistent<T>._instance = go.AddComponent(typeof(T)) as T;
            }

            return UnitySingletonPersistent<T>._instance;
        }
    }

    public virtual void Awake()
    {
        //this makes sure that our singleton object is persistent across the loading of scenes
        DontDestroyOnLoad(gameObject);

        // Keeps whichever instance is already registered. Any other object that wakes while one is set
        // destroys its whole GameObject, including its other components.
        if (UnitySingletonPersistent<T>._instance == null)
        {
            UnitySingletonPersistent<T>._instance = this as T;
        }
        else if (UnitySingletonPersistent<T>._instance != this)
        {
            //if we already have an instance when we awake, just destroy the new instance. There can be only one!
            Destroy(gameObject);
        }
    }
}
