/*
 * Contract a tween drives: apply progress, report duration and time-scale use, validate target,
 * finish.
 */
namespace UnityEngine.UI.Extensions.Tweens
{
	/// <summary>
	/// Internal ITweenValue interface
	/// </summary>
	internal interface ITweenValue
	{
		void TweenValue(float floatPercentage);
		bool ignoreTimeScale { get; }
		float duration { get; }
		bool ValidTarget();
		void Finished();
	}
}
