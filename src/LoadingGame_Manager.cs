/*
 * Shows this object once per run of the app: isDisplayed is static and outlives scene loads, so a
 * later Start hides it at once. A link, the play button or Escape hides it; isClicked records a
 * link open.
 */
using UnityEngine;

public class LoadingGame_Manager : MonoBehaviour
{

    public static bool isDisplayed;
    public static bool isClicked;

    void Start()
    {
        if (isDisplayed)
        {
            this.gameObject.SetActive(false);
        }
        isDisplayed = true;
    }

    public void OpenLink(string url)
    {
        isClicked = true;
        Application.OpenURL(url);
        this.gameObject.SetActive(false);
    }

    public void btnPlayClick()
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            btnPlayClick();
        }
    }




}
