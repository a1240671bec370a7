/*
 * Slides in an unlock banner showing the achievement's ball sprite. It snaps to y 110, tweens to y
 * 0 (or to the iPhone X top offset) over 0.5 s, holds for 2 s, then returns to 110 over 0.5 s, 3 s
 * in all. Unknown ids do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnlockPopup : MonoBehaviour {
	const float OFFSET_Y = 110;

	[SerializeField]
	Image m_Skin;

	RectTransform m_RectTransform;

	//
	// Public
	//
	public void Play(int achievementId) {
		Constant.AchievementData? data = Constant.GetAchievementData(achievementId);
		if (!data.HasValue) {
			return;
		}
		m_Skin.sprite = Resources.Load<Sprite>("UI/Ball/" + data.Value.playerId);
		Vector2 pos = m_RectTransform.anchoredPosition;
		pos.y = OFFSET_Y;
		m_RectTransform.anchoredPosition = pos;
		float offset = 0;
		if (ViewHelper.IsMatchedIPhoneXScreenSize()) {
			offset = ViewHelper.IPHONE_X_TOP_OFFSET_Y;
		}
		// 表示
		Sequence sequence = DOTween.Sequence();
		sequence.Append(m_RectTransform.DOAnchorPosY(offset, 0.5f, false));
		sequence.AppendInterval(2.0f);
		sequence.Append(m_RectTransform.DOAnchorPosY(OFFSET_Y, 0.5f, false));
	}

	//
	// Private
	//
    void Awake() {
        m_RectTransform = GetComponent<RectTransform>();
    }
}
