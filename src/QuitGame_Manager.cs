/*
 * Each time it is enabled, hides every entry in Games and shows one picked at random; the int
 * Random.Range excludes its maximum, so any index can be chosen. OpenLink logs an analytics event
 * when IntegrationManager exists, then opens the URL.
 */
using UnityEngine;

public class QuitGame_Manager : MonoBehaviour
{

    public GameObject[] Games;


    void OnEnable()
    {
        foreach (GameObject g in Games)
        {
            g.SetActive(false);
        }

        int temp = Random.Range(0, Games.Length);

        Games[temp].SetActive(true);


    }

    public void OpenLink(string url)
    {
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.UpdateAnalytics("Quit Panel Games Clicked");
        }
        Application.OpenURL(url);
    }

}
