/*
 * Starts a set of ad, analytics, billing and notification plugins when the scene begins, each
 * behind an inspector flag, and then offers public methods that scene UI calls to show ads, buy
 * products, schedule notifications and share text or screenshots. Interstitial methods first read
 * the "RemoveAds" PlayerPrefs string and return at once when it equals "true"; buying "remove_ads"
 * writes that value. Each placement method tries the ad networks in its own fixed order and shows
 * the first one that reports an ad. Rewarded videos store a pending reward in _reward and _value
 * before showing, and the network's completion callback reads it to credit cash. StartAdmob must
 * run before ShowBanner or HideBanner, because it creates the banner id they use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnionAssets.FLE;

using System.Linq;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using UnityEngine.UI;

/// <summary>
/// Kept as one object that survives scene loads. Scene UI calls its public methods, and plugin
/// events call back into its private handlers.
/// </summary>
public class IntegrationManager : MonoBehaviour {

	/// <summary>
	/// Selects the branch that both Share overloads take: the text modes, the texture modes and the
	/// screenshot modes each call a different share utility.
	/// </summary>
	public enum typeOfSharing{Native_Text, Native_ScreenShot, Facebook_Text, Facebook_ScreenShot, Facebook_Texture, WhatsApp, Twitter_text, Twitter_ScreenShot};

	/// <summary>
	/// Most result popups are created only when this is true. The last branch of SpecialRewardedAds
	/// creates one regardless, so PopUpObj and CanvasObj must be set for that case as well.
	/// </summary>
	public bool NeedPopup;
	/// <summary>
	/// Parent transform for every popup. Because this object survives scene loads and scene
	/// canvases do not, each scene should pass its own canvas through SetCanvas.
	/// </summary>
	public GameObject CanvasObj;
	/// <summary>
	/// Popup prefab. The code calls GetComponent&lt;GenericPopUp&gt;() on each copy without a null
	/// check, so the prefab must carry that component.
	/// </summary>
	public GameObject PopUpObj;


	/// <summary>
	/// These flags are read only once, in Start, to decide which plugins get initialised. Changing
	/// them later starts nothing.
	/// </summary>
	public bool hasUnityAds;
	public bool hasGoogleMobileAds;   	
	public bool hasHeyzappAds;
	public bool hasChartboostAds;
	public bool hasLocalNotification;
	public bool hasAnalytics;
	public bool hasInappPurchases;

	protected static IntegrationManager  _instance = null;
	
	/// <summary>
	/// On first access it looks up an IntegrationManager in the loaded scenes and caches it. If
	/// none exists the lookup yields null, so callers must check the result.
	/// </summary>
	public static IntegrationManager Instance{
		get{

			if(_instance == null){
				_instance =  FindObjectOfType(typeof (IntegrationManager)) as IntegrationManager; 
			}

			return _instance; 
		}
		
	}


	/// <summary>
	/// Replaces the popup parent. Call it after a scene load so that popups attach to a canvas that
	/// still exists.
	/// </summary>
	public void SetCanvas(GameObject _ParentForPopUp){

		CanvasObj = _ParentForPopUp;

	}

	public GameObject GetCanvas(){
		return CanvasObj;
	}


	/// <summary>
	/// Static, so it keeps its value across scene loads for the whole run and marks that one copy
	/// is already kept.
	/// </summary>
	private static bool ObjCreated;
	/// <summary>
	/// The first copy is marked to persist across loads. Any copy that arrives with a later scene
	/// destroys itself, so inspector settings on that copy are never used.
	/// </summary>
	void Awake () {
		
		if(!ObjCreated){
			DontDestroyOnLoad(this.gameObject);
			ObjCreated = true;
		}
		else { Destroy(this.gameObject);}
		
	}

	void Start () {

		// Seeds the flag so that the later GetString calls have a value. Interstitial methods
		// compare it against the exact string "true".
		if (!PlayerPrefs.HasKey ("RemoveAds")) {
			PlayerPrefs.SetString ("RemoveAds", "false");
		}

		// Plugins start in a fixed order: analytics, AdMob, Unity Ads, Heyzap, launch
		// notification, billing, then Chartboost.
		if(hasAnalytics){
			
			this.StartGoogleAnalytics();	
			
		}

		if(hasGoogleMobileAds){
			
			this.StartAdmob();
			
		}

		if(hasUnityAds){
			
			this.StartUnityAds();

		}

		if(hasHeyzappAds){

			this.StartHeyzApp();

		}

		if(hasLocalNotification){
			
			LoadLaunchNotification();
			
		}

		if(hasInappPurchases){
			UM_InAppPurchaseManager.Client.Connect();
		}

		// The reward handler is attached only when Chartboost is enabled, so Chartboost rewarded
		// completions credit nothing otherwise.
		if (hasChartboostAds) {

			this.StartChartboost();	
			Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;

		}

		// These handlers are attached even when AdMob is off. isInterstitialsAvailable then stays
		// false, and the placement methods skip their AdMob branch.
		UM_AdManager.OnInterstitialClosed += InterstitialsClosed;
		UM_AdManager.OnInterstitialLoaded += InterstitialsLoaded;
	}



	/// <summary>
	/// Copies the IDs of each Settings entry into GoogleMobileAdSettings for that entry's platform.
	/// With two Google entries, the second entry's IDs overwrite the first's because the loop runs
	/// in array order.
	/// </summary>
	public void StartAdmob(){

		for (int i = 0; i < Settings.Length; i++) {
			
			if(Settings[i].PlatformType == myPlatform.typeOfPlatform.Google)
				
			{
				
				GoogleMobileAdSettings.Instance.Android_BannersUnitId = Settings[i].getBannerID();
				GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId = Settings[i].getInterstitialID();
				GoogleMobileAdSettings.Instance.Android_RewardedVideoAdUnitId = Settings[i].getRewardedID();
				// On Android the rewarded unit ID is also pushed straight to the controller, in
				// addition to being stored in the settings.
				AndroidAdMobController.Instance.SetRewardedVideoAdUnitID(Settings[i].getRewardedID());
			}
			
			else if(Settings[i].PlatformType == myPlatform.typeOfPlatform.IOS)
				
			{
				
				GoogleMobileAdSettings.Instance.IOS_BannersUnitId = Settings[i].getBannerID();
				GoogleMobileAdSettings.Instance.IOS_InterstisialsUnitId = Settings[i].getInterstitialID();
				GoogleMobileAdSettings.Instance.IOS_RewardedVideoAdUnitId = Settings[i].getRewardedID();
				
			}
			
			else if(Settings[i].PlatformType == myPlatform.typeOfPlatform.Windows)
				
			{
				
				GoogleMobileAdSettings.Instance.WP8_BannersUnitId = Settings[i].getBannerID();
				GoogleMobileAdSettings.Instance.WP8_InterstisialsUnitId = Settings[i].getInterstitialID();
				GoogleMobileAdSettings.Instance.WP8_RewardedVideoAdUnitId = Settings[i].getRewardedID();
				
			}
			
		}


		
		// A closed rewarded video triggers a new load through RewardedClosed, so a fresh one is
		// requested after each showing.
		AndroidAdMobController.Instance.OnRewardedVideoLoaded += RewardedLoaded;
		AndroidAdMobController.Instance.OnRewardedVideoAdClosed += RewardedClosed;
		
		UM_AdManager.ResetActions();
		
		
		UM_AdManager.Init();
		// The interstitial is started and then loaded. When the load completes,
		// InterstitialsLoaded sets isInterstitialsAvailable.
		UM_AdManager.StartInterstitialAd();
		
		
		
		
		// The smart banner created next is anchored at the bottom centre. Its id is kept in banner
		// for ShowBanner and HideBanner.
		UM_AdManager.LoadInterstitialAd();
		
		//Creating Smart Banner
		
		banner = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		
		
		// Preloads the first rewarded video, so ShowRewardedVideoAd can find one ready.
		AndroidAdMobController.Instance.LoadRewardedVideo();
	}


	public void RewardedLoaded() {
	
	}

	/// <summary>
	/// Requests the next rewarded video as soon as one closes.
	/// </summary>
	public void RewardedClosed() {
		
		AndroidAdMobController.Instance.LoadRewardedVideo();
	}
	
	/// <summary>
	/// Does nothing once ads are removed. Otherwise it shows the banner created in StartAdmob.
	/// </summary>
	public void ShowBanner () {
		
		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			
			UM_AdManager.ShowBanner(banner);
			
		}
	}
	
	/// <summary>
	/// Not gated on RemoveAds, so the banner can still be hidden after ads are removed.
	/// </summary>
	public void HideBanner () {
		
		UM_AdManager.HideBanner(banner);
	}

	/// <summary>
	/// True from an AdMob interstitial load until its close. The placement methods read it to
	/// decide whether to try AdMob.
	/// </summary>
	private bool isInterstitialsAvailable;

	private void InterstitialsLoaded() {
			
		    isInterstitialsAvailable = true;	

    }

	/// <summary>
	/// Clears the flag and requests the next interstitial, so a later placement can find AdMob
	/// ready again.
	/// </summary>
	private  void InterstitialsClosed() {

			isInterstitialsAvailable = false;
			UM_AdManager.LoadInterstitialAd();
	}

	
	/// <summary>
	/// Does not check isInterstitialsAvailable itself. The placement methods check it before
	/// calling here, while SpecialStaticAds does not.
	/// </summary>
	public void ShowAdmobInterstetials () {
		
		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			
			UM_AdManager.ShowInterstitialAd();

		}
	}
	
	
	/// <summary>
	/// The rewarded load and show pair is not gated on RemoveAds.
	/// </summary>
	public void LoadRewardedVideoAd () {
		AndroidAdMobController.Instance.LoadRewardedVideo();
	}
	
	public void ShowRewardedVideoAd () {
		AndroidAdMobController.Instance.ShowRewardedVideo();
	}


	/// <summary>
	/// Banner id from CreateAdBanner. It stays 0 until StartAdmob has run.
	/// </summary>
	private int banner = 0;



	/// <summary>
	/// One entry per platform. Only Google, IOS and Windows entries are copied by StartAdmob.
	/// </summary>
	[Header("	***Google Ads Settings***")]
	public myPlatform[] Settings;

	[System.Serializable]
	public class myPlatform{

		public enum typeOfPlatform{Google, Windows, IOS};
		public typeOfPlatform PlatformType;
		[HideInInspector]
		public string Name = "Google Mobile Ads";
		[Tooltip ("Please enter the Banner ads ID ~AldeVia")]
		[Space(10)]
		public string AdmobBannerID = string.Empty;
		[Tooltip ("Please enter the Admob interstitial ads ID ~AldeVia")]
		[Space(10)]
		public string AdmobInterstetialID = string.Empty;
		[Space(10)]
		[Tooltip ("Please enter the Admob rewarded video ads ID ~AldeVia")]
		public string AdmobRewardedVideoID = string.Empty;

		/// <summary>
		/// These return the inspector strings as stored. An unset ID is an empty string, and it is
		/// passed on unchanged.
		/// </summary>
		public string getBannerID(){
		
			return AdmobBannerID;
		}


		public string getInterstitialID(){
			
			return AdmobInterstetialID;
		}


		public string getRewardedID(){
			
			return AdmobRewardedVideoID;
		}

	}

	[Header("	***Unity Ads Settings***")]
	[Space(10)]
	public bool UnityTestAds;
	/// <summary>
	/// The zone ID names the placement that the rewarded Unity video methods check and show.
	/// </summary>
	[Tooltip ("Please enter the Unity ID according to your plateform ~AldeVia")]
	public string UnityAds_AndroidID = string.Empty;
	public string UnityAds_iOSID = string.Empty;
	public string UnityAds_zoneID = string.Empty;
	/// <summary>
	/// Pending reward shared by the Unity, Heyzap and Chartboost rewarded paths. It is set before a
	/// show and read in the completion callbacks. For example, ShowUnityAds_RewardedVideo("Cash",
	/// 50) followed by a Finished result passes 50 to Constants.SetTotalCash. Only the reward type
	/// "Cash" is credited.
	/// </summary>
	private int _value;
	private string _reward;
	


	[Space(10)]
	[Header("	***In-App Purchases Settings***")]
	private int inapp;

	#region In-App Purchases Manager

	public InAppsManager inappsManager;
	
	[System.Serializable]
	public class InAppsManager{

		public Consumable[] Consumable;
		
		public NonConsumable[] NonConsumable;

	}


	[System.Serializable]
	public class Consumable{

		public string BundleID;
		public int Cash;
		public int Coins;

	}


	[System.Serializable]
	public class NonConsumable{

		public string BundleID;
		public string PlayerPrefs;
		
	}
	

	#endregion In-App Purchases Manager




	/// <summary>
	/// LocalNotifications schedules these entries in array order. On launch, notification id n is
	/// looked up as entry n - 1.
	/// </summary>
	[Tooltip("Please create the notification that you want to be in your game.Also it has settings fo rewards after this notification ~AldeVia")]
	[Header("	***Local Notifications Settings***")]
	[Space(10)]
	public NotificationManager[] notificationmanager;
	
	[System.Serializable]
	public class NotificationManager{

		public enum rType{Cash, Gold, Coins};

		public string Description;
		/// <summary>
		/// Delay passed to the scheduler for this entry.
		/// </summary>
		public int Seconds;
		public bool isRewarded;
		public rType TypeOfReward;
		public int ValueRewards;
		
	}





	/// <summary>
	/// Default text for sharing. Share(string) replaces it only in the text and texture modes, and
	/// the screenshot coroutines always send this field.
	/// </summary>
	[TextArea]
	public string Description;
	public Texture2D ShareTexture;
	


	public typeOfSharing ShareType;



	[Space(10)]
	[Header("	***Google Play Services***")]
	[Tooltip("Is this game has serviice then check it ~AldeVia")]
	public bool hasServices;
	private bool ageGate ;
	
	/// <summary>
	/// Newest entry first, capped at 20 by AddLog.
	/// </summary>
	private List<string> delegateHistory = new List<string>();


	/// <summary>
	/// When left empty, StartHeyzApp skips Heyzap start and fetching.
	/// </summary>
	[Space(10)]
	[TextArea]
	[Header("	***Heyzapp Ads Settings***")]
	public string HeyzappID = string.Empty;




	/// <summary>
	/// Set as the tracking ID before tracking starts.
	/// </summary>
	[Header("	***Google Analytics Settings***")]
	[Tooltip ("Please enter the Google Analytics Tracking ID ~AldeVia")]
	[Space(10)]
	public string AnalyticsID = string.Empty;




	/// <summary>
	/// Checked only by the two Share overloads. The Share_* methods ignore it.
	/// </summary>
	[Header("	***Social Sharing Settings***")]
	[Space(10)]
	public bool CanShare = true;




	/// <summary>
	/// Both values go to Chartboost.CreateWithAppId when StartChartboost runs.
	/// </summary>
	[Header("	***Chartboost***")]
	[Space(10)]
	[Tooltip ("Please Enter App ID & App Signature ~AldeVia")]
	public string AppID = string.Empty;
	public string AppSignature = string.Empty;
	private bool autocache = true;
	/// <summary>
	/// Returned to Chartboost by shouldDisplayRewardedVideo.
	/// </summary>
	private bool showRewardedVideo = true;

	#region Chartboost StartApp & Caching

	/// <summary>
	/// Creates the Chartboost session with auto-caching on. It pre-caches one interstitial and one
	/// rewarded video at the default location, and re-caches interstitials after each close.
	/// </summary>
	private void StartChartboost () {
	
		Chartboost.CreateWithAppId(AppID, AppSignature);
		Chartboost.setAutoCacheAds(true);
		Chartboost.cacheInterstitial(CBLocation.Default);
		Chartboost.cacheRewardedVideo(CBLocation.Default);
		Chartboost.didCloseInterstitial += ClosedChartboostInterstitials;
	}


	/// <summary>
	/// Caches the next interstitial, so hasInterstitial can report true again for the next
	/// placement.
	/// </summary>
	private void ClosedChartboostInterstitials(CBLocation location){
		Chartboost.cacheInterstitial(CBLocation.Default);

	}


	void didInitialize (bool status) {
		AddLog(string.Format("didInitialize: {0}",status));
	}

	#endregion


	#region Methods (Calling Ads)


		/// <summary>
		/// Shows a Chartboost interstitial at the default location unless ads are removed. It does
		/// not check hasInterstitial first.
		/// </summary>
		public void ShowChartBoost_Interstitial () {
		
		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			Chartboost.showInterstitial(CBLocation.Default);
		}
	


	}

	public void ShowChartBoost_RewardedVideo ()
	{

		// Clears the pending reward, so a Cash reward left by an earlier call is not credited
		// again on completion.
		_reward = null;
		Chartboost.showRewardedVideo(CBLocation.Default);
	}


	public void ShowChartBoost_RewardedVideo (string typeOfReward, int valueOfReward)
	{

		// The values are read back in didCompleteRewardedVideo once Chartboost reports completion.
		_value = valueOfReward;
		_reward = typeOfReward;

		Chartboost.showRewardedVideo(CBLocation.Default);
	}


	
	public void ShowMoreGames(){
		
		
		Chartboost.showMoreApps(CBLocation.Default);	
	}

	#endregion



	#region Chartboost Incentivized events



	void didFailToLoadRewardedVideo (CBLocation location, CBImpressionError error) {
		AddLog(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}


	void didDismissRewardedVideo (CBLocation location) {
		AddLog("didDismissRewardedVideo: " + location);
	}


	void didCloseRewardedVideo (CBLocation location) {
		AddLog("didCloseRewardedVideo: " + location);
	}


	void didClickRewardedVideo (CBLocation location) {
		AddLog("didClickRewardedVideo: " + location);
	}


	void didCacheRewardedVideo (CBLocation location) {
		AddLog("didCacheRewardedVideo: " + location);
	}


	/// <summary>
	/// Logs the request and returns showRewardedVideo, which lets Chartboost go ahead with the
	/// video.
	/// </summary>
	bool shouldDisplayRewardedVideo (CBLocation location) {
		AddLog("shouldDisplayRewardedVideo @" + location + " : " + showRewardedVideo);
		return showRewardedVideo;
	}


	/// <summary>
	/// Re-caches a rewarded video first so the next show has one. It then credits _value when the
	/// pending type is "Cash". The reward count from the plugin is only logged. The on-screen total
	/// updates only when an object named "Cash" with a Text component is found.
	/// </summary>
	void didCompleteRewardedVideo (CBLocation location, int reward) {


		Chartboost.cacheRewardedVideo(CBLocation.Default);

		if(_reward == "Cash")
		{
			Constants.SetTotalCash(_value);
			GameObject cash = GameObject.Find("Cash");
			if(cash)
				cash.GetComponent<Text>().text = Constants.GetTotalCash().ToString();
		}

		AddLog(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
	}


	void didDisplayRewardedVideo (CBLocation location) {
		AddLog("didDisplayRewardedVideo: " + location);
	}


	/// <summary>
	/// Logs the text and inserts it at index 0, then trims the list to 20 entries. With 21 entries,
	/// RemoveRange(20, 1) drops the oldest one.
	/// </summary>
	private void AddLog(string text) {
		
		Debug.Log (text);
		delegateHistory.Insert(0, text + "\n");
		var count = delegateHistory.Count;
		if (count > 20) {
			delegateHistory.RemoveRange(20, count - 20);
		}
	}
	#endregion



    #region Unity Ads(Methods)


	/// <summary>
	/// Returns early with a log message when the game ID is empty, the platform is unsupported, or
	/// Unity Ads is already initialised. Otherwise it initialises, passing the test-mode flag only
	/// when test ads are on.
	/// </summary>
	public void StartUnityAds() {


		string gameId = null;

		gameId = UnityAds_AndroidID;
	

		if (string.IsNullOrEmpty(gameId)) {
			Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
			return;
		}
		else if (!Advertisement.isSupported) {
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
			return;
		}
		else if (Advertisement.isInitialized) { // Advertisement SDK only allows initialization once.
			Debug.Log("Unity Ads is already initialized.");
			return;
		}

		Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, UnityTestAds ? "enabled" : "disabled"));


		if (UnityTestAds) {
			Advertisement.Initialize(gameId, UnityTestAds);	
		}
		else{
			
			Advertisement.Initialize(gameId);	
		}
		
	}

	/// <summary>
	/// Returns true without querying the plugin, unlike the Heyzap and Chartboost checks below.
	/// Callers therefore take the Unity branch whenever they reach it.
	/// </summary>
	public  bool hasUnityAds_SkippableVideo(){
		return true;
	}


	public  bool hasUnityAds_RewardedVideo(){
		return true;
	}

	/// <summary>
	/// Asks Heyzap whether a rewarded ad is loaded.
	/// </summary>
	public bool hasHeyzapAds_RewardedVideo(){		
		
		return Heyzap.HZIncentivizedAd.IsAvailable();
	}

	public bool hasChartBoostAds_RewardedVideo(){		
		
		return Chartboost.hasRewardedVideo(CBLocation.Default);
	}


	/// <summary>
	/// Shows the default Unity placement only when the plugin reports it ready. Otherwise it does
	/// nothing.
	/// </summary>
	public void ShowUnity_SkipableVideo(){
		
		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
		     if(Advertisement.IsReady())
		     Advertisement.Show();
		}
	}

	/// <summary>
	/// The pending reward is stored only when the zone is ready. When it is not ready, nothing
	/// shows and the earlier _reward and _value stay as they were.
	/// </summary>
	public void ShowUnityAds_RewardedVideo(string typeOfReward, int valueOfReward){
		
		
		if (Advertisement.IsReady(UnityAds_zoneID))
		{
			
			_value = valueOfReward;
			_reward = typeOfReward; 
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show(UnityAds_zoneID, options);
		}
	}

	/// <summary>
	/// Clears the pending reward, so a completed video here shows its popup but credits no cash.
	/// </summary>
	public void ShowUnityAds_RewardedVideo(){
		
		
		if (Advertisement.IsReady(UnityAds_zoneID))
		{

			_reward = null;
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show(UnityAds_zoneID, options);
		}
	}

	/// <summary>
	/// A Finished result credits a pending Cash reward and shows a reward popup. Skipped and Failed
	/// only log and show their popups. Any other result does nothing.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:


			Debug.Log("Video completed. User rewarded credits.");

			if(_reward == "Cash")
			{
				Constants.SetTotalCash(_value);
			    GameObject cash = GameObject.Find("Cash");
				if(cash)
			    cash.GetComponent<Text>().text = Constants.GetTotalCash().ToString();
			}

			if(NeedPopup)
			{
			    GameObject newpopup = Instantiate(PopUpObj) as GameObject;
			    newpopup.name = "MyPopup";
                newpopup.transform.SetParent(CanvasObj.transform, false );
                newpopup.GetComponent<GenericPopUp>().setPopUp("Get your reward", "You have completed the video, collect your reward of (Unity)", "Collect", "ok");
		    }
			

			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");

			if(NeedPopup)
			{
				GameObject newpopup = Instantiate(PopUpObj) as GameObject;
				newpopup.name = "MyPopup";
				newpopup.transform.SetParent(CanvasObj.transform, false );
				newpopup.GetComponent<GenericPopUp>().setPopUp("Video Skipped", "You have skipped the video, try again (Unity) ", "OK", "ok");
			}
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");

			if(NeedPopup)
			{
				GameObject newpopup = Instantiate(PopUpObj) as GameObject;
				newpopup.name = "MyPopup";
				newpopup.transform.SetParent(CanvasObj.transform, false );
				newpopup.GetComponent<GenericPopUp>().setPopUp("Video Failed", "Check you internet connection (Unity)", "OK", "ok");
			}
			break;
		}
	}


 #endregion
	
	#region HeyZapp(Methods)
	
	
	/// <summary>
	/// Starts Heyzap only when an ID was entered, then fetches both ad kinds so they are ready for
	/// the first request.
	/// </summary>
	public void StartHeyzApp() {
		
		
		if(HeyzappID != string.Empty)
		{
			
			Heyzap.HeyzapAds.Start(HeyzappID, 0);		
			HeyzappFetch();
		}
		
	}
	
	/// <summary>
	/// Requests both an interstitial and a rewarded ad. Each Show method below depends on one of
	/// these having loaded.
	/// </summary>
	public void HeyzappFetch() {
		Heyzap.HZInterstitialAd.Fetch();
		Heyzap.HZIncentivizedAd.Fetch();
	}
	
	/// <summary>
	/// When no interstitial is loaded it fetches one instead of showing, so a later call may
	/// succeed.
	/// </summary>
	public void ShowHeyzApp_SkipableVideo_Or_Interstitial() {
		
		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			if (Heyzap.HZInterstitialAd.IsAvailable()) {
				Heyzap.HZInterstitialAd.Show();
			} else {
				Heyzap.HZInterstitialAd.Fetch();
			}
			
		}
	}

	/// <summary>
	/// Each show installs a new display listener, which replaces the one from earlier calls. Fetch
	/// runs on both paths so the next rewarded ad starts loading.
	/// </summary>
	public void ShowHeyzApp_RewardsVideo(string typeOfReward, int valueOfReward) {
		
		if (Heyzap.HZIncentivizedAd.IsAvailable()) {
			
			_value = valueOfReward;
			_reward = typeOfReward;
			Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
				// Only the completion state credits the pending reward. Other states reach the
				// listener and are ignored.
				if( adState.Equals("incentivized_result_complete") )
				{
					
					if(_reward == "Cash")
					{
						Constants.SetTotalCash(_value);
						GameObject cash = GameObject.Find("Cash");
						if(cash)
							cash.GetComponent<Text>().text = Constants.GetTotalCash().ToString();
					}

				}
				
			};
			Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
			Heyzap.HZIncentivizedAd.Show();
		}
		else {
			print("Show unity Rewarded Video Instead of heyzap");
		}
		
		Heyzap.HZIncentivizedAd.Fetch();
		
		
	}
	
	/// <summary>
	/// This variant only shows popups for complete, incomplete or unavailable videos. It never
	/// credits cash.
	/// </summary>
	public void ShowHeyzApp_RewardsVideo() {
		
		if (Heyzap.HZIncentivizedAd.IsAvailable()) {
			
			Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
				if( adState.Equals("incentivized_result_complete") && NeedPopup)
				{
					GameObject newpopup = Instantiate(PopUpObj) as GameObject;
					newpopup.name = "MyPopup";
					newpopup.transform.SetParent(CanvasObj.transform, false );
					newpopup.GetComponent<GenericPopUp>().setPopUp("Get your reward", "You have completed the video, collect your reward of (Heyzap)", "Collect", "ok");

				}
				
				if( adState.Equals("incentivized_result_incomplete") && NeedPopup)
				{
					GameObject newpopup = Instantiate(PopUpObj) as GameObject;
					newpopup.name = "MyPopup";
					newpopup.transform.SetParent(CanvasObj.transform, false );
					newpopup.GetComponent<GenericPopUp>().setPopUp("Video incompleted", "Check you internet connection (heyzapp)", "OK", "ok");

				}

			};
			Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
			Heyzap.HZIncentivizedAd.Show();
		}
	    else
 {
			if(NeedPopup)
			{
				GameObject newpopup = Instantiate(PopUpObj) as GameObject;
				newpopup.name = "MyPopup";
				newpopup.transform.SetParent(CanvasObj.transform, false );
				newpopup.GetComponent<GenericPopUp>().setPopUp("Video Unavailable", "Check you internet connection (heyzapp)", "OK", "ok");
			}
			print("Show unity Rewarded Video Instead of heyzap");
		}

		// A new rewarded ad is requested whether or not one was shown.
		Heyzap.HZIncentivizedAd.Fetch();


	}
	
	
	#endregion

	
	#region Methods (Normal Ads Calling)


	/// <summary>
	/// Normal function to call the ads method which is dont depends on any callback
	/// </summary>
	public void SpecialAdsCalling(){

		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{

			// Tries the ad networks in this order: Heyzap interstitial, then Chartboost
			// interstitial, then the Unity skippable video.
			if(Heyzap.HZInterstitialAd.IsAvailable()) {

				ShowHeyzApp_SkipableVideo_Or_Interstitial();

			}else if (Chartboost.hasInterstitial(CBLocation.Default))
			{
				ShowChartBoost_Interstitial();
			}
			else if (hasUnityAds_SkippableVideo()){
				
				ShowUnity_SkipableVideo();
			}
		
		}
		
	}
	
	#endregion



    #region Methods (Static Ads Calling)
	
	/// <summary>
	/// For static one it will not only execute ads but it will execute any ads if one ads is failed to execute with procced check
	/// Like below static ads which is only interstetial, not video which will not depend on any callback than it will execute 
	/// one by one
	/// </summary>
	
	public void SpecialStaticAds(){
		
		
		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			
			// Same order as SpecialAdsCalling, but AdMob is the last fallback, reached through
			// ShowAdmobInterstetials without checking isInterstitialsAvailable.
			if(Heyzap.HZInterstitialAd.IsAvailable()) {
				
				ShowHeyzApp_SkipableVideo_Or_Interstitial();
				
			}else if (Chartboost.hasInterstitial(CBLocation.Default))
			{
				ShowChartBoost_Interstitial();
			}
			else
			{
				ShowAdmobInterstetials();
			}
		}
		
	}
	
	#endregion	




	#region Methods (Static Rewarded Video Ads)
	
	/// <summary>
	/// For static one it will not only execute ads but it will execute any ads if one ads is failed to execute with procced check
	/// Like below static ads which has video, not video which will not depend on any callback than it will execute 
	/// one by one
	/// </summary>
	
	public void SpecialRewardedAds(){
		
		// Not gated on RemoveAds. Tries Heyzap, then Chartboost, then Unity, always through the
		// reward-free variants, so this path shows result popups but credits no cash.
		if(Heyzap.HZIncentivizedAd.IsAvailable()) {
			
			ShowHeyzApp_RewardsVideo();
			
		}else if (Chartboost.hasRewardedVideo(CBLocation.Default))
		{
			ShowChartBoost_RewardedVideo();
		}
		else if (hasUnityAds_RewardedVideo())
		{
			ShowUnityAds_RewardedVideo();
		}
		else
		{
			GameObject newpopup = Instantiate(PopUpObj) as GameObject;
			newpopup.name = "MyPopup";
			newpopup.transform.SetParent(CanvasObj.transform, false );
			newpopup.GetComponent<GenericPopUp>().setPopUp("Video Not Available", "Please Check your Internet Connection", "OK", "ok");

		}
		
	}

	#endregion



	#region Method(Ads between two loading screen and exit button)



	/// <summary>
	/// Alternating bthe ads between loading screen
	/// </summary>
	/// 
	public void EveryLoadingScreen(){

		// Every placement method below returns here when ads are removed. They differ only in the
		// order in which they try the ad networks.
		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			// Order: AdMob when loaded, then Heyzap, then Unity, then Chartboost. The Unity branch
			// calls Advertisement.Show directly, with no IsReady check.
			if (isInterstitialsAvailable) 
			{
				ShowAdmobInterstetials();
			}
			else if (Heyzap.HZInterstitialAd.IsAvailable()) 
			{
				Heyzap.HZInterstitialAd.Show();
			}
		    else if(hasUnityAds_SkippableVideo()){
		        UnityEngine.Advertisements.Advertisement.Show();
		    }
			else if (Chartboost.hasInterstitial(CBLocation.Default)) 
		    {
				Chartboost.showInterstitial(CBLocation.Default);
		    }
		}

	}
	/// <summary>
	/// Alternating the ads between main menus
	/// </summary>
	public void GamePausePanel(){

		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{

			// Order: Heyzap, then Unity, then Chartboost, then AdMob when loaded.
			if(Heyzap.HZInterstitialAd.IsAvailable()) 
			{
				Heyzap.HZInterstitialAd.Show();
			}
			else if(hasUnityAds_SkippableVideo()){
				UnityEngine.Advertisements.Advertisement.Show();
			}
		    else if (Chartboost.hasInterstitial(CBLocation.Default))
		    {
				Chartboost.showInterstitial(CBLocation.Default);
		    }
		    else if (isInterstitialsAvailable) 
		    {
				ShowAdmobInterstetials();
		    }
		}
	}
	
	/// <summary>
	/// Alternating ads between main menus buttons which are closed and fail loading screen or fail menu
	/// </summary>
	public void GameFailPanel(){

		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			
			// Order: Unity first, then Heyzap, then Chartboost, then AdMob when loaded.
			if(hasUnityAds_SkippableVideo()){
				UnityEngine.Advertisements.Advertisement.Show();
			}
			else if(Heyzap.HZInterstitialAd.IsAvailable()) 
			{

				Heyzap.HZInterstitialAd.Show();
			}

		    else if (Chartboost.hasInterstitial(CBLocation.Default))
		    {
				Chartboost.showInterstitial(CBLocation.Default);
		    }
		    else if (isInterstitialsAvailable) 
		    {
				ShowAdmobInterstetials();
		    }
		}
	}
	
	/// <summary>
	/// Alternating ads between main menus buttons which are closed and complete loading screen or complete menu
	/// </summary>
	public void GameCompletePanel(){

		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
		    // Same order as GameFailPanel: Unity, then Heyzap, then Chartboost, then AdMob when
		    // loaded.
		    if(hasUnityAds_SkippableVideo()){
				UnityEngine.Advertisements.Advertisement.Show();
		    }
		    else if(Heyzap.HZInterstitialAd.IsAvailable()) 
		    {

				Heyzap.HZInterstitialAd.Show();
		    }

		    else if (Chartboost.hasInterstitial(CBLocation.Default))
		    {
				Chartboost.showInterstitial(CBLocation.Default);
		    }
		    else if (isInterstitialsAvailable) 
		    {
				ShowAdmobInterstetials();
		    }
		}
		
	}
	public void MoreGameExitPanel(){

		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			// Order: Heyzap, then Unity, then Chartboost, then AdMob when loaded.
			if(Heyzap.HZInterstitialAd.IsAvailable()) 
			{
				Heyzap.HZInterstitialAd.Show();
			}
		    else if(hasUnityAds_SkippableVideo()){
		        UnityEngine.Advertisements.Advertisement.Show();
		    }
		    else if (Chartboost.hasInterstitial(CBLocation.Default))
		    {
				Chartboost.showInterstitial(CBLocation.Default);
		    }
		    else if (isInterstitialsAvailable) 
		    {
				ShowAdmobInterstetials();
		    }
		}
	}
	
	
	/// <summary>
	/// Load the ads when the player hit the back button of mobile
	/// </summary>
	public void ExitGamePanel(){

		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			// Order: Chartboost, then Heyzap, then Unity. This placement has no AdMob branch.
			if (Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.showInterstitial(CBLocation.Default);
			}
		    else if(Heyzap.HZInterstitialAd.IsAvailable()) 
		    {
				Heyzap.HZInterstitialAd.Show();
		    }
		    else if(hasUnityAds_SkippableVideo()){
		        UnityEngine.Advertisements.Advertisement.Show();
			}


		}
		
	}
	
	/// <summary>
	/// Alternating ads between replay button
	/// </summary>
	public void ReplayButton(){

		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			
			// Order: AdMob when loaded, then Heyzap, then Unity, then Chartboost.
			if (isInterstitialsAvailable) 
			{
				ShowAdmobInterstetials();
			}
			else if (Heyzap.HZInterstitialAd.IsAvailable()) 
			{
				Heyzap.HZInterstitialAd.Show();
			}
		    else if(hasUnityAds_SkippableVideo()){
		        UnityEngine.Advertisements.Advertisement.Show();
		    }
			else if (Chartboost.hasInterstitial(CBLocation.Default))
		    {
				Chartboost.showInterstitial(CBLocation.Default);
		    }
		}
	}
	
	/// <summary>
	/// Alternating ads between home button
	/// </summary>
	public void HomeButton(){

		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{

		    // Same order as ReplayButton: AdMob when loaded, then Heyzap, then Unity, then
		    // Chartboost.
		    if (isInterstitialsAvailable) 
		    {
				ShowAdmobInterstetials();
		    }
		    else if (Heyzap.HZInterstitialAd.IsAvailable()) 
		    {
				Heyzap.HZInterstitialAd.Show();
		    }
		    else if(hasUnityAds_SkippableVideo()){
		        UnityEngine.Advertisements.Advertisement.Show();
		    }
		    else if (Chartboost.hasInterstitial(CBLocation.Default))
		    {
				Chartboost.showInterstitial(CBLocation.Default);
		    }
		}
	}
	
	/// <summary>
	/// Alternating ads to show in game pause panel
	/// </summary>
	public void SettingsGamePanel(){

		if(PlayerPrefs.GetString ("RemoveAds").Equals("true"))
		{
			return;
		}
		else{
			
			// Order: Chartboost, then Heyzap, then Unity. This placement has no AdMob branch.
			if (Chartboost.hasInterstitial(CBLocation.Default))
		    {
				Chartboost.showInterstitial(CBLocation.Default);
		    }
		    else if (Heyzap.HZInterstitialAd.IsAvailable()) 
		    {
				Heyzap.HZInterstitialAd.Show();
		    }
		    else if(hasUnityAds_SkippableVideo()){
		        UnityEngine.Advertisements.Advertisement.Show();
		    }
		}
		
	}
	#endregion
	
	#region	Analytics(Methods)
	

	/// <summary>
	/// The tracking ID must be set before StartTracking, because the hits that follow use it.
	/// </summary>
	public void StartGoogleAnalytics(){

		SA.Analytics.Google.Manager.SetTrackingId (AnalyticsID);
		SA.Analytics.Google.Manager.StartTracking ();
	}
	
	
	/// <summary>
	/// Sends one screen-view hit named by the caller.
	/// </summary>
	public void UpdateAnalytics(string ScreenName){

		
		SA.Analytics.Google.Manager.Client.SendScreenHit (ScreenName);
	}

	
	/// <summary>
	/// Sends one event hit. The value defaults to 1 when the caller omits it.
	/// </summary>
	public void UpdateAnalytics(string Cat, string Act, string Label, int value = 1){

		
		SA.Analytics.Google.Manager.Client.SendEventHit (Cat, Act, Label, value, false);
		
	}

	#endregion	


	#region	InAppPurchasing Modules
	/// <summary>
	/// Shows a success or failure popup for the billing connection result and changes no other
	/// state.
	/// </summary>
	private void OnConnectFinished(UM_BillingConnectionResult result) {


		
		if(result.isSuccess) {

			
			if(NeedPopup)
			{
				
			    GameObject newpopup = Instantiate(PopUpObj) as GameObject;
			    newpopup.name = "MyPopup";
			    newpopup.transform.SetParent(CanvasObj.transform, false );
				
                newpopup.GetComponent<GenericPopUp>().setPopUp("Billing Initiated Success", "Successful to purchased (inapp)" , "OK", "ok");
			}
			

		}
		else
		{
			
			
			if(NeedPopup)
			{
				
			    GameObject newpopup = Instantiate(PopUpObj) as GameObject;
			    newpopup.name = "MyPopup";
			    newpopup.transform.SetParent(CanvasObj.transform, false );
				
				newpopup.GetComponent<GenericPopUp>().setPopUp("Billing Initiated Failed", "Failed to purchased (inapp)" , "OK", "ok");
			}
			

		}
		
		
	}



	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
		
		// Detaches itself first, so each Purchase call, which attaches it again, gets exactly one
		// handled result.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
		if(result.isSuccess) {


			if(NeedPopup)
			{
				
				string istatus = string.Empty;

				GameObject newpopup = Instantiate(PopUpObj) as GameObject;
				newpopup.name = "MyPopup";

				// The product id is matched in two separate chains. For example, "cp_2" passes
				// 25000 to Constants.SetTotalCash and sets its message, and the second chain then
				// matches nothing, so that message is kept.
				if(result.product.id == "cp_1")
				{
					Constants.SetTotalCash(10000);
					istatus = "Congrats you have successfully purchased 4000 cash"; 
				}
				else if(result.product.id == "cp_2")
				{
					Constants.SetTotalCash(25000);
					istatus = "Congrats you have successfully purchased 4000 cash"; 
				}
				else if(result.product.id == "cp_3")
				{
					Constants.SetTotalCash(100000);
					istatus = "Congrats you have successfully purchased 6000 cash"; 
				}


				if(result.product.id == "gp_1")
				{
					Constants.SetTotalCash(10000);
					istatus = string.Empty;
				}
				else if(result.product.id == "gp_2")
				{
					Constants.SetTotalCash(25000);
					istatus = string.Empty;
				}
				else if(result.product.id == "gp_3")
				{
					Constants.SetTotalCash(100000);
					istatus = string.Empty;
				}
				else if(result.product.id == "cp_annuity")
				{
					Constants.SetTotalCash(100000);
					// The daily pack starts the daily gifts when their panel is in the scene.
					if(CheckDailyInapp.Instance != null)
						CheckDailyInapp.Instance.ShowAfterPurchaseInApp();
				}

				else if(result.product.id == "remove_ads")
				{
					// Writing "true" here turns off every method that is gated on RemoveAds.
					PlayerPrefs.SetString("RemoveAds", "true");
					istatus = string.Empty; 
				}

				else if(result.product.id == "unlock_all")
				{
					istatus = string.Empty; 
				}

				newpopup.transform.SetParent(CanvasObj.transform, false );
				newpopup.GetComponent<GenericPopUp>().setPopUp("Purchase success", istatus, "OK", "ok");
			}
		}
	}
	
	/// <summary>
	/// Attaches the result handler, then buys a fixed product id through the Android billing
	/// manager directly. When the client is not connected, it only shows an error popup.
	/// </summary>
	public void TestPurchase(){
		
		
		if(UM_InAppPurchaseManager.Client.IsConnected) {
			
			
			
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			AndroidInAppPurchaseManager.Instance.Purchase("android.test.Purchased");
			
			
		} else {
			
			if(NeedPopup)
			{
				GameObject newpopup = Instantiate(PopUpObj) as GameObject;
				newpopup.name = "MyPopup";
				newpopup.transform.SetParent(CanvasObj.transform, false );
				string description = "Inapp manager not initiated (Inapp)";
				newpopup.GetComponent<GenericPopUp>().setPopUp("Error", description, "OK", "ok");
			}

		}
		
		
	}



	/// <summary>
	/// Purchases the non consumable product
	/// </summary>
	/// <param name="InAppID">In-app product id.</param>
	public void Purchase_NonConsumable(string InAppID){
		
		if(UM_InAppPurchaseManager.Client.IsConnected) {
			

			// An owned product only gets an "Already purchased" popup. No new purchase flow is
			// started for it.
			if(UM_InAppPurchaseManager.Client.IsProductPurchased(InAppID)){
				
				if(NeedPopup)
				{
					
					GameObject newpopup = Instantiate(PopUpObj) as GameObject;
					newpopup.name = "MyPopup";
					newpopup.transform.SetParent(CanvasObj.transform, false );
					
					string description = "You have already purchased this product: " + InAppID + " (Inapp)";
					newpopup.GetComponent<GenericPopUp>().setPopUp("Already purchased", description, "OK", "ok");
				}
			
			}
			else
			{
				
				UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
				UM_InAppPurchaseManager.Client.Purchase(InAppID);

			}

			
		} else {

			
			if(NeedPopup)
			{
				GameObject newpopup = Instantiate(PopUpObj) as GameObject;
				newpopup.name = "MyPopup";
				newpopup.transform.SetParent(CanvasObj.transform, false );
				string description = "Inapp manager not initiated (Inapp)";
				newpopup.GetComponent<GenericPopUp>().setPopUp("Error", description, "OK", "ok");
			}

		}
		
		
	}

	/// <summary>
	/// Has no ownership check, so the same product id can be bought repeatedly, and each result
	/// goes through OnPurchaseFlowFinishedAction.
	/// </summary>
	public void Purchase_Consumable(string InAppID){
		
		if(UM_InAppPurchaseManager.Client.IsConnected) {
			
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			UM_InAppPurchaseManager.Client.Purchase(InAppID);
			
			
		} else {

			if(NeedPopup)
			{
				GameObject newpopup = Instantiate(PopUpObj) as GameObject;
				newpopup.name = "MyPopup";
				newpopup.transform.SetParent(CanvasObj.transform, false );
				string description = "Inapp manager not initiated (Inapp)";
				newpopup.GetComponent<GenericPopUp>().setPopUp("Error", description, "OK", "ok");
			}

		}
		
		
	}
	
	
	/// <summary>
	/// Gets the localize price.
	/// </summary>
	/// <returns>The localize price.</returns>
	/// <param name="ProductID">Product I.</param>
	public string getLocalizePrice(string ProductID){
		
		
		string status = string.Empty;
		
		// Reads the price string from the Android billing inventory's product details for this id.
		status = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(ProductID).LocalizedPrice;
		
		return status;
	}


	#endregion
	

	#region Local Notifications Modules

	/// <summary>
	/// Calling function from UI panel
	/// </summary>
	public void LocalNotifications(){
		

		
		// Schedules one notification per entry, in array order. The app's product name is the
		// title, and each entry supplies its own text and delay in seconds.
		for (int i = 0; i < notificationmanager.Length; i++) {

			UM_NotificationController.Instance.ScheduleLocalNotification(Application.productName, notificationmanager[i].Description, notificationmanager[i].Seconds );
			
		}
		
		
	}
	/// <summary>
	/// Load App Lauch Notification to take rewards and show notificaion id with notificaation number
	/// </summary>
	private void LoadLaunchNotification() {
		
		// The handler is attached before the request, so an id delivered during the request still
		// reaches OnNotificationIdLoaded.
		AndroidNotificationManager.Instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		AndroidNotificationManager.Instance.LocadAppLaunchNotificationId();

	
	}
	/// <summary>
	/// Receive notification id with number
	/// </summary>
	/// <param name="notificationid">Notificationid.</param>
	private void OnNotificationIdLoaded(int notificationid) {
		

		// Ids of 1 or more are treated as 1-based positions in notificationmanager. For example,
		// id 2 reads notificationmanager[1]. An id of 0 shows nothing.
		if(NeedPopup && notificationid >= 1)
		{
			
			
			GameObject newpopup = Instantiate(PopUpObj) as GameObject;
			newpopup.name = "MyPopup";
			newpopup.transform.SetParent(CanvasObj.transform, false );
			string description = "App was laucnhed with notification id: " + notificationid.ToString()+ 
				" has reward?: " + notificationmanager[notificationid - 1].isRewarded.ToString() + 
					" type of reward: " + notificationmanager[notificationid - 1].TypeOfReward.ToString() + 
					" has value: "  + notificationmanager[notificationid - 1].ValueRewards.ToString() +
					" (Local Notifications)";
			
		    newpopup.GetComponent<GenericPopUp>().setPopUp("Notification ", description, "OK", "ok");
			
			
		}
	}

	#endregion







	#region ShareMedia methods



	/// <summary>
	/// Dispatches on ShareType using Description. Screenshot modes run a coroutine because the
	/// capture must wait for the frame to finish. Nothing happens when CanShare is false.
	/// </summary>
	public void Share(){

		if (CanShare) {
			if(ShareType == typeOfSharing.Facebook_Text)
			{
				UM_ShareUtility.FacebookShare(Description);
			}
			else if(ShareType == typeOfSharing.Facebook_ScreenShot)
			{

				StartCoroutine(PostFBScreenshot());
			}
			else if(ShareType == typeOfSharing.Facebook_Texture)
			{
				UM_ShareUtility.FacebookShare(Description, ShareTexture);
			}
			else if(ShareType == typeOfSharing.Native_Text)
			{
				UM_ShareUtility.ShareMedia(Application.productName, Description);
			}
			else if(ShareType == typeOfSharing.Native_ScreenShot)
			{
				StartCoroutine(PostScreenshot());
			}
			else if(ShareType == typeOfSharing.Twitter_text)
			{
				UM_ShareUtility.TwitterShare(Description);
			}
			else if(ShareType == typeOfSharing.Twitter_ScreenShot)
			{
				StartCoroutine(PostTwitterScreenshot());
			}
			else if(ShareType == typeOfSharing.WhatsApp)
			{	
				UM_ShareUtility.WhatsappShare(Description, ShareTexture);
			}

		}
		
	}


	/// <summary>
	/// Same dispatch, but the caller's text replaces Description in the text, texture and WhatsApp
	/// modes. The screenshot modes still post Description.
	/// </summary>
	public void Share(string text){
		
		if (CanShare) {

			if(ShareType == typeOfSharing.Facebook_Text)
			{
				UM_ShareUtility.FacebookShare(text);
			}
			else if(ShareType == typeOfSharing.Facebook_ScreenShot)
			{
				
				StartCoroutine(PostFBScreenshot());
			}
			else if(ShareType == typeOfSharing.Facebook_Texture)
			{
				UM_ShareUtility.FacebookShare(text, ShareTexture);
			}
			else if(ShareType == typeOfSharing.Native_Text)
			{
				UM_ShareUtility.ShareMedia(Application.productName, text);
			}
			else if(ShareType == typeOfSharing.Native_ScreenShot)
			{
				StartCoroutine(PostScreenshot());
			}
			else if(ShareType == typeOfSharing.Twitter_text)
			{
				UM_ShareUtility.TwitterShare(text);
			}
			else if(ShareType == typeOfSharing.Twitter_ScreenShot)
			{
				StartCoroutine(PostTwitterScreenshot());
			}
			else if(ShareType == typeOfSharing.WhatsApp)
			{	
				UM_ShareUtility.WhatsappShare(text, ShareTexture);
			}
		}
	}


	/// <summary>
	/// The Share_* methods each force one mode regardless of ShareType and CanShare.
	/// </summary>
	public void Share_Facebook_Text(){
		UM_ShareUtility.FacebookShare(Description);
	}
	
	public void Share_Facebook_ScreenShot(){
		
		StartCoroutine(PostFBScreenshot());
	}
	
	public void Share_Facebook_Texture(){
		UM_ShareUtility.FacebookShare(Description, ShareTexture);
	}
	
	public void Share_Native_Text(){
		UM_ShareUtility.ShareMedia(Application.productName, Description);
	}
	
	public void Share_Native_ScreenShot(){
		StartCoroutine(PostScreenshot());
	}
	
	public void Share_Twitter_text(){
		UM_ShareUtility.TwitterShare(Description);
	}
	
	public void Share_Twitter_ScreenShot(){
		StartCoroutine(PostTwitterScreenshot());
	}
	
	public void Share_WhatsApp_Texture(){
		UM_ShareUtility.WhatsappShare(Description, ShareTexture);
	}


	/// <summary>
	/// Waits for the end of the frame so ReadPixels captures the fully rendered screen. It copies
	/// the screen into an RGB texture, applies it, and passes it to the native share. The texture
	/// is destroyed once the share call returns.
	/// </summary>
	IEnumerator  PostScreenshot (){
		
		yield return new  WaitForEndOfFrame();
		
		int width  = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		UM_ShareUtility.ShareMedia (Application.productName, Description, tex);
		Destroy(tex);
	}
	
	/// <summary>
	/// Same capture steps as PostScreenshot, but the image is sent to the Twitter share with
	/// Description.
	/// </summary>
	IEnumerator  PostTwitterScreenshot (){
		
		yield return new  WaitForEndOfFrame();
		
		int width  = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		UM_ShareUtility.TwitterShare (Description, tex);
		Destroy(tex);
	}
	
	
	/// <summary>
	/// Same capture steps as PostScreenshot, but the image is sent to the Facebook share with
	/// Description.
	/// </summary>
	IEnumerator  PostFBScreenshot (){
		
		yield return new  WaitForEndOfFrame();
		
		int width  = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		UM_ShareUtility.FacebookShare (Description, tex);
		Destroy(tex);
	}
	#endregion



}
