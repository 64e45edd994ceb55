/*
 * Shows a grid of seven daily reward buttons, one per day, each labelled with its amount. Awake
 * finds the CheckDailyInapp, turns all seven buttons off and marks as collected the first N slots,
 * where N is the saved collected count. CheckDailyInapp calls ActiveRewardImage to enable the slot
 * at that count. A day's button handler passes that day's amount to
 * CheckDailyInapp.RewardCollected, which updates the saved count and cash, then marks the slot and
 * plays the coin effect. Start fills the price label from the Android store inventory.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DailyInAppUiController : MonoBehaviour
{

	/// <summary>
	/// Set in Awake by a scene search; when none is found, Awake leaves the buttons untouched.
	/// </summary>
	CheckDailyInapp refCheckDailyInApp;

	/// <summary>
	/// Day buttons in day order; each needs child 0 as its collected marker and child 1 holding a
	/// Text for the amount label.
	/// </summary>
	public	List<Button>	RewardImages = new List<Button>();

	/// <summary>
	/// Amount per day, at the same index as RewardImages.
	/// </summary>
	public List<int> RewardAmount = new List<int>();

	public	GameObject	CoinsEffect;

	public	AudioClip	CoinSound;

	public Text Price;

	// Use this for initialization
	void	Start ()
	{
        SetServerValues();
    }

	void Awake ()
	{
		refCheckDailyInApp = FindObjectOfType<CheckDailyInapp> ();

		if (refCheckDailyInApp != null) {
			//get current status from prefs
			int giftNumber = refCheckDailyInApp.CurrentGiftStatus ();
			// The count is fixed at seven, so both lists must hold at least seven entries.
			for (int i=0; i<7; i++) {
				//make all gift non intractable
				RewardImages [i].interactable = false;
				
				//also show how much they give
				RewardImages [i].gameObject.transform.GetChild (1).transform.gameObject.GetComponent<Text> ().text = "X" + RewardAmount [i];
				print ("name is :" + RewardImages [i].gameObject.transform.GetChild (1).transform.gameObject.name);
			}

			//if any gift is previously collectd then show as collected
			if (giftNumber != 0) {
				// With a saved count of 3, the markers on slots 0, 1 and 2 turn on.
				for (int j=0; j<giftNumber; j++) {
					//show previously collected gifts
					RewardImages [j].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public	void	ClosePress ()
	{
		gameObject.SetActive (false);
	}

	public	void	RewardCollected_Day1 ()
	{
		// RewardCollected runs first so the saved count and cash change before the slot is shown
		// as taken; the handler for day n uses index n-1.
		refCheckDailyInApp.RewardCollected (RewardAmount[0]);

		RewardImages [0].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [0].interactable = false;
		ShowCoins_Effect_And_Sound (0);

	}

	public	void	RewardCollected_Day2 ()
	{
		refCheckDailyInApp.RewardCollected (RewardAmount[1]);

		RewardImages [1].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [1].interactable = false;

		ShowCoins_Effect_And_Sound (1);
	}

	public	void	RewardCollected_Day3 ()
	{
		refCheckDailyInApp.RewardCollected (RewardAmount[2]);

		RewardImages [2].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [2].interactable = false;

		ShowCoins_Effect_And_Sound (2);
	}

	public	void	RewardCollected_Day4 ()
	{
		refCheckDailyInApp.RewardCollected (RewardAmount[3]);
		RewardImages [3].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [3].interactable = false;

		ShowCoins_Effect_And_Sound (3);
	}

	public	void	RewardCollected_Day5 ()
	{
		refCheckDailyInApp.RewardCollected (RewardAmount[4]);
		RewardImages [4].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [4].interactable = false;

		ShowCoins_Effect_And_Sound (4);
	}

	public	void	RewardCollected_Day6 ()
	{
        refCheckDailyInApp.RewardCollected (RewardAmount[5]);

		RewardImages [5].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [5].interactable = false;

		ShowCoins_Effect_And_Sound (5);
	}

	public	void	RewardCollected_Day7 ()
	{
		refCheckDailyInApp.RewardCollected (RewardAmount[6]);
		RewardImages [6].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [6].interactable = false;

		ShowCoins_Effect_And_Sound (6);
	}

	public	void	ShowCoins_Effect_And_Sound (int id)
	{
		// Spawned at this object's position, then parented and moved onto the button; it is
		// destroyed after 2 seconds.
		GameObject obj = Instantiate (CoinsEffect, this.transform.position, Quaternion.identity) as GameObject;
		obj.transform.parent = RewardImages [id].transform;
		obj.transform.position = RewardImages [id].transform.position;
		obj.transform.eulerAngles = new Vector3 (0, -180, 0);
		// A SoundController must be present in the scene.
		FindObjectOfType<SoundController> ().audioOthers.PlayOneShot (CoinSound);
		print ("particle has been shown");
		Destroy (obj, 2f);
	}

	public void ActiveRewardImage()
	{
		//get current status from prefs
		int currentRewardNo = refCheckDailyInApp.CurrentGiftStatus();
		// The index is the number already collected: with 2 collected, slot 2 (day three) becomes
		// clickable. CheckDailyInapp sets the count back to 0 after the seventh reward, so the
		// index stays between 0 and 6.
		RewardImages[currentRewardNo].interactable = true;
	}
    #region purchase

    public void PurchaseConsumable(string InAppID)
    {
        IntegrationManager.Instance.Purchase_Consumable(InAppID);
    }

    #endregion

    #region serverData

    void SetServerValues()
    {
        // Looks up store details for the product at Consumable index 3; the fixed text is used
        // when the inventory returns null.
        GoogleProductTemplate template = AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails(IntegrationManager.Instance.inappsManager.Consumable[3].BundleID);
        if (template != null)
        {
            Price.text = template.LocalizedPrice.ToString();
        }
        else
        {
            Price.text = "$2.99";
        }
    }

    #endregion
}
