using UnityEngine;

/// <summary>
/// Base for a MonoBehaviour kept once across scene loads; Instance is looked up in the scene when
/// not yet known and is null when the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new one is looked up.
            if (instance == null)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }

    protected virtual void Awake()
    {
        // The one Instance finds is kept across scene loads; a later copy removes its own object,
        // as MoreGameSingleton does.
        if (Instance == this)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
