/*
 * Draws a level progress bar between two level labels. Setup sets the labels and the material
 * color, and Progress fills the front bar and colors the right octagon once the bar is complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressGauge : MonoBehaviour {

	private Image m_LeftOctagon;
	private Image m_RightOctagon;
	private Image m_FrontBar;
	private Image m_BackBar;
	private Text m_Level;
	private Text m_NextLevel;

	void Awake() {
        m_LeftOctagon = transform.Find("LeftOctagon").GetComponent<Image>();
        m_RightOctagon = transform.Find("RightOctagon").GetComponent<Image>();
        m_FrontBar = transform.Find("FrontBar").GetComponent<Image>();
        m_BackBar = transform.Find("BackBar").GetComponent<Image>();
        m_Level = transform.Find("Level").GetComponent<Text>();
        m_NextLevel = transform.Find("NextLevel").GetComponent<Text>();
		m_Level.text = m_NextLevel.text = string.Empty;

        Progress(0,1);
    }

	public void Setup(int level, string materialType) {
        m_Level.text = string.Empty + level;
        // At the maximum level the next-level label is left blank.
        m_NextLevel.text = level < Constant.MAX_LEVEL ? string.Empty + (level+1) : string.Empty;
        Color color = Constant.GetColor(materialType);
        m_FrontBar.color = m_LeftOctagon.color = color;

        Progress(0,1);
    }

	private int m_Value, m_Max;
    public void Progress(int val, int max) {
        // A repeated call with the same value and max returns at once without touching the bar or
        // the octagon.
        if ((val == m_Value) && (max == m_Max)) { return; }

        if (val >= max) {
            m_RightOctagon.color = m_FrontBar.color;
        } else {
            m_RightOctagon.color = m_BackBar.color;
        }

		// For example, 3 of 4 fills 0.75 and keeps the right octagon in the back bar color, while
		// 4 of 4 fills completely and takes the front bar color.
		m_FrontBar.fillAmount = val/(float)max;

        m_Value = val;
        m_Max = max;
	}

	public void SetColor(string materialType) {
		Color color = Constant.GetColor(materialType);
        m_FrontBar.color = m_LeftOctagon.color = color;
	}
}
