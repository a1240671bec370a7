// Stand-in for the Unity editor's assets: the GameMain and PlayerScreenshot scenes, the Resources
// prefabs and the art. Everything is a blank placeholder holding just the children, components,
// names, tags and serialized fields that the scripts look up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

internal static class Scenes
{
	// The platform prefabs that the level files name.
	static readonly string[] SHAPES = { "Square", "Bridge", "Zigzag", "Spiral", "Cross", "Maze" };

	static readonly Dictionary<string, Func<string, UnityEngine.Object>> s_Assets = new Dictionary<string, Func<string, UnityEngine.Object>>();

	static Scenes()
	{
		for (int i = 1; i <= 11; i++) {
			foreach (string m in new[] { "Skybox", "Flat", "FlatNoShadow", "Gradient", "GradientNoShadow" }) {
				s_Assets["Material/Pattern" + i + "/" + m] = Blank;
			}
		}
		foreach (string m in new[] { "BaseMover", "BaseMoverNoShadow", "SkyboxNormal", "SkyboxHard", "SkyboxExpert" }) {
			s_Assets["Material/" + m] = Blank;
		}
		foreach (string d in new[] { "Normal", "Hard", "Expert" }) {
			foreach (string k in new[] { "", "Simple", "Object", "Flat" }) {
				s_Assets["Material/" + d + k] = Blank;
			}
		}
		foreach (Constant.AchievementData data in Constant.ACHIEVEMENT_DATA_LIST) {
			if (data.playerId < 300) {
				s_Assets["Player/Player" + data.playerId] = Blank;
			}
		}
		for (int i = 1; i <= 4; i++) {
			s_Assets["Player/PlayerPrefs" + i] = Ball;
		}
		foreach (string shape in SHAPES) {
			s_Assets["Shape/" + shape] = Shape;
		}
		for (int i = 1; i <= 30; i++) {
			s_Assets[string.Format("Stage/Level{0:D2}", i)] = Stage;
		}
		s_Assets["Crystal/Crystal_diamond"] = Crystal;
		s_Assets["FX/GoalParticle"] = s_Assets["FX/CrystalParticle"] = name => Add<ParticleSystem>(Node(name, null)).gameObject;
		s_Assets["UI/AchievementCell"] = Cell;
	}

	// A placeholder asset, or null when the path names none.
	internal static UnityEngine.Object Asset(string path)
	{
		// Each call builds a new object named after the path's last part. Unity's Resources.Load
		// instead returns the same loaded asset on repeated calls for one path.
		return s_Assets.TryGetValue(path, out Func<string, UnityEngine.Object> make) ? make(path.Substring(path.LastIndexOf('/') + 1)) : null;
	}

	// The scene's root objects, still out of the scene: the engine places and wakes them.
	internal static GameObject[] Build(string scene)
	{
		switch (scene) {
		case "GameMain":
			return GameMain();
		case "PlayerScreenshot":
			return PlayerScreenshot();
		}
		throw new ArgumentException("no scene named " + scene);
	}

