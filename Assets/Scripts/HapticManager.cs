/*
 * Turns HapticManager.Type into HapticFeedback calls through a static Play that uses the instance
 * set in Awake. Each HapticFeedback call plays only when its support check returns true.
 */
using System;
using UnityEngine;

public class HapticManager : MonoBehaviour
{
	private static HapticManager _instance = null;

	public enum Type
	{
		Select,
		Light,
		Midium,
		Heavy,
		Success,
		Warning,
		Error
	}

	void Awake()
	{
		_instance = this;
	}

	public static void Play(Type type)
	{
		// Play before any HapticManager has woken reaches a null _instance and throws.
		_instance.PlayImmediately(type);
	}

	void PlayImmediately(Type type)
	{
		switch(type)
		{
		case Type.Select:
			HapticFeedback.PlaySelection();
			break;
		case Type.Light:
			HapticFeedback.PlayHapticVibration(HapticFeedback.ImpactFeedback.Light);
			break;
		case Type.Midium:
			HapticFeedback.PlayHapticVibration(HapticFeedback.ImpactFeedback.Midium);
			break;
		case Type.Heavy:
			HapticFeedback.PlayHapticVibration(HapticFeedback.ImpactFeedback.Heavy);
			break;
		case Type.Success:
			HapticFeedback.PlayNotification(HapticFeedback.NotificationFeedback.Success);
			break;
		case Type.Error:
			HapticFeedback.PlayNotification(HapticFeedback.NotificationFeedback.Error);
			break;
		case Type.Warning:
			HapticFeedback.PlayNotification(HapticFeedback.NotificationFeedback.Warning);
			break;
		}
	}
}
