// Stand-in for Unity's UI and event types (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): widgets hold their state and fire their events; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_Calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray()) {
				call();
			}
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in m_Calls.ToArray()) {
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// In this stub PointerEventData has no fields, unlike Unity's, which carries the pointer's
	/// position, button and click count.
	/// </summary>
	public class PointerEventData
	{
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class InputField : Behaviour
	{
		public string text { get; set; } = string.Empty;
		public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
	}

	public class Dropdown : Behaviour
	{
		int m_Value;

		public List<OptionData> options { get; } = new List<OptionData>();
		public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

		// Kept within the options; a different value fires onValueChanged.
		public int value {
			get { return m_Value; }
			set {
				value = Mathf.Max(0, Mathf.Min(value, options.Count - 1));
				if (value != m_Value) {
					m_Value = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		public class OptionData
		{
			public string text;

			public OptionData(string text) { this.text = text; }
		}
	}
}
