/*
 * Floats a "+score" label up from a world point and fades it out over 1.5 s, recomputing the
 * screen position every frame so the label follows camera movement.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetScoreTextAnimation : MonoBehaviour
{
	private const float DURATION = 1.5f;
	private const float SPEED	 = 20;

	/// <summary>
	/// Starting at DURATION keeps Update idle until PlayAnimation resets it to 0.
	/// </summary>
	private float			m_ElapsedSec = DURATION;
	private Vector3			m_Position;
	private RectTransform	m_RectTransform;
	private Text			m_Text;

	void Start()
	{
		m_RectTransform = GetComponent<RectTransform>();
		m_Text = GetComponent<Text>();
		m_Text.text = string.Empty;
	}

	public void PlayAnimation(Vector3 pos, int score)
	{
		m_Position = pos;
		m_Position.y += 0.1f;

		m_Text.text = "+" + score;
		Vector3 p = RectTransformUtility.WorldToScreenPoint(Camera.main, m_Position);
		m_RectTransform.position = p;

		Color c = m_Text.color;
		c.a = 1;
		m_Text.color = c;

		m_ElapsedSec = 0;
	}

	void Update()
	{
		if(m_ElapsedSec >= DURATION)
		{
			return;
		}

		m_ElapsedSec += Time.deltaTime;

		// With a linear ease, t is elapsed/DURATION; at 0.75 s t is 0.5, so the label sits 10 px
		// up at half alpha.
		float t = DOVirtual.EasedValue(0, 1, m_ElapsedSec / DURATION, Ease.Linear);
		Vector3 p = RectTransformUtility.WorldToScreenPoint(Camera.main, m_Position);
		p.y += t * SPEED;
		m_RectTransform.position = p;

		Color c = m_Text.color;
		c.a = 1-t;
		m_Text.color = c;
	}
}
