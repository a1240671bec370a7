/*
 * Drives the in-game heads-up display. Awake looks up the score text, crystal counter, progress
 * gauge, score-popup animation and notification text by child path, and the later calls only write
 * to those cached references, so Awake must have run first. Setup and Progress push score and
 * level progress and hand gauge work to ProgressGauge, while the notification methods tween the
 * text's alpha with DOTween.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Hud : MonoBehaviour
{
    private ViewInfo viewInfo;

    private struct ViewInfo
    {
        public GameObject Time;
        public Text notificationText;
    }

    private const float NOTIFICATION_FADE_DURATION = 0.5f;
	private ProgressGauge m_ProgressGauge;
	private Text m_Score;
	private Text m_CrystalText;
	private RectTransform m_Crystal;
	private GetScoreTextAnimation m_GetScoreAnimation;

    public void Setup(int level, string material, int crystalNum, int score)
    {
        m_Score.text = string.Empty + score;
        m_ProgressGauge.Setup(level, material);
        SetCrystalNum(crystalNum);
	}

	void Awake () {
		m_Score = transform.Find ("Score").GetComponent<Text> ();
		m_Crystal = transform.Find ("Crystal").GetComponent<RectTransform> ();
		m_CrystalText = transform.Find ("Crystal/Text").GetComponent<Text>();
		m_ProgressGauge = transform.Find ("ProgressGauge").GetComponent<ProgressGauge>();
		m_GetScoreAnimation = transform.GetComponentInChildren<GetScoreTextAnimation> ();

		// Cleared so that no notification shows until PlayFadeinNotificationMessage supplies one.
		this.viewInfo.notificationText = transform.Find("txtNotification").GetComponent<Text>();
		this.viewInfo.notificationText.text = string.Empty;

        // On screens that match the iPhone X size, the gauge, crystal and score are shifted
        // vertically by the shared top offset.
        if(ViewHelper.IsMatchedIPhoneXScreenSize())
        {
            ViewHelper.MoveRectTransform(this.m_ProgressGauge.gameObject, 0.0f, ViewHelper.IPHONE_X_TOP_OFFSET_Y);
            ViewHelper.MoveRectTransform(this.m_Crystal.gameObject, 0.0f, ViewHelper.IPHONE_X_TOP_OFFSET_Y);
            ViewHelper.MoveRectTransform(this.m_Score.gameObject, 0.0f, ViewHelper.IPHONE_X_TOP_OFFSET_Y);
        }
	}

    void Update ()
    {
    }

    public void Progress(int score, int val, int max)
    {
        m_Score.text = string.Empty + score;
        m_ProgressGauge.Progress(val, max);
    }

    public void SetCrystalNum(int num)
    {
        m_CrystalText.text = string.Empty + num;
    }

    public void PlayFadeinNotificationMessage(string message)
    {
		this.viewInfo.notificationText.text = message;

		// Alpha is forced to zero before the tween, so each message fades in from fully
		// transparent even if an earlier one is still visible.
		var color = this.viewInfo.notificationText.color;
		color.a = 0.0f;
		this.viewInfo.notificationText.color = color;
		this.viewInfo.notificationText.DOFade(1.0f, NOTIFICATION_FADE_DURATION);
    }

    public void PlayFadeoutNotificationMessage()
	{
		// Fades from the text's current alpha down to zero over the same half-second duration.
		this.viewInfo.notificationText.DOFade(0.0f, NOTIFICATION_FADE_DURATION);
    }

	public void PlayGetScoreTextAnimation(Vector3 pos, int score)
	{
		m_GetScoreAnimation.PlayAnimation (pos, score);
	}

	/// <summary>
	/// Deactivates each element separately rather than the HUD object itself, and leaves the score
	/// popup animation as it is.
	/// </summary>
	public void Hide()
	{
		m_ProgressGauge.gameObject.SetActive (false);
		m_Crystal.gameObject.SetActive (false);
		m_CrystalText.gameObject.SetActive (false);
		m_Score.gameObject.SetActive (false);
		viewInfo.notificationText.gameObject.SetActive (false);
	}

	public void SetProgressColor(string materialType)
	{
		m_ProgressGauge.SetColor (materialType);
	}
}
