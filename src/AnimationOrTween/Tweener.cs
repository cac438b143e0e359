using System;
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Members take implicit values from 0 in order. Add new triggers at the end so stored values
	/// keep their meaning.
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
		OnSelectFalse
	}
	
	/// <summary>
	/// Values are -1, 0 and 1. DisableCondition uses the same numbers, so a cast pairs Reverse with
	/// DisableAfterReverse and Forward with DisableAfterForward.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}

    /// <summary>
    /// The numbers match Direction on purpose (see above). Changing one without the other breaks
    /// that pairing.
    /// </summary>
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }
	
    /// <summary>
    /// Action to take when enabling an object after its tween has been disabled.
    /// </summary>
	
    public enum EnableCondition
    {
        /// <summary>
        /// DoNothing is 0, so the default leaves a disabled tween alone.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
}
