namespace AnimationOrTween
{
	/// <summary>
	/// Values are explicit, so stored or serialized numbers keep their meaning if entries are
	/// reordered.
	/// </summary>
	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10, // Similar to OnClick, but must be double-tapped to have an effect
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, so the value can serve directly as a play direction
		/// sign.
		/// </summary>
		Reverse = -1,
		Toggle = 0, // If the animation is playing in reverse, Tween will rewind it. Otherwise play it forward.
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// The signs match Direction, so a disable condition can be compared with the direction
		/// that just finished.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
