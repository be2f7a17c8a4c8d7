namespace AnimationOrTween
{
	/// <summary>
	/// Events that can start a tween; the True/False pairs fire only on that edge of the state.
	/// </summary>
	public enum Trigger
	{
		OnClick,              // User clicks on this widget
		OnHover,              // User hovers over this widget
		OnPress,              // User presses down on this widget
		OnHoverTrue,          // "Hover = true" event
		OnHoverFalse,         // "Hover = false" event
		OnPressTrue,          // "Pressed = true" event
		OnPressFalse,         // "Pressed = false" event
		OnActivate,           // "Activated = true" only event
		OnActivateTrue,       // "Activated = true" event
		OnActivateFalse,      // "Activated = false" event
		OnDoubleClick,	      // "OnDoubleClick()" event
		OnSelect,             // "Selection = us" event
		OnSelectTrue,         // "Selection = us" event
		OnSelectFalse,        // "Selection = not us" event
	}

	/// <summary>
	/// Whether a disabled target is enabled before it plays.
	/// </summary>
	public enum EnableCondition { DoNothing, EnableThenPlay, }

	/// <summary>
	/// The negative and positive values line up with the Direction values Reverse and Forward.
	/// </summary>
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }

	/// <summary>
	/// -1 plays backward, 1 forward, and 0 flips the current direction.
	/// </summary>
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}
