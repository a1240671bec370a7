using UnityEngine;

/// <summary>
/// Public entry points for haptics. Each one asks _HapticIsSupport first and only then calls a
/// native stub.
/// </summary>
public static class HapticFeedback
{
	private static void _HapticSelection()
	{
	}

	private static void _HapticImpact(int style)
	{
	}

	private static void _HapticNotification(int type)
	{
	}

	/// <summary>
	/// Always false here, so every public Play method returns without any feedback.
	/// </summary>
	private static bool _HapticIsSupport()
	{
		return false;
	}

	/// <param name="Success"> Play a notification feedback that a task has completed successfully. Success should be used to indicate that a task has been successful, such as depositing a check or unlocking a door. </param>
	/// <param name="Warning"> Play a notification feedback that a task has succeeded with some comments. Warning should be used to indicate that a task has partially succeeded or has produced results that may need attention. </param>
	/// <param name="Error"> Play a notification feedback that an error has occurred. Error should be used to indicate that a task has failed, such as an unsuccessful deposit due to insufficient funds. </param>
	public static void PlayNotification(NotificationFeedback notification)
	{
		if(_HapticIsSupport())
		{
			_HapticNotification((int)notification);
		}
	}

	/// <param name="Light"> A ImpactFeedback that the system plays when a UI element snaps to a position or toggles a switch. You can use this type of feedback to indicate minor state changes or to reinforce alignment when the user drags a UI element on screen. </param>
	/// <param name="Midium"> A ImpactFeedback that the system plays when a UI element collides or snaps into place. You can use this type of feedback to reflect physical impacts during drag and drop operations or to reinforce the placement of an item that has just adjusted into position. </param>
	/// <param name="Heavy"> A ImpactFeedback that the system plays when a significant change occurs, such as the completed movement of a UI element into view or a change in its visibility. You can use this type of feedback to reinforce the conclusion of a noticeable UI change. </param>
	public static void PlayHapticVibration(ImpactFeedback impact)
	{
		if(_HapticIsSupport())
		{
			_HapticImpact((int)impact);
		}
	}
	/// <summary> Play a selection changed feedback to reproduce the feel of transitioning from one option to the next. Selection feedback should be used to indicate a change in selection. The system reproduces the feedback only when transitioning from one state to another—not when repeatedly rolling over a single item. </summary>
	public static void PlaySelection()
	{
		if(_HapticIsSupport())
		{
			_HapticSelection();
		}
	}

	/// <summary>
	/// The int casts send these positions as codes: Light 0, Midium 1, Heavy 2, and likewise
	/// Success 0, Warning 1, Error 2 below. Reordering either enum changes what is sent.
	/// </summary>
	public enum ImpactFeedback : int
	{
		Light,
		Midium,
		Heavy
	}

	public enum NotificationFeedback : int
	{
		Success,
		Warning,
		Error
	}
}
