/*
 * Menu top bar. It shows the stored cash total on start and opens the store, more-games,
 * daily-bonus and watch-video panels. It also sends the player to the app's store page for rating
 * and forwards non-consumable purchases by id to the integration manager. Most buttons play the
 * click sound whenever a sound controller exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarUI : MonoBehaviour {
    public GameObject storeUI;
    public GameObject backBtn;
    public GameObject cam;
    public GameObject totalCash_txt;
    public GameObject popUp;
    public GameObject MoreGamesPanel;
    public GameObject dailybonus;
    UIHandler uiHandler;
   
    void Start()
    {    
        // The label reads the stored total, so it shows cash saved in earlier sessions.
        TotalCashUI();
        uiHandler = FindObjectOfType<UIHandler>();
	}
   

    public void StoreBtnPressed()
    {
        if (GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.ButtonClick();
        }

        storeUI.SetActive(true);
        backBtn.SetActive(true);
        cam.SetActive(false);
    }

    public void TotalCashUI()
    {
        totalCash_txt.GetComponent<Text>().text = Constants.GetTotalCash().ToString();
       
    }
    public void MoreGames()
    {
        if (GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.ButtonClick();
        }

        MoreGamesPanel.SetActive(true);
        // The more-games panel and its UIHandler back button are shown together here;
        // ExitMoreGamePanel hides both.
        uiHandler.backMoreGame.SetActive(true);
    }

    public void dailyBonus()
    { 
         dailybonus.SetActive(true);
        
    }  



    public void RateUs()
    {

        if (GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.ButtonClick();
        }
        // Marks the game as rated before leaving the app for the store page built from the bundle
        // identifier.
        RateUS_Popup.instance.SetGameAsRated();
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
    }

   
    public void ExitMoreGamePanel()
    {
        if (GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.ButtonClick();
        }
        MoreGamesPanel.SetActive(false);
        uiHandler.backMoreGame.SetActive(false);
        IntegrationManager.Instance.SpecialAdsCalling();
    }
    public void WatchVideo()
    {
        if (GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.ButtonClick();
        }
      
        GameObject pop = Instantiate(popUp) as GameObject;
        // setPopUp receives a title, a message, a button label and the identifier watch_video.
        pop.GetComponent<GenericPopUp>().setPopUp("Watch Video", "Watch Video to get Cash.", "Watch Video", "watch_video");
        pop.transform.SetParent(gameObject.transform, false);

        IntegrationManager.Instance.UpdateAnalytics("WatchVideo Button", "Click", "True", 1);


    }

    public void PurchaseNonConsumable(string InAppID)
    {
        IntegrationManager.Instance.Purchase_NonConsumable(InAppID);
    }
}
