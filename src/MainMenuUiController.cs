/*
 * Main menu controller. On start it shows the banner, starts menu music and logs the screen; when
 * returning from a completed level, it opens mission selection with the back button in place of
 * exit. Buttons go through one coroutine that plays a click, waits 0.2 s, then acts on an id: 0
 * plays, 1 opens the spin panel, 7 the exit panel and 8 settings. Every id except the first-time
 * play path fades the screen with the Fading component on the sound controller before showing its
 * panel. Update mirrors the async scene load's progress on a scrollbar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenuUiController : MonoBehaviour
{

    public GameObject ExitUI;
    public GameObject SettingsUI;
    public GameObject StoreUI;
    public GameObject popUp;
    public GameObject SpinUI;
    public GameObject freeCashUI;
    UIHandler uiHandler;
    public GameObject exitBtn,backBtn,loadingUI;
    public Scrollbar progressSlider;
	/// <summary>
	/// Set only when the gameplay scene starts loading asynchronously; while it is null, Update
	/// leaves the scrollbar alone.
	/// </summary>
	private AsyncOperation ap;
    void Start()
    {
        uiHandler = FindObjectOfType<UIHandler>();
       
        IntegrationManager.Instance.ShowBanner();
        GameController.Instance.soundController.PlayMainMenuMusic();

        IntegrationManager.Instance.UpdateAnalytics("Main Menu Screen");

        // UIManager.GameCompleted sets this to 1 and UIManager.Start resets it to 0, so this
        // branch follows a finished level.
        if (GameController.Instance.cameFromLevelCompleted == 1)
        {
            uiHandler.mainMenuPanel.SetActive(false);
            uiHandler.missionSelectionPanel.SetActive(true);
            exitBtn.SetActive(false);
            backBtn.SetActive(true);
        }
    }
    public void Share()
    {
        string msg = "This is wonderful game, want to share with you https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
        IntegrationManager.Instance.Share(msg);
    }

	void Update()
	{
		// The scrollbar's size is used as a 0 to 1 fill bar that tracks AsyncOperation.progress.
		if (ap != null)
			progressSlider.size= ap.progress;
	}
    public void Play()
    {

        StartCoroutine(waitforSound(0));
    }
    public void FreeCashPressed()
    {
       
        GameObject coinObj = Instantiate(freeCashUI) as GameObject;
        // Parented under the store with worldPositionStays false, so the instance keeps its prefab
        // layout inside the store's canvas.
        coinObj.transform.SetParent(StoreUI.gameObject.transform, false);
    }

    public void settingPressed()
    {

        StartCoroutine(waitforSound(8));
    }
    public void CrossPressed()
    {
        StartCoroutine(waitforSound(7));
    }

    public void SpinCrossPressed()
    {

        SpinUI.SetActive(false);
        uiHandler.backSpin.SetActive(false);
        
    }
    public void SpinPressed()
    {

        StartCoroutine(waitforSound(1));
    }

    IEnumerator waitforSound(int id)
    {

        if (GameController.Instance.soundController != null)
        {
            GameController.Instance.soundController.ButtonClick();
        }
        yield return new WaitForSeconds(0.2f);
        switch (id)
        {
            case 0:
                // A missing key or the value None means no tutorial level has been completed, so
                // Play loads the gameplay scene directly. Once UIManager.GameCompleted stores
                // Done, Play opens mission selection instead.
                if (PlayerPrefs.GetString("MyTutorial") == "None" || !PlayerPrefs.HasKey("MyTutorial"))
                {
                    if (GameController.Instance.soundController != null)
                    {
                        GameController.Instance.soundController.StopMusic();
                    }
                    // The loading panel appears before the async load begins, so its scrollbar is
                    // visible while Update tracks progress.
                    loadingUI.SetActive(true);
					 ap = SceneManager.LoadSceneAsync("GamePlayScene");
                    IntegrationManager.Instance.SpecialAdsCalling();
                    IntegrationManager.Instance.HideBanner();
                    Resources.UnloadUnusedAssets();
                    
                }
                else
                {

                    // Alpha is reset to 0 before BeginFade(1) so each fade starts from clear. The
                    // returned duration sets the wait before the panel swap, and the component is
                    // disabled again afterward.
                    GameController.Instance.soundController.GetComponent<Fading>().enabled = true;

                    GameController.Instance.soundController.GetComponent<Fading>().alpha = 0;
                    float fadeTime = GameController.Instance.soundController.GetComponent<Fading>().BeginFade(1);

                    yield return new WaitForSeconds(fadeTime);
                    GameController.Instance.soundController.GetComponent<Fading>().enabled = false;
                    uiHandler.mainMenuPanel.SetActive(false);
                    uiHandler.missionSelectionPanel.SetActive(true);
                    exitBtn.SetActive(false);
                    backBtn.SetActive(true);

                    IntegrationManager.Instance.UpdateAnalytics("Play Button", "Click", "True", 1);
                }
                break;
            case 1:

                GameController.Instance.soundController.GetComponent<Fading>().enabled = true;
                GameController.Instance.soundController.GetComponent<Fading>().alpha = 0;
                float fadeTime1 = GameController.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime1);
                GameController.Instance.soundController.GetComponent<Fading>().enabled = false;
                SpinUI.SetActive(true);
                uiHandler.backSpin.SetActive(true);
                IntegrationManager.Instance.UpdateAnalytics("Spin Button", "Click", "True", 1);

                break;
            case 7:



                GameController.Instance.soundController.GetComponent<Fading>().enabled = true;
                GameController.Instance.soundController.GetComponent<Fading>().alpha = 0;
                float fadeTime2 = GameController.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime2);
                GameController.Instance.soundController.GetComponent<Fading>().enabled = false;
                ExitUI.SetActive(true);
                IntegrationManager.Instance.SpecialAdsCalling();
                IntegrationManager.Instance.UpdateAnalytics("Exit Button", "Click", "True", 1);

                break;
            case 8:
                GameController.Instance.soundController.GetComponent<Fading>().enabled = true;
                GameController.Instance.soundController.GetComponent<Fading>().alpha = 0;
                float fadeTime3 = GameController.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime3);
                GameController.Instance.soundController.GetComponent<Fading>().enabled = false;
                SettingsUI.SetActive(true);
                IntegrationManager.Instance.UpdateAnalytics("Settings Button", "Click", "True", 1);

                break;



        }

    }
}
