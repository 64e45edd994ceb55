using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message popup made from a prefab; its button does the kept action, then the popup removes
/// itself.
/// </summary>
public class GenericPopUp : MonoBehaviour
{
    public Text title_txt;
    public Text message_txt;
    public Text button_txt;
    string action;

    public void setPopUp(string title, string message, string buttonText, string action)
    {
        title_txt.text = title;
        message_txt.text = message;
        button_txt.text = buttonText;
        // "watch_video" plays a rewarded video worth 100 cash; "ok" only closes.
        this.action = action;
    }

    public void OkPressed()
    {
        if (action == "watch_video")
        {
            IntegrationManager.Instance.ShowUnityAds_RewardedVideo("Cash", 100);
        }
        Destroy(gameObject);
    }

    public void CrossPressed()
    {
        Destroy(gameObject);
    }
}
