using UnityEngine;

/// <summary>
/// Layout helpers for the tall notch phones, whose top and bottom insets push widgets inwards.
/// </summary>
public class ViewHelper
{
	public const float IPHONE_X_TOP_OFFSET_Y = -60f;    // top widgets move down
	public const float IPHONE_X_BOTTOM_OFFSET_Y = 60f;  // bottom widgets move up

	/// <summary>
	/// True for 1125x2436, 828x1792 and 1242x2688, either way round.
	/// </summary>
	public static bool IsMatchedIPhoneXScreenSize()
	{
		int w = Mathf.Min(Screen.width, Screen.height);
		int h = Mathf.Max(Screen.width, Screen.height);
		return (w == 1125 && h == 2436) || (w == 828 && h == 1792) || (w == 1242 && h == 2688);
	}

	public static void MoveRectTransform(GameObject obj, float x, float y)
	{
		RectTransform rectTransform = obj.GetComponent<RectTransform>();
		rectTransform.anchoredPosition += new Vector2(x, y);
	}
}
