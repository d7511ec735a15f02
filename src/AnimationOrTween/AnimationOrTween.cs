using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// State we are checking for in order to start playing the animation
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// What to do if the animation was disabled and the new state requires it to start playing
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing leaves a disabled animation unplayed.
		/// </summary>
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// What to do once the animation completes
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Negative matches Direction.Reverse, so a play direction compares against this.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Play animations in forward or reverse
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Sign gives the play direction, and Toggle (zero) means flip the current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
