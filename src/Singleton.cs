using UnityEngine;

/// <summary>
/// MonoBehaviour singleton. Instance creates a GameObject named after T on first use and keeps it
/// across scenes; the payment bridge is found by that name ("egameSDK").
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so it is replaced by a new one.
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    /// <summary>
    /// A component added by other means becomes the instance when there is none. A subclass that
    /// declares its own Awake replaces this one.
    /// </summary>
    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = (T)this;
        }
    }

    public static void DestorySingleton()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
    }

    public virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
