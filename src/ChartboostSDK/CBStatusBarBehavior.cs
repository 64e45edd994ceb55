namespace ChartboostSDK {
	/// <summary>
	/// Values run 0 to 2, from hiding the status bar to always showing it.
	/// </summary>
	public enum CBStatusBarBehavior {
		/** Always hide the status bar.  You should call CBUnity.showStatusBar(); in your code to make it visible.*/
		Ignore				= 0,

		/** Give way if any nav buttons are present.  Otherwise it will continue to hide. (Default behaviour) */
		RespectButtons		= 1,

		/** Always show the status bar during Chartboost presentation.*/
		Respect				= 2
	}
}
