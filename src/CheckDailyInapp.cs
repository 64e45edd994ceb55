using UnityEngine;
using System;
using System.Globalization;

public class CheckDailyInapp : MonoBehaviour
{

	public static CheckDailyInapp Instance;
	public GameObject DailyInapp;
	public GameObject InApp_Popup;
	public GameObject daily_Popup;
	DailyInAppUiController refDailyInAppUIController;
	public static bool InApp = false;

	// Use this for initialization
	void Start ()
	{

		if (Instance == null)
			Instance = this;

		// Local time is saved and compared, so a clock or timezone change shifts when the next
		// daily reward unlocks; it is saved and read in the invariant culture, so a language or
		// region change between runs reads it the same.
		System.DateTime currentDate = System.DateTime.Now;

		// The daily cycle runs only while "dailyInApp" is 1, which a purchase sets and the seventh
		// collection clears.
		if (PlayerPrefs.GetInt ("dailyInApp") == 1) {
			if (!PlayerPrefs.HasKey ("HasLoginInApp")) {

				print ("user has login first time in InApp");
				//save current time
				PlayerPrefs.SetString ("LoginDayTime", currentDate.ToString (CultureInfo.InvariantCulture));

				//give reward
				print ("use is login first time . give reward -in InApp");
				InApp_Popup.SetActive (false);
				daily_Popup.SetActive (true);
				// Both calls are delayed one second so the popup and its controller are active
				// before the reward button is enabled.
				Invoke ("ShowDailyInAppPopUp", 1f);
				Invoke ("ShowRewardButton", 1f);
				
			} else {
				//check date is greater than 24 hours
				print ("pprevious time is :  " + Convert.ToDateTime (PlayerPrefs.GetString ("LoginDayTime"), CultureInfo.InvariantCulture));
				TimeSpan tempTime = currentDate - Convert.ToDateTime (PlayerPrefs.GetString ("LoginDayTime"), CultureInfo.InvariantCulture);
				print ("time difference is -in InApp: " + tempTime.Hours + " dfsd" + tempTime.TotalHours + "days : " + tempTime.TotalDays);
				// TotalDays > 1 is the same as TotalHours > 24, so either one alone gives the same
				// result.
				if (tempTime.TotalHours > 24 || tempTime.TotalDays > 1) {
					print ("it is login after 24 hours");
					InApp_Popup.SetActive (false);
					daily_Popup.SetActive (true);
					Invoke ("ShowDailyInAppPopUp", 1f);
					Invoke ("ShowRewardButton", 1f);
				}
			}
		}
		
	}

	void Awake ()
	{
		// Runs before Start, so the controller reference exists by the time any delayed call uses
		// it.
		refDailyInAppUIController = DailyInapp.GetComponent<DailyInAppUiController> ();
	}
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ShowAfterPurchaseInApp ()
	{
		PlayerPrefs.SetInt ("dailyInApp", 1);
		InApp_Popup.SetActive (false);
		daily_Popup.SetActive (true);
		Invoke ("ShowDailyInAppPopUp", 1f);
		Invoke ("ShowRewardButton", 1f);
	}

	public void ShowDailyInAppPopUp ()
	{
		DailyInapp.SetActive (true);
	}
    public void ShowRewardButton()
    {
		if (refDailyInAppUIController!= null)
		{
			refDailyInAppUIController.ActiveRewardImage();
		}
	

	}

	//this functio use to check how many gift player has collected
	public int CurrentGiftStatus ()
	{
		int temp = PlayerPrefs.GetInt ("CurrentInAppCollected", 0);
		print ("current gift status is : " + temp);
		return temp;
	}

	public void RewardCollected (int reward)
	{
		// Creates the key, which moves later Start runs to the 24-hour check branch.
		PlayerPrefs.SetInt ("HasLoginInApp", 0);
	
		//reward collecting

		int currentRewardNumber = PlayerPrefs.GetInt ("CurrentInAppCollected", 0);
		PlayerPrefs.SetInt ("CurrentInAppCollected", currentRewardNumber + 1);
		int tempCash = PlayerPrefs.GetInt ("TotalCash", 0);
		print ("cash before addition is : " + tempCash);
		tempCash = tempCash + reward;
		PlayerPrefs.SetInt ("TotalCash", tempCash);
		tempCash = PlayerPrefs.GetInt ("TotalCash", 0);
		print ("current after addition is : " + tempCash);
		// currentRewardNumber is read before the increment, so 6 means the seventh gift; the count
		// and the cycle reset to 0.
		if (currentRewardNumber >= 6) {
			//reset all value after 6 turn
			PlayerPrefs.SetInt ("CurrentInAppCollected", 0);
			PlayerPrefs.SetInt ("dailyInApp", 0);
		}
		FindObjectOfType<TopBarUI> ().TotalCashUI ();

		//reset time
		ResetTime ();
		
	}
	
	public void ResetTime ()
	{
		System.DateTime currentDate = System.DateTime.Now;
		PlayerPrefs.SetString ("LoginDayTime", currentDate.ToString (CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Shows the daily rewards when the cycle is active, otherwise the purchase offer.
	/// </summary>
	public void OpenDailyInApp ()
	{
			if (PlayerPrefs.GetInt ("dailyInApp") == 1) {
				InApp_Popup.SetActive (false);
				daily_Popup.SetActive (true);
				DailyInapp.SetActive (true);
			} else {
				InApp_Popup.SetActive (true);
				daily_Popup.SetActive (false);
				DailyInapp.SetActive (true);
			}
	
	}
}
