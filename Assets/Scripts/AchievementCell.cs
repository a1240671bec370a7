/*
 * Shows one achievement as a tappable cell. Setup fills the images and stores the id and callback,
 * and a pointer click reports that id back through the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AchievementCell : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Image m_Cover = default;

    [SerializeField]
    private Image m_Check = default;

    [SerializeField]
    private Image m_Skin = default;

    private System.Action<int> m_OnClick;

    private int m_AchievementId;

    /// <summary>
    /// The cover shows when bDisabled is true. The skin sprite is loaded by path, so playerId 213
    /// loads UI/Ball/213.
    /// </summary>
    public void Setup(int achieveId, int playerId, bool bDisabled, bool bSelected, System.Action<int> onClick)
    {
        m_AchievementId = achieveId;
        m_OnClick = onClick;
        m_Cover.enabled = bDisabled;
        SetSelected(bSelected);
        m_Skin.sprite = Resources.Load<Sprite>("UI/Ball/" + playerId);
    }

    public void SetSelected(bool flg)
    {
        m_Check.enabled = flg;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_OnClick != null)
        {
            m_OnClick(m_AchievementId);
        }
    }
}
