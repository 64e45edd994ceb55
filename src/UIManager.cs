/*
 * Gameplay HUD and level flow. setLevel receives the level, starts the countdown and activates the
 * end point; for a vehicle start it also polls for the PlayerController and then applies the
 * stored control scheme. Update runs the timer and keyboard shortcuts each frame, and fires the
 * first weapon about every 0.22 s while fire is held; when the timer reaches zero, GameOver runs.
 * A win or a loss waits, fades the screen and instantiates a result prefab under UIParent.
 * Tutorial steps, the motion-blur refresh and pausing rely on Time.timeScale or delayed Invoke
 * calls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityStandardAssets.ImageEffects;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// True while the refresh is ready; it is false during the one-second motion-blur window, so
    /// repeated presses are ignored.
    /// </summary>
    bool MotionBlurStatus = true;
    public GameObject[] PlayerList;
    public RCCCarCamera rccCarCamera;

    public Text TargetStatus_lbl;
    public Text timer_lbl;
    public Text cashCollect_lbl;
	bool IsGameStart;
    public GameObject pausePanel;
  

    public PlayerController playerController;

    GameSceneController gameSceneController;

    public GameObject LevelComppleteUI_Prefab;
    public GameObject GameOverUI_Prefab;
    public GameObject UIParent;
    public int TotalCashEarn;
    /// <summary>
    /// Counts kills reported to UITargetStatus; the count is compared against the level's enemy
    /// total.
    /// </summary>
    public int TotalTargetKill;
    public GameObject MoneyPackTxt;
    public Image PlayerHealthBar_Car;
    public Image Timer_Bar;
    public Text missileCount_txt;
    public Text EndingMsg_txt;
    public Text EndingMsg_Title_txt;
    public GameObject EndMessage;

    public WeaponLauncher[] playerWeaponLauncher;

    public GameObject LoadingSceneObj;

    public Material[] skyboxes;

    public GameObject[] TutorialSteps;

 
    public void setPickupMoney(int value)
    {

        if (MoneyPackTxt)
        {

            GameObject moneyObj = Instantiate(MoneyPackTxt) as GameObject;
            moneyObj.GetComponent<Text>().text = "+"+value.ToString();

            moneyObj.transform.SetParent(UIParent.transform, false);
            Destroy(moneyObj, 1);
        }

    }

    public void LoadMyScene(string sceneName)
    {
        if (LoadingSceneObj)
        {
            LoadingSceneObj.GetComponent<LaodingScene>().startScene(sceneName, true, "Unity");
        }

    }
    private void Start()
    {
        ChangeSkybox();
        // Clearing these at scene start lets Update run, and the main menu opens normally unless
        // GameCompleted sets the flag again.
        GameController.Instance.cameFromLevelCompleted = 0;
        GameController.Instance.isGameCompleted = false;
        MissileCountUI();
    }


    void ChangeSkybox()
    {
        RenderSettings.skybox = skyboxes[UnityEngine.Random.Range(0,skyboxes.Length)];
    }
    public void openTutorialStep(int tIndex)
    {

        // Only the step at tIndex stays visible; an index outside the array hides every step and
        // schedules no pause.
        for (int a = 0; a < TutorialSteps.Length;a++)
        {
            if (a==tIndex)
            {
                TutorialSteps[a].SetActive(true);
                // The game freezes half a second after the step appears; Invoke counts scaled
                // time, which is still running at that point.
                Invoke("setDelay", 0.5f);
            }
            else
            {
                TutorialSteps[a].SetActive(false);
            }

        }



    }

    void setDelay()
    {
      Time.timeScale = 0;
    }
    public void continueTutorial()
    {

        // Cancelling first stops a pending setDelay from freezing the game again after it has
        // resumed.
        CancelInvoke("setDelay");
        Time.timeScale = 1;
        for (int a = 0; a < TutorialSteps.Length; a++)
        {
           
                TutorialSteps[a].SetActive(false);
            

        }


    }




    IEnumerator findVehicleController()
    {
        print("Started....");
        yield return new WaitForSeconds(0.5f);
        // Polls about once a second (one frame plus a one-second wait) until a PlayerController
        // exists, then takes its launchers and applies the stored control scheme.
        while (playerController==null)
        {
            playerController = FindObjectOfType<PlayerController>();
            yield return null;
             yield return new WaitForSeconds(1f);

        }
        print("Completed....");
        playerWeaponLauncher = playerController.weaponLauncher;
        ControlSwitching();
        StopCoroutine(findVehicleController());
    }

    /**
     * Keyboard controls are implmented for testing perpous
     * */
    bool isFire = false;
    float fireTimer;
    void Update()
    {
        // After a win nothing below runs, so the timer stops and keyboard fire and missile are
        // ignored.
        if (GameController.Instance.isGameCompleted)
            return;

        if (Input.GetKeyDown(KeyCode.F))
        {
            FireBtn(true);         
        }
        else  if (Input.GetKeyUp(KeyCode.F))
        {
            FireBtn(false);
        }

        // GetKey repeats every frame while G is held; MissileBtn fires only when the launcher
        // allows it and missiles remain.
        if (Input.GetKey(KeyCode.G))
        {
            MissileBtn();
        }


        Timer();
        if (isFire)
        {
            if (playerWeaponLauncher != null)
            {
                // While fire is held, a shot goes out once more than 0.22 s has passed since the
                // last one. FireBtn(true) sets the timer to now, so the first shot follows about
                // 0.22 s after the press.
                if ((Time.time - fireTimer) > 0.22f)
                {
                    GogaFire();
                    fireTimer = Time.time;
                }
            }
        }
    }



   

    public void FireBtn(bool val)
    {
        isFire = val;
        if (val)
        {
            fireTimer = Time.time;
        }
      
    }

    public void GogaFire()
    {
        playerWeaponLauncher[0].Shoot();
    }
   public void RefreshBtn()
    {
        if (MotionBlurStatus)
        {
            playerController.RefreshClicked();
            rccCarCamera.GetComponent<MotionBlur>().enabled = true;
            MotionBlurStatus = false;
            // Motion blur stays on for one scaled second; Delay then turns it off and re-enables
            // the button.
            Invoke("Delay", 1f);
        }
    }

    void Delay()
    {
        rccCarCamera.GetComponent<MotionBlur>().enabled = false;
        MotionBlurStatus = true;
    }
    public void MissileBtn()
    {
        // isFireMissile on the second launcher gates both the shot and the label refresh; the shot
        // also needs a stored missile count above 0.
        if (playerWeaponLauncher[1].isFireMissile)
        {
            if (Constants.GetTotalMissile() > 0)
            {
                playerWeaponLauncher[1].Shoot();
            }
            MissileCountUI();

        }
    }

    void MissileCountUI()
    {
        int total = Constants.GetTotalMissile();
        missileCount_txt.text =total.ToString();
    }

    public void GameCompleted()
    {
        RateUS_Popup.instance.CheckRateUS();
        GameController.Instance.isGameCompleted = true;
        // The main menu opens mission selection next, and a finished tutorial is not played again.
        GameController.Instance.cameFromLevelCompleted = 1;
        if (LevelsDetails.isTutorialLevel)
            PlayerPrefs.SetString("MyTutorial", "Done");
        StartCoroutine(Fading(LevelComppleteUI_Prefab, 2));

    }

    public void EndingMsg(string greeting,string title)
    {

        EndingMsg_txt.text = greeting;
        EndingMsg_Title_txt.text = title;
        EndMessage.SetActive(true);
    }

	public void GameOver()
	{
        // Stops the timer so a death before it runs out gives only one game over.
        IsGameStart = false;
        RateUS_Popup.instance.CheckRateUS();

        EndingMsg("Sorry! Get back to mission soon!", "Please! Handle the suspects again!");

        StartCoroutine(Fading(GameOverUI_Prefab, 2));

	}

    public GameObject CarPickerObj;
    public void ControlSwitchingBtnClicked()
    {
        // The default of 1 means tilt when nothing is stored. The toggle flips between 0 (buttons)
        // and 1 (tilt) and reapplies the scheme to the car.
        int getControlScheme = PlayerPrefs.GetInt("WhichCarControlSelect", 1);
        if (getControlScheme == 0)
            PlayerPrefs.SetInt("WhichCarControlSelect", 1);
        else
            PlayerPrefs.SetInt("WhichCarControlSelect",0);

        ControlSwitching();
    }
    void ControlSwitching()
    {
        
            print("Control Switching call ");

        int getControlScheme = PlayerPrefs.GetInt("WhichCarControlSelect", 1);

        if (getControlScheme == 0)
        {
            ButtonsControl();
            
        }
        else
        {
            TiltControl();
           
        }
    }

    void ButtonsControl()
    {
        // Buttons mode turns the tilt multiplier down to 0.01, while tilt mode sets it to 2.
        playerController.gameObject.GetComponent<RCCCarControllerV2>().gyroTiltMultiplier = 0.01f;
        SetValues(false, false);
        PlayerPrefs.SetInt("WhichCarControlSelect", 0);

    }
   
    void TiltControl()
    {
      
        playerController.gameObject.GetComponent<RCCCarControllerV2>().gyroTiltMultiplier = 2;
        SetValues(true, false);
        PlayerPrefs.SetInt("WhichCarControlSelect", 1);
    }
    void SetValues(bool tilt,bool steering)
    {
        // The flags are written on the player's RCCCarControllerV2, so playerController must
        // already be set by findVehicleController.
        playerController.gameObject.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = tilt;
        playerController.gameObject.GetComponent<RCCCarControllerV2>().steeringWheelControl = steering;
    }

    IEnumerator Fading(GameObject objPrefab, float val)
    {

        // Waits val seconds, then for the full fade length returned by BeginFade, before the
        // result panel appears.
        yield return new WaitForSeconds(val);
        GameController.Instance.soundController.GetComponent<Fading>().enabled = true;
        GameController.Instance.soundController.GetComponent<Fading>().alpha = 0;
        float fadeTime = GameController.Instance.soundController.GetComponent<Fading>().BeginFade(1);

        yield return new WaitForSeconds(fadeTime);
        GameController.Instance.soundController.GetComponent<Fading>().enabled = false;
        GameObject obj = Instantiate(objPrefab) as GameObject;

        obj.transform.SetParent(UIParent.transform, false);


        if (objPrefab == GameOverUI_Prefab)
        {
            IntegrationManager.Instance.MoreGameExitPanel();
        }
        else
        {
            IntegrationManager.Instance.GameCompletePanel();
        }

    }

    public void setLevel(LevelProperties Lvl)
    {
        LevelsDetails = Lvl;
        // Only levels that start in a vehicle search for the PlayerController and apply control
        // settings.
        if (LevelsDetails.StartingControls == LevelProperties.MyTypeOfPlayer.Vehicle)
        {
            StartCoroutine(findVehicleController());
        }
        // Both values come from the level's time: timerCounter counts down, while totalTime stays
        // fixed as the bar's denominator.
        timerCounter = LevelsDetails.getLevelTime();
        totalTime = LevelsDetails.getLevelTime();
        IsGameStart = true;
        LevelsDetails.setActiveEndPoint(true);

        EndMessage.SetActive(false);
    }

    public void setCarPicker(bool act)
    {
        CarPickerObj.SetActive(act);
    }

    public void UITargetStatus(int val)
    {
        TotalTargetKill += val;
        // The label shows kills over the total, such as 3/5. Reaching or passing the total shows
        // the win message and activates the end point.
        TargetStatus_lbl.text = TotalTargetKill + "/" + LevelsDetails.getTotalEnemies().ToString();
        if (TotalTargetKill>=LevelsDetails.getTotalEnemies())
        {
            EndingMsg("Great! You have eleminated the robbers .", "Get back to next mission");
            LevelsDetails.setActiveEndPoint(true);
        }
   
    }
    public void UICollectCash()
    {
        cashCollect_lbl.text = TotalCashEarn.ToString();
    }

    public float timerCounter;
	public LevelProperties LevelsDetails;
    float totalTime;
    void Timer()
    {
		if (!IsGameStart)
			return;

		timerCounter -= Time.deltaTime;
		// On reaching zero the timer stops and GameOver runs once; this frame still formats the
		// remaining time below.
		if ( timerCounter <= 0) {
			IsGameStart = false;
            if (Timer_Bar)
            {
                Timer_Bar.fillAmount = 0;
                timerCounter = 0;
            }
            timer_lbl.text = string.Format("{0:D2}h {1:D2}m {2:D2}s",0,0, 0);
            GameOver();

        }

		// For example, 125.4 seconds left formats as 00h 02m 05s and, out of 300, fills the bar to
		// about 0.42.
		TimeSpan time   = TimeSpan.FromSeconds(timerCounter);


        timer_lbl.text = string.Format("{0:D2}h {1:D2}m {2:D2}s", time.Hours,time.Minutes, time.Seconds);
        if (Timer_Bar)
            Timer_Bar.fillAmount = timerCounter / totalTime;
    }
    public void PauseBtnPressed()
    {
        Time.timeScale = 0;

        pausePanel.SetActive(true);
        AdsCalling();
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.UpdateAnalytics("Pause  Button", "Click", "True", 1);
        }




    }

    public void AdsCalling()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.SpecialAdsCalling();
        }
    }
}
