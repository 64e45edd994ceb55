namespace ChartboostSDK {
	/// <summary>
	/// Values run 0 to 3 with no gaps.
	/// </summary>
	public enum CBClickError {
		// The URI is invalid
		UriInvalid = 0,

		// The URI is not recognized by any of the function delegates.
		UriUnrecognized = 1,

		AgeGateFailure = 2,

		// An error occurred trying to open the URI (internet browser not found??).
		Internal = 3,

	}
}
