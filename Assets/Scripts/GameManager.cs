/*
 * Singleton game controller that drives one run as a state machine: Awake publishes the instance
 * and loads user data, and Start collects scene and component references, wires UI and purchase
 * callbacks, then requests the Reset state. Update runs the handler for the current state, and
 * handlers move on through ChangeState. The flags waitTime and m_bStartClicked carry timing and
 * input between frames and states. Reset rebuilds the stage and player from the saved level, and
 * the stage's onLand callback feeds scoring and HUD progress back through OnLand.
 */
using System;
using System.Threading;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoBehaviour
{
	public enum GameState
	{
		None,
		WaitingToStart,                // 開始待ち
		Playing,             	       // プレイ中
        Clear,                         // ゴール到達
		Dead,                          // 死亡
        Result,                        // リザルト
		Interstitial,                  // インタースティシャル広告
		RewardAdsContinue,             // リワード広告でのコンティニュー
		Continue,                      // コンティニュー
		Reset,                         // リセット
	};

	private enum RewardResult
	{
		None,
		Success,
		Failed,
	}

	/// <summary>
	/// Set in Awake; GetInstance returns null until a GameManager has woken.
	/// </summary>
	public  static GameManager instance = null;

	private const int MIN_SKIP_RESULT_ADS_NUM = 3;
	/// <summary>
	/// Cap for elapsedTimeCounter, in milliseconds.
	/// </summary>
	private const int MAX_ELAPSED_TIME = 99999;
	private const int MIN_SPLASH_WAIT_TIME = 1000;  // msec
	private const int INTERSTITIAL_DURATION = 30;   // [sec]

	/// <summary>
	/// Scene object references, filled in Start.
	/// </summary>
	public struct ViewInfo
	{
		public Text		timeSec;
        public Text		timeComma1;
		public Camera	mainCamera;
        public GameObject	tapToStart;
        public GameObject	player;
        public GameObject	stage;
        public GameObject	stageContainer;
        public GameObject	hud;
        public GameObject	result;
        public GameObject	goal;
        public ParticleSystem	goalParticle;
    }

    public ViewInfo viewInfo;

	private struct ScriptInfo
	{
        public Stage				stage;
        public CameraControl		cameraControl;
        public InputManager			inputManager;
        public ResultControl		resultControl;
        public PlayerControl		playerControl;
        public StageBuilder			stageBuilder;
        public Hud					hud;
		public PlayerTrail			playerTrail;
		public IdleUI				idleUI;
		public Shop					shop;
		public UnlockPopup			unlockPopup;
		public VoodooPurchaseDelegate	purchaseDelegate;
		public DebugUI				debugUI;
	}

    private ScriptInfo scriptInfo;

	public VoodooSauce Instance;

	private GameState  state = GameState.None;

    /// <summary>
    /// Milliseconds spent in Playing, rounded down per frame and capped at MAX_ELAPSED_TIME.
    /// </summary>
    private int		   elapsedTimeCounter = 0;  // msec
    private float      waitTime = 0f;           // 次の動作までの時間
                                               
	private bool		m_bStartClicked = false;      // 次の状態になるトリガー
	private int         m_Level = 0;             // レベル
	private bool		m_bCleared = false;      // ゴール踏んだかどうか
	private bool		m_bNotification = false; // スワイプ説明表示したかどうか
	private ScreenOrientation m_ScreenOrientation;
	private int			m_TempScore;				// 仮記録
	private Vector2		m_DebugTouchBeginPos;

	public static GameManager GetInstance()
	{
		return instance;
	}
    void Awake()
    {
		instance = this;

		// vSync at every refresh together with a 60 fps target.
		QualitySettings.vSyncCount = 1;
		Application.targetFrameRate = 60;

		Debug.unityLogger.logEnabled = false;
		
		// Saved data is loaded here in Awake, so it is ready before any Start runs, including
		// after a scene reload.
		UserDataUtil.Load();
	}

	void OnDestroy()
	{
		// The stage is built through StageBuilder, so it is also torn down through it.
		scriptInfo.stageBuilder.DestroyStage(viewInfo.stage);
	}

    private void Start()
    {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		DG.Tweening.DOTween.Init(); 

		// 参照渡しすると怒られる（untyのポリシー？）
		viewInfo = new ViewInfo();
		viewInfo.mainCamera   = Camera.main;
        viewInfo.tapToStart   = GameObject.FindWithTag("TapToStart");
        viewInfo.hud          = GameObject.FindWithTag("Hud");
		viewInfo.result		  = GameObject.FindWithTag("Result");
		
        GameObject particlePrefab = (GameObject)Resources.Load("FX/GoalParticle"); 
        // One goal particle instance per scene; Reset stops and hides it for each new run.
        viewInfo.goalParticle = Instantiate(particlePrefab).GetComponent<ParticleSystem>();
		
		// script
		scriptInfo.inputManager   = GetComponent<InputManager>();
		scriptInfo.cameraControl  = viewInfo.mainCamera.GetComponent<CameraControl>();
		scriptInfo.stageBuilder	  = GetComponent<StageBuilder>();
		scriptInfo.hud            = viewInfo.hud.GetComponent<Hud>();
		// These lookups need Huds/IdleUI, Huds/Shop and Huds/Overlay/UnlockPopup under the parent
		// object; if a path is missing, Find returns null and the GetComponent call throws.
		scriptInfo.idleUI		  = transform.parent.Find("Huds/IdleUI").GetComponent<IdleUI>();
		scriptInfo.shop			  = transform.parent.Find("Huds/Shop").GetComponent<Shop>();
		scriptInfo.unlockPopup    = transform.parent.Find("Huds/Overlay/UnlockPopup").GetComponent<UnlockPopup>();
		scriptInfo.purchaseDelegate = GetComponent<VoodooPurchaseDelegate> ();
		scriptInfo.resultControl  = viewInfo.result.GetComponent<ResultControl>();
		scriptInfo.playerTrail	   = GameObject.Find("PlayerTrail").GetComponent<PlayerTrail>();

		// val
		m_ScreenOrientation = Screen.orientation;

		// etc
        scriptInfo.idleUI.onClickNoAds = delegate
		{ 
			VoodooSauce.Purchase("zyt1_br_na");
		};
		scriptInfo.idleUI.onClickRestorePurchase = delegate
		{ 
			VoodooSauce.RestorePurchases();
		};
		scriptInfo.idleUI.onClickPrivacyPolicy = delegate
		{ 
			VoodooSauce.ShowGDPRSettings(null);
		};
		scriptInfo.idleUI.onClickShop = delegate
		{ 
			scriptInfo.shop.Show();
			scriptInfo.idleUI.HideNotification();
		};

		scriptInfo.purchaseDelegate.onPurchaseComplete = delegate (string productId) {

			VoodooSauce.EnablePremium();
			scriptInfo.idleUI.Show();
			VoodooSauce.HideBanner();
			VoodooSauce.HideCrossPromo();
		};

		// rewardボタンを押した時に、rewardが無い時は放置ステート
		scriptInfo.resultControl.onClickContinue = delegate
		{
			// Continue is accepted only from the Result state, so extra presses during other
			// states are ignored.
			if(state == GameState.Result)
			{
				ChangeState(GameState.RewardAdsContinue);
			}
		};

		VoodooSauce.ShowCrossPromo(null);

		AppendDebug();
		ChangeState(GameManager.GameState.Reset);

		// Blocks the main thread for 1000 ms at the end of Start.
		Thread.Sleep(MIN_SPLASH_WAIT_TIME);
    }	
	private void Reset(int beginningShapeIndex=0)
    {
		// Any previous stage is destroyed before a new one is built.
		if(viewInfo.stage != null)
		{
			scriptInfo.stageBuilder.DestroyStage(viewInfo.stage);
		}

		m_Level = UserDataUtil.GetCurrentLevel();
		// A saved level above MAX_LEVEL is clamped to MAX_LEVEL.
		if(m_Level > Constant.MAX_LEVEL)
		{
			m_Level = Constant.MAX_LEVEL;
		}

		// The stage is built and hooked up before ReCreatePlayer, which hands the new player to
		// scriptInfo.stage.
		viewInfo.stage = scriptInfo.stageBuilder.Build(m_Level, beginningShapeIndex);
		scriptInfo.stage = viewInfo.stage.GetComponent<Stage>();
		scriptInfo.stage.onLand = OnLand;
		
		int playerId = UserDataUtil.GetPlayerId();
		ReCreatePlayer(playerId);
		// Kinematic, so the player does not move under physics while the run has not started.
		viewInfo.player.GetComponent<Rigidbody>().isKinematic = true;

		// camera
		scriptInfo.cameraControl.Reset();
		// hud
		scriptInfo.hud.Setup(m_Level, scriptInfo.stage.GetMaterial(), UserDataUtil.GetCrystalNum(), UserDataUtil.GetScore());
		// When the run starts partway through a stage, the HUD progress is advanced to that shape.
		if(beginningShapeIndex > 0)
		{
			scriptInfo.hud.Progress(UserDataUtil.GetScore(), beginningShapeIndex, scriptInfo.stage.GetShapeNum());
		}
		scriptInfo.idleUI.Show();
		// goal
		viewInfo.goalParticle.Stop();
        viewInfo.goalParticle.gameObject.SetActive(false);
        // input
		scriptInfo.inputManager.Pause();
	}
    private string GetAnalyticsLevelName(int level)
    {
        //偶然stragetyをmediationと被らせない。
        return "" + (level + 5000);
    }
	void Update()
    {
		// Pressing Escape skips the state handling and UpdateDebug for that frame.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}

		switch(state)
		{
		case GameState.Playing:
			UpdateStatePlaying();
			break;
		case GameState.WaitingToStart:
			UpdateStateWaitingToStart();
			break;
        case GameState.Clear:
			// The check comes before the add, so Result starts on the first frame after waitTime
			// has passed 0.1 s.
			if(waitTime > 0.1f)
            {
				ChangeState(GameState.Result);
            }
			waitTime += Time.deltaTime;
			break;
		case GameState.Dead:
			if(waitTime > 0.1f)
			{
				ChangeState(GameState.Result);
			}
			waitTime += Time.deltaTime;
			break;
		case GameState.Result:
			// Clicks are cleared while the result animation plays, so only a click after it ends
			// moves on, either to an interstitial or to Reset.
			if(scriptInfo.resultControl.IsPlaying())
			{
				// animation中はきかない
				m_bStartClicked = false;
			}
			else
			{
				if(!m_bStartClicked)
				{
					break;
				}

				if(ShouldDisplayInterstitial())	// inter
				{
					ChangeState(GameState.Interstitial);
				}
				else
				{
					ChangeState(GameState.Reset);
				}
			}
			break;
        }

		UpdateDebug();
    }

    private void UpdateStateWaitingToStart()
    {
		// スワイプ説明表示
        if(!m_bNotification && waitTime <= 0)
        {
			// Shown once, on the first frame where waitTime has counted down to zero or below;
			// m_bNotification keeps it from showing again.
			scriptInfo.hud.PlayFadeinNotificationMessage("Swipe and tilt the stage.");
			m_bNotification = true;
		}

		if(m_bStartClicked)
		{
			ChangeState(GameState.Playing);
		}

		// 開始待ち
		waitTime -= Time.deltaTime;
	}

    private void UpdateStatePlaying()
    {
		// tick
		elapsedTimeCounter += Mathf.FloorToInt(Time.deltaTime * 1000);
		if(elapsedTimeCounter >= MAX_ELAPSED_TIME)
		{
			elapsedTimeCounter = MAX_ELAPSED_TIME;
		}

		// check state
		if(scriptInfo.stage.DetectedTouchingGoal())
		{
			ChangeState(GameState.Clear);
		}
		else if(scriptInfo.stage.IsDead())
		{
			ChangeState(GameState.Dead);
		}
    }

    public void	OnStartClick()
	{
        m_bStartClicked = true;
    }

    public InputManager GetInputManager()
	{
		return scriptInfo.inputManager;
	}

	public Hud GetHud()
	{
		return scriptInfo.hud;
	}
	public void OnGotCrystal(int shapeIndex)
	{
		int crystalNum = UserDataUtil.GetCrystalNum() + 1;
		UserDataUtil.SetCrystalNum(crystalNum);
		scriptInfo.hud.SetCrystalNum(crystalNum);
		UserDataUtil.AddGotCrystal(shapeIndex);
	}
	private bool ShouldDisplayInterstitial()
	{
		// Any recorded loss always asks for an interstitial.
		if(UserDataUtil.GetLossesNum() >= 1)
		{
			return true;
		}

		int lastAdsCompletedAt = UserDataUtil.GetLastAdsCompletedAt();
		// A stored time of 0, meaning no ad has completed yet, means no interstitial.
		if(lastAdsCompletedAt == 0)
		{
			return false;
		}

		// True once 30 s have passed since the last ad: completed at 1000, true from time 1030 on,
		// false at 1029.
		if(lastAdsCompletedAt + INTERSTITIAL_DURATION <= UserDataUtil.UnixTimestamp())
		{
			return true;
		}

		return false;
	}
	
	private void OnLand(int index, int num)
	{
		UserDataUtil.IncrementScore();
		HapticManager.Play(HapticManager.Type.Midium);
		// The HUD gets the updated total score and the landed shape's index out of the stage's
		// shape count.
		GetInstance().GetHud().Progress(UserDataUtil.GetScore(), index, num);
		// The score popup starts one unit above the player.
		Vector3 pos = viewInfo.player.transform.position + new Vector3(0, 1, 0);
		GetInstance().GetHud().PlayGetScoreTextAnimation(pos, 1);
	}

	public Material GetSkybox()
	{
		return scriptInfo.stage.GetSkybox();
	}
	public void SetSkybox(Material material)
	{
		scriptInfo.stage.SetSkybox(material);
	}
	public void SetSkybox(string pattern)
	{
		scriptInfo.stage.SetSkybox(pattern);
	}
	public string GetStageMaterial()
	{
		return scriptInfo.stage.GetMaterial();
	}
	public void SetStageMaterial(string pattern)
	{
		scriptInfo.stage.SetMaterial(pattern);
	}
	public void HideUI()
	{
		scriptInfo.hud.Hide();
		scriptInfo.idleUI.Hide();
	}
	public void ReCreatePlayer(int playerId)
    {
        if(viewInfo.player != null)
        {
			scriptInfo.playerControl = null;
            // Unity's Destroy runs at the end of the frame, so the old player object still exists
            // briefly next to the new one.
            Destroy(viewInfo.player);
        }

        // Ids below 200 give prefab type 1, 200–299 give 2, 300–399 give 3, and 400 or above give
        // 4; e.g. id 250 loads "Player/PlayerPrefs2".
        int type = 4;
        if(playerId < 200) type = 1;
        else if(playerId < 300) type = 2;
        else if(playerId < 400) type = 3;

        GameObject prefab = (GameObject)Resources.Load(string.Format("Player/PlayerPrefs{0}", type));
        viewInfo.player = Instantiate(prefab);
        scriptInfo.playerControl = viewInfo.player.GetComponent<PlayerControl>();
		scriptInfo.playerControl.Reset();
        // The camera, stage, trail and input are all pointed at the new player, because each keeps
        // its own reference to it.
        scriptInfo.cameraControl.Setup(viewInfo.player, m_ScreenOrientation);
        scriptInfo.stage.SetPlayer(viewInfo.player);
        scriptInfo.playerTrail.Setup(viewInfo.player);
        scriptInfo.inputManager.SetPlayer(viewInfo.player.transform);

		// Ids below 300 also get the material "Player/Player{id}" on every mesh renderer; higher
		// ids keep the prefab's own materials.
		if(playerId < 300)
		{
			Material material = (Material)Resources.Load(string.Format("Player/Player{0}", playerId));
			foreach (var mr in viewInfo.player.GetComponentsInChildren<MeshRenderer>())
			{
				mr.material = material;
			}
		}
	}

	private void AppendDebug()
	{
	}

	private void UpdateDebug()
	{
	}

	private void ContinueAfterReward()
	{
		UserDataUtil.ResetLossesNum();
		// Refreshing the ad time restarts the 30 s window in ShouldDisplayInterstitial, and the
		// score saved in m_TempScore is restored before entering Continue.
		UserDataUtil.RefreshLastAdsCompletedAt();
		UserDataUtil.SetScore(m_TempScore);
		ChangeState(GameState.Continue);
	}
}