	static GameObject[] GameMain()
	{
		GameObject camera = Node("Main Camera", null);
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		Add<CameraControl>(camera);

		GameObject game = Node("Game", null);
		GameObject manager = Node("GameManager", game.transform);
		GameManager gm = Add<GameManager>(manager);
		Add<InputManager>(manager);
		Add<StageBuilder>(manager);
		Add<VoodooPurchaseDelegate>(manager);
		Add<HapticManager>(manager);
		Transform huds = Node("Huds", game.transform, true).transform;

		GameObject idle = Node("IdleUI", huds, true);
		Transform main = Node("MainPanel", idle.transform, true).transform;
		Transform setting = Node("SettingPanel", idle.transform, true).transform;
		Set(Add<IdleUI>(idle), ("m_MainPanel", main), ("m_SettingPanel", setting),
			("m_NoAdsButton", Press("NoAds", main)), ("m_RestorePurchaseButton", Press("RestorePurchase", main)),
			("m_ShopButton", Press("Shop", main)), ("m_NotificationIcon", Picture("Notification", main)),
			// Beside the panels, so that it can toggle back.
			("m_SettingButton", Press("Setting", idle.transform)), ("m_PlivacyPolicyButton", Press("PrivacyPolicy", setting)));

		GameObject shopObject = Node("Shop", huds, true);
		Shop shop = Add<Shop>(shopObject);
		Transform detail = Node("Detail", shopObject.transform, true).transform;
		Set(shop, ("m_Wrap", Node("Wrap", shopObject.transform, true).transform), ("m_Content", Node("Content", shopObject.transform, true).transform),
			("m_Progress", Label("Progress", shopObject.transform)), ("m_Detail", detail), ("m_DetailImage", Picture("Image", detail)),
			("m_DetailDescription", Label("Description", detail)), ("m_DetailProgress", Label("Progress", detail)));
		Press("OK", detail, shop.OnDetailOkClick);
		Press("Back", shopObject.transform, shop.OnBack);

		GameObject popup = Node("UnlockPopup", Node("Overlay", huds, true).transform, true);
		((RectTransform)popup.transform).anchoredPosition = new Vector2(0, 110);
		Set(Add<UnlockPopup>(popup), ("m_Skin", Picture("Skin", popup.transform)));

		GameObject hud = Node("Hud", huds, true);
		hud.tag = "Hud";
		Label("Score", hud.transform);
		Label("Text", Node("Crystal", hud.transform, true).transform);
		GameObject gauge = Node("ProgressGauge", hud.transform, true);
		foreach (string part in new[] { "LeftOctagon", "RightOctagon", "FrontBar", "BackBar" }) {
			Picture(part, gauge.transform);
		}
		Label("Level", gauge.transform);
		Label("NextLevel", gauge.transform);
		Add<ProgressGauge>(gauge);
		Label("txtNotification", hud.transform);
		Add<GetScoreTextAnimation>(Label("GetScoreText", hud.transform).gameObject);
		Add<Hud>(hud);

		Press("TapToStart", huds, gm.OnStartClick).gameObject.tag = "TapToStart";

		GameObject result = Node("Result", huds, true);
		result.tag = "Result";
		Transform ui = Node("ui", result.transform, true).transform;
		Press("Next", ui, gm.OnStartClick);
		GameObject continueObject = Node("ContinuePanel", ui, true);
		ContinuePanel continuePanel = Add<ContinuePanel>(continueObject);
		Set(continuePanel, ("m_Progress", Picture("Progress", continueObject.transform)));
		Transform header = Node("header", result.transform, true).transform;
		Text success = Label("txtSuccess", header), failure = Label("txtFailure", header);
		success.text = "Success";
		failure.text = "Failure";
		Add<Animator>(result).m_Clips = new Dictionary<string, GameObject> { { "success", success.gameObject }, { "fail", failure.gameObject } };
		Set(Add<ResultControl>(result), ("m_ContinuePanel", continuePanel));

		GameObject debug = Node("DebugUI", huds, true);
		DebugUI debugUI = Add<DebugUI>(debug);
		Press("DebugButton", huds, debugUI.Show);
		Set(debugUI, ("m_UpBgColorInputField", Add<InputField>(Node("UpColor", debug.transform, true))),
			("m_DownBgColorInputField", Add<InputField>(Node("DownColor", debug.transform, true))),
			("m_BgPatternList", Patterns("BgPattern", debug.transform)), ("m_StagePatternList", Patterns("StagePattern", debug.transform)),
			("m_LevelList", Add<Dropdown>(Node("Level", debug.transform, true))));
		foreach (MethodInfo m in typeof(DebugUI).GetMethods()) {
			if (m.Name.StartsWith("On") && m.GetParameters().Length == 0) {
				Press(m.Name, debug.transform, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), debugUI, m));
			}
		}

		GameObject dialog = Node("MessageDialog", huds, true);
		Transform window = Node("Window", dialog.transform, true).transform;
		Label("Text", window);
		Press("Close", window, Add<MessageDialog>(dialog).OnClose);

		GameObject trail = Node("PlayerTrail", null);
		Add<TrailRenderer>(trail);
		Add<PlayerTrail>(trail);

		GameObject singleton = Node("SingletonManager", null);
		Add<SingletonManager>(singleton);
		return new[] { camera, game, trail, singleton };
	}

	// Makes the folder that the skin pictures are written to.
	static GameObject[] PlayerScreenshot()
	{
		Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", "UI", "Ball"));
		GameObject camera = Node("Main Camera", null);
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		DebugPlayerScreenshot screenshot = Add<DebugPlayerScreenshot>(camera);
		var roots = new List<GameObject> { camera };
		for (int i = 1; i <= 4; i++) {
			GameObject model = Node("Player" + i, null);
			Renderer(model, "Ball");
			Set(screenshot, ("player" + i, model));
			roots.Add(model);
		}
		return roots.ToArray();
	}

	//
	// Prefabs and art
	//
	static UnityEngine.Object Blank(string name)
	{
		return new Material(name);
	}

	static UnityEngine.Object Ball(string name)
	{
		GameObject ball = Node(name, null);
		ball.tag = "Player";
		ball.transform.position = Constant.INIT_PLAYER_POS;
		Add<Rigidbody>(ball);
		Add<Collider>(ball);
		Renderer(ball, "Ball");
		PlayerControl control = Add<PlayerControl>(ball);
		control.rollingClip = new AudioClip();
		control.hitClip = new AudioClip();
		return ball;
	}

	static UnityEngine.Object Shape(string name)
	{
		GameObject shape = Node(name, null);
		Transform container = Node("container", shape.transform).transform;
		GameObject goal = Node("Goal", container);
		goal.transform.position = new Vector3(0, 0, 4);
		Add<Goal>(goal);
		Add<Collider>(goal);
		Node("GoalBottom", container);
		Node("GoalFlag", container);
		for (int i = 0; i < 3; i++) {
			Add<CrystalPosition>(Node("CrystalPosition", container)).transform.position = new Vector3(2 * i - 2, 0.5f, 1);
		}
		Renderer(Node("Floor", container), "BaseGradientLow", "BaseFlat");
		Add<StageShape>(shape);
		return shape;
	}

	static UnityEngine.Object Crystal(string name)
	{
		GameObject crystal = Node(name, null);
		Add<Crystal>(crystal);
		Add<Collider>(crystal);
		Renderer(Node("Body", crystal.transform), "Crystal");
		return crystal;
	}

	static UnityEngine.Object Cell(string name)
	{
		GameObject cell = Node(name, null, true);
		Set(Add<AchievementCell>(cell), ("m_Cover", Picture("Cover", cell.transform)), ("m_Check", Picture("Check", cell.transform)), ("m_Skin", Picture("Skin", cell.transform)));
		return cell;
	}

	static UnityEngine.Object Stage(string name)
	{
		GameObject stage = Node(name, null);
		Transform container = Node("container", stage.transform).transform;
		foreach (string material in new[] { "NormalSimple", "NormalObject", "NormalFlat", "Other" }) {
			Renderer(Node(material, container), material);
		}
		return stage;
	}

	//
	// Building blocks
	//

	// A root is kept out of the scene until the engine places it.
	static GameObject Node(string name, Transform parent, bool ui = false)
	{
		var go = new GameObject(name, ui) { m_Asset = parent == null };
		go.transform.Attach(parent);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new()
	{
		return go.AddComponent<T>();
	}

	// Serialized fields, private ones too.
	static void Set(object target, params (string, object)[] fields)
	{
		foreach ((string name, object value) in fields) {
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}
	}

	static void Renderer(GameObject go, params string[] materials)
	{
		Add<MeshRenderer>(go).materials = Array.ConvertAll(materials, m => new Material(m));
	}

	static Text Label(string name, Transform parent)
	{
		return Add<Text>(Node(name, parent, true));
	}

	static Image Picture(string name, Transform parent)
	{
		return Add<Image>(Node(name, parent, true));
	}

	static Button Press(string name, Transform parent, UnityAction onClick = null)
	{
		Button button = Add<Button>(Node(name, parent, true));
		if (onClick != null) {
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	static Dropdown Patterns(string name, Transform parent)
	{
		Dropdown list = Add<Dropdown>(Node(name, parent, true));
		for (int i = 1; i <= 11; i++) {
			list.options.Add(new Dropdown.OptionData("Pattern" + i));
		}
		return list;
	}
}
