/*
 * Shows a panel whose fill bar drains over DURATION seconds and hides the panel when it runs out;
 * Instance points at whichever panel ran Start last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinuePanel : MonoBehaviour
{
    [SerializeField]
    private Image m_Progress = default;

    const float DURATION = 5.0f;

    float m_Elapsed = 0;

    bool m_bShow;

    public System.Action onClickContinue { get; set; }

    public static ContinuePanel Instance = null;

    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// Starts the countdown from full.
    /// </summary>
    public void Show()
    {
        m_Elapsed = 0;
        m_bShow = true;
        m_Progress.fillAmount = 1.0f;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        m_bShow = false;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_bShow == false)
        {
            return;
        }

        m_Elapsed += Time.deltaTime;

        // The fill falls linearly from 1 to 0, so after 2 s of 5 it is 0.6.
        m_Progress.fillAmount = Mathf.Clamp01(1.0f - (m_Elapsed / DURATION));
        
        if (m_Elapsed >= DURATION)
        {
            // Expire.
            Hide();
        }
    }
}
