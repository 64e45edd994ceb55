using UnityEngine;

/// <summary>
/// Asks the player to rate the game until it is marked rated.
/// </summary>
public class RateUS_Popup : MonoBehaviour
{
    public static RateUS_Popup instance;
    public GameObject popUpPanel;

    void Awake()
    {
        instance = this;
    }

    public void CheckRateUS()
    {
        // Stored 1 means rated; a missing key shows the panel.
        if (PlayerPrefs.GetInt("GameRated", 0) == 0)
        {
            popUpPanel.SetActive(true);
        }
    }

    public void SetGameAsRated()
    {
        PlayerPrefs.SetInt("GameRated", 1);
        popUpPanel.SetActive(false);
    }

    public void RateNow()
    {
        // Same as TopBarUI.RateUs: marked rated first, then the store page opens.
        SetGameAsRated();
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
    }

    public void Later()
    {
        popUpPanel.SetActive(false);
    }
}
