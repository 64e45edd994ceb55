/*
 * Runs a free-cash screen with a countdown reward, a rewarded-video button and a set of named
 * subpanels. The countdown is kept in two PlayerPrefs keys: RewardTimer, the seconds left when it
 * was last saved, and LastGameTime, the binary DateTime of that save. Start subtracts the wall
 * time since then, Update ticks the rest down each frame, and closing MainPanel saves both while
 * the countdown runs. CollectTimerReward pays TimerReward through Constants and restarts the
 * countdown. OpenPanel shows the panel with a matching name and types a title into it via that
 * panel's coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class FreeCashPanel : MonoBehaviour
{
	public enum tapjoycontents
	{
		Offerwall,
		Video,
		Interstitial
	}
	
	public enum videos
	{
		UnityRewardVideo,
		HeyzappRewardVideo
	}
	
	public enum rewards
	{
		Cash,
		Gold
	}
	
	private Animator anim;
	
	public rewards RewardType;
	
	/// <summary>
	/// Full countdown length in seconds, written to RewardTimer on each collection.
	/// </summary>
	public float TimeInSecondsToRewardAfter = 1800;
	
	public int TimerReward = 100;
	
	public int videoReward = 100;

	public Text FreeCashTimeTxt;

	public tapjoycontents tapjoytype;

	public GameObject TapJoyPanel;

	TopBarUI topBarUI;

	public videos VideoType;

	/// <summary>
	/// Seconds left on the countdown; held at 0 while the reward can be taken.
	/// </summary>
	float rewardTime;
	public DateTime CurrentTime;
	public DateTime PreviousTime;
	DateTime OldDate;
	DateTime currentDate;
	TimeSpan Difference;
	/// <summary>
	/// True once the countdown has ended and the reward is unclaimed; Update sets it at zero and
	/// CollectTimerReward clears it.
	/// </summary>
	bool canCollectReward;

	/// <summary>
	/// Matched by GameObject name in OpenPanel and ClosePanel.
	/// </summary>
	public PanelSystem[] Panels;
	private string tempMsg;

	public void TapJoyRewards ()
	{
	}
	
	public void TJPanel (bool enable)
	{
		if (TapJoyPanel != null) {
			TapJoyPanel.SetActive (enable);
		}
	}
	
	public void VideoRewards ()
	{
		IntegrationManager.Instance.ShowUnityAds_RewardedVideo("Cash",videoReward);
	}

	public void CollectTimerReward ()
	{
		if (canCollectReward) {
		
			if (RewardType == rewards.Cash) {
				// Both reward types add TimerReward as cash.
				Constants.SetTotalCash (TimerReward);
				topBarUI.TotalCashUI ();
			} else
			if (RewardType == rewards.Gold) {
				Constants.SetTotalCash (TimerReward);
				topBarUI.TotalCashUI ();
			}

			canCollectReward = false;
			// Restarts the full countdown, 1800 seconds by default, from now.
			PlayerPrefs.SetFloat ("RewardTimer", TimeInSecondsToRewardAfter);
			// Saved together with RewardTimer so the next Start can subtract the time that has
			// passed.
			PlayerPrefs.SetString ("LastGameTime", System.DateTime.Now.ToBinary ().ToString ());
			rewardTime = PlayerPrefs.GetFloat ("RewardTimer");

			OpenPanel ("TimerRewardPanel_No_Timer");

		} else {

			OpenPanel ("TimerRewardPanel_timer_running");
		}
	}


	// Use this for initialization
	void Start ()
	{
		topBarUI = FindObjectOfType<TopBarUI> ();

		if (GetComponentInChildren<Animator> ()) {
	
			anim = GetComponentInChildren<Animator> ();
		}

		// First run: the reward is available at once, and stays so until it is collected.
		if (!PlayerPrefs.HasKey ("RewardTimer")) {

			PlayerPrefs.SetFloat ("RewardTimer", 0);
			canCollectReward = true;
			rewardTime = 0;
			FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString () + " " + RewardType.ToString();

		} else {
		
			currentDate = System.DateTime.Now;
			long temp = Convert.ToInt64 (PlayerPrefs.GetString ("LastGameTime"));
			DateTime oldDate = DateTime.FromBinary (temp);

			Difference = currentDate.Subtract (oldDate);

			// With 1800 saved and 600 seconds passed, 1200 remain; with 2000 passed the result is
			// -200 and the branch below makes the reward collectable at 0.
			rewardTime = PlayerPrefs.GetFloat ("RewardTimer") - Convert.ToSingle (Difference.TotalSeconds);

			if (rewardTime > 0) {
				canCollectReward = false;
			} else {
			
				canCollectReward = true;
				rewardTime = 0;
				FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString () + " " + RewardType.ToString();
			}
		
		
		}

		// Written only if absent; later saves happen when the timer reward is collected and when
		// the main panel closes with the timer running.
		if (!PlayerPrefs.HasKey ("LastGameTime")) {
			PlayerPrefs.SetString ("LastGameTime", System.DateTime.Now.ToBinary ().ToString ());
		}

		if (TapJoyPanel != null) {
			TapJoyPanel.SetActive (false);
		}

		print ("================================================================");
		print ("reward time : " + rewardTime.ToString ());
		print ("Last game time : " + PlayerPrefs.GetString ("LastGameTime"));
		print ("Difference : " + Convert.ToSingle (Difference.TotalSeconds));
		print ("Reward Time Pref : " + PlayerPrefs.GetFloat ("RewardTimer"));
		print ("================================================================");

		OpenPanel ("MainPanel");



	}
	
	void Update ()
	{

		if (!canCollectReward) {

			if (rewardTime > 0) {
			
				// Frame time is subtracted; 3725 seconds left shows as "01h 02m 05s".
				rewardTime -= Time.deltaTime;
				TimeSpan t = TimeSpan.FromSeconds (rewardTime);
				FreeCashTimeTxt.text = "Collect In:\n" + string.Format ("{0:D2}h {1:D2}m {2:D2}s", t.Hours, t.Minutes, t.Seconds);

			
			} else {
				// Reaching zero while the screen is open makes the reward collectable without a
				// restart.
				rewardTime = 0;
				FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString () + " " + RewardType.ToString ();
				canCollectReward = true;
			}

		}

	}
	
	
	/// <summary>
	/// A panel whose name does not match is disabled, except MainPanel, which stays on beneath the
	/// subpanels.
	/// </summary>
	public void OpenPanel (string name)
	{
		// Cleared so a name with no case below types an empty title, not the previous message.
		tempMsg = string.Empty;
		foreach (PanelSystem cp in Panels) {
		
			if (cp.panel.name.Equals (name)) {
			
				cp.Enable ();
			
				if (name.Equals ("TapjoyPanel")) {
				
					tempMsg = "Complete offers to earn \n Free Cash";
				
				} else
			
				if (name.Equals ("VideoCashPanel")) {
				
					tempMsg = "Watch video to earn \n" + videoReward.ToString () + " " + RewardType.ToString();
				
				} else
				
					
					
				if (name.Equals ("TimerRewardPanel_timer_running")) {
				
					// Copies the countdown text as it is now; the typed title does not update as
					// the timer runs.
					tempMsg = "Earn " + TimerReward.ToString () + " " + RewardType.ToString () + " FREE! \n" + FreeCashTimeTxt.text + "\n \n Watch Video or Complete offer to earn more Cash";

				
				} else
				
				if (name.Equals ("TimerRewardPanel_No_Timer")) {
				
					tempMsg = "Congratulations!\n You have earned " + TimerReward.ToString () + " " + RewardType.ToString () + "\nCome back in: \n 30m 00s";
				
				} else
				
				if (name.Equals ("MainPanel")) {
				
					tempMsg = "Free Cash";
				
				} 

				setTitleMessage (cp, tempMsg);
			
			
			} else {

				if (cp.panel.name != "MainPanel")
					cp.Disable ();
					
			}
		}	
	}
	
	public void ClosePanel (string name)
	{
		foreach (PanelSystem cp in Panels) {
		
			if (cp.panel.name.Equals (name)) {

				cp.Disable ();
				// Stops every coroutine of this object, so typing on every panel halts, not only
				// on the one closed.
				StopAllCoroutines ();

				if (name.Equals ("MainPanel")) {
			
					if (anim != null) {
						anim.SetTrigger ("In");
					}
					
					// Nothing is saved once the reward is collectable: the stored pair already
					// yields zero or less at the next Start.
					if (!canCollectReward) {
						PlayerPrefs.SetString ("LastGameTime", System.DateTime.Now.ToBinary ().ToString ());
						PlayerPrefs.SetFloat ("RewardTimer", rewardTime);
					}
						
					// Deactivating this object also stops Update, so the countdown only moves on
					// through the saved time.
					this.gameObject.SetActive (false);
				}
			}
		}

	}
	
	private void setTitleMessage (PanelSystem CurrentPanel, string TitleMessage)
	{
		// A message still being typed on this panel stops first.
		if (CurrentPanel.typing != null)
			StopCoroutine (CurrentPanel.typing);
		// The assignment stores the enumerator so the next call can stop it.
		StartCoroutine (CurrentPanel.typing = CurrentPanel.typeMessage (TitleMessage));
	}
	

	
	[Serializable]
	public class PanelSystem
	{
		public GameObject panel;

		public	Text	TitleMsg;
	
		/// <summary>
		/// Seconds per letter; a 10-letter title takes 2 seconds to show.
		/// </summary>
		public	float	msgSpeed = 0.2f;

		[NonSerialized]
		public	IEnumerator	typing;


	
		public void Enable ()
		{
			
			panel.SetActive (true);
		}
		
		public void Disable ()
		{
			
			panel.SetActive (false);
		}

		
		public IEnumerator typeMessage (string message)
		{
			TitleMsg.text = string.Empty;

			// The wait comes before each letter, so the first one appears after msgSpeed.
			foreach (char letter in message) {
			
				yield return new WaitForSeconds (msgSpeed);
				TitleMsg.text += letter;
			}
		}

	}


}
