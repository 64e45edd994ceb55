//-----------------------------------------------------------------
// Singleton Instance Class.
// This class used for make singleton instance of monobehaviour.
//-----------------------------------------------------------------
using UnityEngine;

public class MoreGameSingleton : MonoBehaviour
{
    public static MoreGameSingleton instance;

    void Awake()
    {
        // If the instance variable stored in the field is null then 
        // set the instance variable to the current object and 
        // ensure it isn't destroyed when the scene reloads.
        if (instance == null)
        {
            instance = GetComponent<MoreGameSingleton>();
            // Keeps the first panel alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != GetComponent<MoreGameSingleton>())
        {
            // A later copy arriving with a new scene removes itself, leaving the first panel as
            // the only one.
            Destroy(this.gameObject);
        }
    }
}
