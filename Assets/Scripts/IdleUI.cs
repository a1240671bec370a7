/*
 * Runs the idle menu. Start wires each serialized button: the no-ads, restore, privacy and shop
 * buttons forward to Action properties that the owner assigns, and the setting button swaps the
 * main and settings panels in place. The privacy button starts hidden and appears only if the GDPR
 * applicability callback reports true. Show resets the menu to its main panel and refreshes which
 * buttons are visible from purchase and achievement state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IdleUI : MonoBehaviour
{
	[SerializeField]
	private Button m_NoAdsButton;
	[SerializeField]
	private Button m_RestorePurchaseButton;
	[SerializeField]
	private Button m_SettingButton;
	[SerializeField]
	private Button m_PlivacyPolicyButton;
	[SerializeField]
	private Button m_ShopButton;
	[SerializeField]
	private RectTransform m_MainPanel;
	[SerializeField]
	private RectTransform m_SettingPanel;
	[SerializeField]
	private Image m_NotificationIcon;

    public Action onClickNoAds { get; set; }
	public Action onClickRestorePurchase { get; set; }
    public Action onClickPrivacyPolicy { get; set; }
    public Action onClickShop { get; set; }

	void Start()
	{
		// The Action properties are invoked without a null check, so the owner has to assign them
		// before these buttons can be clicked.
		this.m_NoAdsButton.onClick.AddListener(() =>
		{
			this.onClickNoAds.Invoke();
		});

		this.m_RestorePurchaseButton.onClick.AddListener(() =>
		{
            this.onClickRestorePurchase.Invoke();
		});

		this.m_SettingButton.onClick.AddListener(() =>
		{
			// Both panels flip on each click, and since Show leaves main on and settings off, they
			// stay opposite. For example, main on with settings off becomes main off with settings
			// on.
			m_MainPanel.gameObject.SetActive (!m_MainPanel.gameObject.activeSelf);
			m_SettingPanel.gameObject.SetActive (!m_SettingPanel.gameObject.activeSelf);
		});

        this.m_PlivacyPolicyButton.onClick.AddListener(()=>
            {
                this.onClickPrivacyPolicy();
            });

        this.m_ShopButton.onClick.AddListener(() =>
            {
                this.onClickShop();
            });

		this.m_PlivacyPolicyButton.gameObject.SetActive(false);

        // The button's visibility follows the callback's answer whenever it arrives, and the
        // button stays hidden until then.
        VoodooSauce.RequestGdprApplicability((bool applicable) =>
            {
                this.m_PlivacyPolicyButton.gameObject.SetActive(applicable);
            });

        if(ViewHelper.IsMatchedIPhoneXScreenSize())
        {
            ViewHelper.MoveRectTransform(this.m_NoAdsButton.gameObject, 0.0f, ViewHelper.IPHONE_X_BOTTOM_OFFSET_Y);
            ViewHelper.MoveRectTransform(this.m_RestorePurchaseButton.gameObject, 0.0f, ViewHelper.IPHONE_X_BOTTOM_OFFSET_Y);
            ViewHelper.MoveRectTransform(this.m_SettingButton.gameObject, 0.0f, ViewHelper.IPHONE_X_BOTTOM_OFFSET_Y);
            ViewHelper.MoveRectTransform(this.m_PlivacyPolicyButton.gameObject, 0.0f, ViewHelper.IPHONE_X_BOTTOM_OFFSET_Y);
            ViewHelper.MoveRectTransform(this.m_ShopButton.gameObject, 0.0f, ViewHelper.IPHONE_X_BOTTOM_OFFSET_Y);
            ViewHelper.MoveRectTransform(this.m_NotificationIcon.gameObject, 0.0f, ViewHelper.IPHONE_X_BOTTOM_OFFSET_Y);
        }
	}

    public void Show()
    {
        // 広告削除ボタンは購入していなかったら表示
        this.m_NoAdsButton.gameObject.SetActive(!VoodooSauce.IsPremium());
        this.m_SettingButton.gameObject.SetActive(true);
        this.m_NotificationIcon.gameObject.SetActive(AchievementUtil.HasNew());

		// The restore button is hidden on every Show, whatever state it was left in.
		this.m_RestorePurchaseButton.gameObject.SetActive(false);
        this.m_MainPanel.gameObject.SetActive(true);
		this.m_SettingPanel.gameObject.SetActive (false);
		gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

	public void HideNotification()
	{
		this.m_NotificationIcon.gameObject.SetActive(false);
	}
}
