// Stand-in for the Unity player on a phone: the start. It loads a scene on a screen of the phone's
// size, runs frames of 1/60 s and turns typed commands into the touches, keys, triggers and Android
// messages that a phone would deliver, then prints the screen as text. The tests call the same
// actions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
	const string COMMANDS = "commands: wait S | click PATH | type PATH TEXT | pick PATH N | swipe DX DY | goal | crystal | drop H | key escape | android METHOD ARG | screen | look PATH";
	const int SWIPE_FRAMES = 20;

	// dotnet run [-- SCENE [WxH]]
	public static void Main(string[] args)
	{
		string[] size = (args.Length > 1 ? args[1] : "640x1136").Split('x');
		Load(args.Length > 0 ? args[0] : "GameMain", int.Parse(size[0]), int.Parse(size[1]));
		Console.WriteLine(ScreenText());
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0) {
				continue;
			}
			try {
				Console.WriteLine(Run(line.Trim()));
			} catch (Exception e) {
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	// One typed command; returns what it prints.
	public static string Run(string line)
	{
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? string.Empty : line.Substring(space + 1);
		string[] words = rest.Split(' ');
		switch (command) {
		case "wait": Wait(Number(words[0])); break;
		case "click": Click(rest); break;
		case "type": Type(words[0], rest.Substring(words[0].Length).Trim()); break;
		case "pick": Pick(rest.Substring(0, rest.LastIndexOf(' ')), int.Parse(words[words.Length - 1])); break;
		case "swipe": Swipe(Number(words[0]), Number(words[1])); break;
		case "goal": EnterGoal(); break;
		case "crystal": EnterCrystal(); break;
		case "drop": Drop(Number(words[0])); break;
		case "key": Key(rest); break;
		case "android": Android(words[0], words.Length > 1 ? words[1] : string.Empty); break;
		case "screen": break;
		case "look": return Look(rest);
		default: return COMMANDS;
		}
		return ScreenText();
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	//
	// Actions
	//
	public static void Load(string scene, int width = 640, int height = 1136)
	{
		Screen.SetResolution(width, height, true);
		SceneManager.LoadScene(scene);
		Engine.EndOfFrame();
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60); i++) {
			Engine.Frame();
		}
	}

	// Presses the Button at PATH, or sends a click to its click handlers.
	public static void Click(string path)
	{
		GameObject go = Active(path);
		Button button = go.GetComponent<Button>();
		if (button != null) {
			button.onClick.Invoke();
		} else {
			foreach (Component c in go.m_Components.ToArray()) {
				(c as IPointerClickHandler)?.OnPointerClick(new PointerEventData());
			}
		}
		Engine.Frame();
	}

	public static void Type(string path, string text)
	{
		InputField field = Active(path).GetComponent<InputField>();
		field.text = text;
		field.onEndEdit.Invoke(text);
		Engine.Frame();
	}

	public static void Pick(string path, int option)
	{
		Active(path).GetComponent<Dropdown>().value = option;
		Engine.Frame();
	}

	// One finger from the middle of the screen: down, then moved by (dx, dy) over SWIPE_FRAMES frames.
	public static void Swipe(float dx, float dy)
	{
		var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
		for (int i = -1; i <= SWIPE_FRAMES + 1; i++) {
			float part = Math.Min(Math.Max(i, 0), SWIPE_FRAMES) / (float)SWIPE_FRAMES;
			Input.s_Touches.Add(new Touch { phase = i <= 0 ? TouchPhase.Began : TouchPhase.Moved, position = start + new Vector2(dx * part, dy * part) });
			Engine.Frame();
			Input.s_Touches.Clear();
		}
	}

	// The ball enters the goal trigger of the current platform, the only one shown.
	public static void EnterGoal()
	{
		Trigger(Active("stage").transform.GetComponentInChildren<Goal>());
	}

	public static void EnterCrystal()
	{
		Trigger(Active("stage").transform.GetComponentInChildren<Crystal>());
	}

	static void Trigger(Component trigger)
	{
		if (trigger == null) {
			throw new InvalidOperationException("nothing to enter on this platform");
		}
		trigger.gameObject.SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
		Engine.Frame();
	}

	// The ball falls, one unit a frame.
	public static void Drop(float height)
	{
		for (float left = height; left > 0; left -= 1) {
			Transform ball = Ball().transform;
			ball.position = ball.position - new Vector3(0, Math.Min(left, 1), 0);
			Engine.Frame();
		}
	}

	public static void Key(string key)
	{
		if (key != "escape") {
			throw new ArgumentException("no key " + key);
		}
		Input.s_KeysDown.Add(KeyCode.Escape);
		Engine.Frame();
	}

	// UnitySendMessage from the Android side.
	public static void Android(string method, string arg)
	{
		Active("AndroidCustomAPI").SendMessage(method, arg);
		Engine.Frame();
	}

	public static GameObject Ball()
	{
		return GameObject.FindWithTag("Player");
	}

	//
	// The screen
	//

	// A path of names from a scene root; "Name#N" is the Nth of the children so named.
	public static GameObject Find(string path)
	{
		List<Transform> level = Engine.s_Objects.FindAll(o => o.transform.parent == null && !o.m_Asset).ConvertAll(o => o.transform);
		Transform found = null;
		foreach (string part in path.Split('/')) {
			int hash = part.LastIndexOf('#');
			string name = hash < 0 ? part : part.Substring(0, hash);
			List<Transform> named = level.FindAll(t => t.gameObject.name == name);
			int n = hash < 0 ? 1 : int.Parse(part.Substring(hash + 1));
			if (named.Count < n) {
				return null;
			}
			found = named[n - 1];
			level = found.m_Children;
		}
		return found?.gameObject;
	}

	static GameObject Active(string path)
	{
		GameObject go = Find(path);
		if (go == null || !go.activeInHierarchy) {
			throw new InvalidOperationException("no active object at " + path);
		}
		return go;
	}

	// Each active Text, Button and click handler, each Image not wholly filled, and the ball.
	public static string ScreenText()
	{
		var s = new StringBuilder();
		foreach (GameObject root in Engine.s_Objects.ToArray()) {
			if (root.transform.parent == null && root.activeInHierarchy) {
				Describe(root, root.name, s);
			}
		}
		if (Ball() != null) {
			s.AppendLine("ball " + Ball().transform.position);
		}
		return s.ToString();
	}

	static void Describe(GameObject go, string path, StringBuilder s)
	{
		foreach (Component c in go.m_Components) {
			if (c is Text text) {
				s.AppendLine(path + ": \"" + text.text + "\"" + (text.color.a < 1 ? " alpha " + text.color.a.ToString("F2", CultureInfo.InvariantCulture) : string.Empty));
			} else if (c is Button || c is IPointerClickHandler) {
				s.AppendLine("[" + path + "]");
			} else if (c is Image image && image.fillAmount < 1) {
				s.AppendLine(path + " fill " + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
			}
		}
		var seen = new Dictionary<string, int>();
		foreach (Transform child in go.transform.m_Children.ToArray()) {
			string name = child.gameObject.name;
			seen[name] = seen.TryGetValue(name, out int n) ? n + 1 : 1;
			if (child.gameObject.activeSelf) {
				bool twin = go.transform.m_Children.FindAll(t => t.gameObject.name == name).Count > 1;
				Describe(child.gameObject, path + "/" + name + (twin ? "#" + seen[name] : string.Empty), s);
			}
		}
	}

	// One object: active or not, its position, and what its Image or Text shows.
	public static string Look(string path)
	{
		GameObject go = Find(path);
		if (go == null) {
			return "nothing at " + path;
		}
		var s = new StringBuilder(path + (go.activeInHierarchy ? " active" : " inactive"));
		s.Append(go.transform is RectTransform rect ? " anchored " + rect.anchoredPosition : " at " + go.transform.position + " rotation " + go.transform.rotation.eulerAngles);
		Image image = go.GetComponent<Image>();
		if (image != null) {
			s.AppendFormat(CultureInfo.InvariantCulture, " image {0} sprite {1} colour {2} fill {3:F2}", image.enabled ? "enabled" : "disabled", image.sprite != null ? image.sprite.name : "none", image.color, image.fillAmount);
		}
		Text text = go.GetComponent<Text>();
		if (text != null) {
			s.AppendFormat(CultureInfo.InvariantCulture, " text \"{0}\" alpha {1:F2}", text.text, text.color.a);
		}
		return s.ToString();
	}
}
