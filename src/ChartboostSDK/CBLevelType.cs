namespace ChartboostSDK {
	/// <summary>
	/// Values start at 1, not 0, so default(CBLevelType) is none of the named members.
	/// </summary>
	public enum CBLevelType {
		/// <summary>
		/// One-time level ends, quest task completion type levels.
		/// </summary>
		HIGHEST_LEVEL_REACHED	= 1,

		/// <summary>
		/// New areas of the game world, new modes unlocked type events.
		/// </summary>
		CURRENT_AREA			= 2,

		/// <summary>
		/// Used for role-pay game.
		/// </summary>
		CHARACTER_LEVEL	 		= 3,

		/// <summary>
		/// Default type, sequential patterns where levels typically have a pass/fail outcome.
		/// </summary>
		OTHER_SEQUENTIAL		= 4,

		/// <summary>
		/// Nonsequential levels with a pass/fail outcome.
		/// </summary>
		OTHER_NONSEQUENTIAL		= 5
	}
}
