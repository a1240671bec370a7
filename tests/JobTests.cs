/*
 * Drives the whole game from its first scene, one test per job a player does. Each test loads
 * GameMain through GameTest.Start and acts with the Player helpers (Click, Swipe, Drop, Wait,
 * Android, Type, Pick). It then reads the outcome from HUD objects found by path, from
 * UserDataUtil and from console text captured by Printed. The GameTest constructor gives every
 * test a new saved-data folder and an unpaid store, so play starts at level 1 with no crystals
 * unless a test sets otherwise. NextPlatform enters the goal and drops 25 units, while Lose drops
 * only 21 and then waits 1.5 s.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, driven from the start as the player drives it.
/// </summary>
public class JobTests : GameTest
{
	/// <summary>
	/// HUD paths read by several tests: LEVEL and CRYSTALS are Text objects read through TextAt,
	/// and SHOP is the idle-menu button that opens the shop.
	/// </summary>
	const string LEVEL = "Game/Huds/Hud/ProgressGauge/Level";
	const string CRYSTALS = "Game/Huds/Hud/Crystal/Text";
	const string SHOP = "Game/Huds/IdleUI/MainPanel/Shop";

	/// <summary>
	/// Cell(1) belongs to the default skin: on a new save its Check image is the enabled one, as
	/// the shop tests assert.
	/// </summary>
	static string Cell(int n)
	{
		return "Game/Huds/Shop/Wrap/AchievementCell(Clone)#" + n;
	}

	[Fact]
	public void StartShowsLevelOneTheIdleMenuAndFadesInTheHint()
	{
		// On a new save the first stage has three platforms, so each goal later adds 1/3 to the
		// gauge and the third goal ends the level.
		Start();
		Assert.True(Shown(SHOP));
		Assert.True(Shown("Game/Huds/TapToStart"));
		Assert.Equal("1", TextAt(LEVEL));
		Assert.Equal("2", TextAt("Game/Huds/Hud/ProgressGauge/NextLevel"));
		Assert.Equal("0", TextAt(CRYSTALS));
		Assert.Equal("0", TextAt("Game/Huds/Hud/Score"));
		Assert.Equal(3, CurrentStage().GetShapeNum());
		// After 0.6 s the hint must be fully faded in, with alpha 1 to three decimals.
		Player.Wait(0.6f);
		Text hint = Find("Game/Huds/Hud/txtNotification").GetComponent<Text>();
		Assert.Equal("Swipe and tilt the stage.", hint.text);
		Assert.Equal(1f, hint.color.a, 3);
	}

	[Fact]
	public void TapStartsPlayAndASwipeTiltsThePlatformToTheClamp()
	{
		Start();
		// A swipe before the tap must leave the platform level, because play has not begun.
		Player.Swipe(500, 0);
		Assert.Equal(0f, Tilt(), 3);
		Tap();
		Assert.False(Shown("Game/Huds/IdleUI"));
		Assert.False(Player.Ball().GetComponent<Rigidbody>().isKinematic);
		// 500 px aim at 90°: clamped to 45°, give or take one step's overshoot.
		Player.Swipe(500, 0);
		// -56..-34 is -45 with 11° either side; the sign is negative because Tilt reads a
		// rightward swipe as a negative z turn.
		Assert.InRange(Tilt(), -56f, -34f);
		// Swiping further the same way keeps the clamp rather than wrapping round to the other side.
		Player.Swipe(1000, 0);
		Assert.InRange(Tilt(), -56f, -34f);
	}

	static float Tilt()
	{
		// Mathf.DeltaAngle(0, z) maps an euler z into -180..180, so 315 reads as -45 and the clamp
		// range can be checked without wrap-around.
		return Mathf.DeltaAngle(0, CurrentShape().transform.rotation.eulerAngles.z);
	}

	[Fact]
	public void TheGoalDropsTheBallOntoTheNextPlatformAndScores()
	{
		Start();
		Tap();
		StageShape first = CurrentShape();
		NextPlatform();
		// The ball now stands on a different platform, index 1, and passing the first of three
		// platforms fills the front bar to 1/3.
		Assert.NotSame(first, CurrentShape());
		Assert.Equal(1, CurrentStage().GetCurrentIndex());
		Assert.Equal("1", TextAt("Game/Huds/Hud/Score"));
		Assert.Equal(1 / 3f, ImageAt("Game/Huds/Hud/ProgressGauge/FrontBar").fillAmount, 3);
		Assert.Equal("+1", TextAt("Game/Huds/Hud/GetScoreText"));
	}

	[Fact]
	public void ACrystalCountsIsSavedAndIsNotPlacedAgainOnThatLevel()
	{
		Start();
		Tap();
		// A new level 1 places a crystal on its first platform.
		Assert.NotNull(CurrentShape().GetComponentInChildren<Crystal>());
		Player.EnterCrystal();
		Assert.Equal("1", TextAt(CRYSTALS));
		// After the loss and a restart, the count of 1 and level 1 remain, and the crystal already
		// taken is not placed again on this level.
		Lose();
		Start();
		Assert.Equal("1", TextAt(CRYSTALS));
		Assert.Equal("1", TextAt(LEVEL));
		Assert.Null(CurrentShape().GetComponentInChildren<Crystal>());
	}

	[Fact]
	public void TheLastGoalClearsTheLevelAndNextStartsLevelTwo()
	{
		Start();
		Tap();
		// Two NextPlatform calls reach the third and last platform, so entering its goal clears
		// the level.
		NextPlatform();
		NextPlatform();
		Player.EnterGoal();
		Player.Wait(1.5f);
		Assert.True(Shown("Game/Huds/Result/header/txtSuccess"));
		// A win offers no continue panel; Next moves to level 2, whose next level reads 3.
		Assert.False(Shown("Game/Huds/Result/ui/ContinuePanel"));
		Player.Click("Game/Huds/Result/ui/Next");
		Assert.Equal("2", TextAt(LEVEL));
		Assert.Equal("3", TextAt("Game/Huds/Hud/ProgressGauge/NextLevel"));
		Assert.True(Shown("Game/Huds/TapToStart"));
	}

	[Fact]
	public void FallingOffShowsTheFailureAndAFiveSecondContinueOffer()
	{
		Start();
		Tap();
		NextPlatform();
		// The score of 1 earned on the first platform is back to 0 once the result screen shows.
		Lose();
		Assert.True(Shown("Game/Huds/Result/header/txtFailure"));
		Assert.Equal(0, UserDataUtil.GetScore());
		Image countdown = ImageAt("Game/Huds/Result/ui/ContinuePanel/Progress");
		Assert.True(countdown.gameObject.activeInHierarchy);
		// After 2 of the 5 seconds the bar must lie in 0.3..0.7, which admits either 0.4 or 0.6.
		// By 5 s the panel is gone.
		Player.Wait(2);
		Assert.InRange(countdown.fillAmount, 0.3f, 0.7f);
		Player.Wait(3);
		Assert.False(countdown.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheRewardMessageContinuesOnTheSamePlatformWithTheScore()
	{
		Start();
		Tap();
		NextPlatform();
		Lose();
		// The reward message from the Android bridge resumes play on platform 1. It keeps the
		// score and takes the loss back out of the count.
		Player.Android("OnRewardCall", "reward");
		Assert.False(Shown("Game/Huds/Result"));
		Assert.True(Shown("Game/Huds/TapToStart"));
		Assert.Equal(1, CurrentStage().GetCurrentIndex());
		Assert.Equal("1", TextAt("Game/Huds/Hud/Score"));
		Assert.Equal(0, UserDataUtil.GetLossesNum());
	}

	[Fact]
	public void AfterALossNextShowsAnInterstitialThenANewGame()
	{
		Start();
		Tap();
		Lose();
		// After a loss, Next prints an interstitial before the new game, then saves a non-zero ad
		// time and resets the loss count.
		Assert.Contains("AdBusiness: interstitial ad shown", Printed(() => Player.Click("Game/Huds/Result/ui/Next")));
		Assert.True(Shown("Game/Huds/TapToStart"));
		Assert.Equal(0, UserDataUtil.GetLossesNum());
		Assert.NotEqual(0, UserDataUtil.GetLastAdsCompletedAt());
	}

	[Fact]
	public void ThreeGamesUnlockASkinWithAPopupAndANoticeUntilTheShopOpens()
	{
		Start();
		// Two counted plays plus the game lost here make three, which must clear achievement 21
		// and bring its popup to anchored y 0.
		UserDataUtil.IncrementPlayCount();
		UserDataUtil.IncrementPlayCount();
		Tap();
		Lose();
		Assert.True(AchievementUtil.IsCleared(21));
		Assert.Equal(0f, ((RectTransform)Find("Game/Huds/Overlay/UnlockPopup").transform).anchoredPosition.y, 3);
		Player.Click("Game/Huds/Result/ui/Next");
		// The unlock notice on the idle menu stays until the shop is opened.
		Assert.True(Shown("Game/Huds/IdleUI/MainPanel/Notification"));
		Player.Click(SHOP);
		Assert.False(Shown("Game/Huds/IdleUI/MainPanel/Notification"));
	}

	[Fact]
	public void TheShopSelectsUnlockedSkinsAndDescribesLockedOnes()
	{
		Start();
		// With five crystals the shop reports 2 of 18 unlocked. RuleTests shows five crystals to
		// be the threshold of achievement 11.
		UserDataUtil.SetCrystalNum(5);
		Player.Click(SHOP);
		Assert.Equal(18, Find("Game/Huds/Shop/Wrap").GetComponentsInChildren<AchievementCell>().Length);
		Assert.Equal("2/18", TextAt("Game/Huds/Shop/Progress"));
		// A locked cell opens its detail with the goal and progress, here 0 of 3, and OK closes
		// the detail.
		Player.Click(Cell(2));
		Assert.Equal("Play 3 games", TextAt("Game/Huds/Shop/Detail/Description"));
		Assert.Equal("0/3", TextAt("Game/Huds/Shop/Detail/Progress"));
		Player.Click("Game/Huds/Shop/Detail/OK");
		Assert.False(Shown("Game/Huds/Shop/Detail"));
		// A first click on an unlocked cell selects it: the saved player id becomes 113 and the
		// check moves from cell 1. A second click on the selected cell closes the shop and puts
		// that skin on the ball.
		Player.Click(Cell(3));
		Assert.Equal(113, UserDataUtil.GetPlayerId());
		Assert.True(ImageAt(Cell(3) + "/Check").enabled);
		Assert.False(ImageAt(Cell(1) + "/Check").enabled);
		Player.Click(Cell(3));
		Assert.False(Shown("Game/Huds/Shop"));
		Assert.StartsWith("Player113", Player.Ball().GetComponent<MeshRenderer>().material.name);
	}

	[Fact]
	public void TheIdleMenuAsksTheStoreAndTogglesSettings()
	{
		Start();
		// While the stub is unpaid the purchase prints that it did not complete, and NoAds stays.
		Assert.Contains("did not complete", Printed(() => Player.Click("Game/Huds/IdleUI/MainPanel/NoAds")));
		Assert.True(Shown("Game/Huds/IdleUI/MainPanel/NoAds"));
		// The Setting button swaps the main panel for the settings panel and back again.
		Player.Click("Game/Huds/IdleUI/Setting");
		Assert.False(Shown("Game/Huds/IdleUI/MainPanel"));
		Assert.Contains("privacy settings shown", Printed(() => Player.Click("Game/Huds/IdleUI/SettingPanel/PrivacyPolicy")));
		Player.Click("Game/Huds/IdleUI/Setting");
		Assert.True(Shown("Game/Huds/IdleUI/MainPanel"));
		Assert.False(Shown("Game/Huds/IdleUI/SettingPanel"));
		// Once paid, the stub completes the purchase through VoodooPurchaseDelegate, and NoAds
		// hides.
		VoodooSauce.SetPaidForTest(true);
		Player.Click("Game/Huds/IdleUI/MainPanel/NoAds");
		Assert.False(Shown("Game/Huds/IdleUI/MainPanel/NoAds"));
	}

	[Fact]
	public void TheDebugMenuChangesColoursPatternsLevelsAndData()
	{
		Start();
		Player.Click("Game/Huds/DebugButton");
		Assert.True(Shown("Game/Huds/DebugUI"));
		// Colours are accepted with or without '#'. 'nonsense' is ignored, so UpColor stays
		// FF8800.
		Player.Type("Game/Huds/DebugUI/UpColor", "FF8800");
		Player.Type("Game/Huds/DebugUI/DownColor", "#0088FF");
		Player.Type("Game/Huds/DebugUI/UpColor", "nonsense");
		Assert.Equal("FF8800", ColorUtility.ToHtmlStringRGB(RenderSettings.skybox.GetColor("_Color1")));
		Assert.Equal("0088FF", ColorUtility.ToHtmlStringRGB(RenderSettings.skybox.GetColor("_Color2")));
		// The dropdown index is one below the pattern number: 3 picks Pattern4 and 4 picks
		// Pattern5.
		Player.Pick("Game/Huds/DebugUI/StagePattern", 3);
		Assert.Equal("Pattern4", GameManager.GetInstance().GetStageMaterial());
		// The platforms still hidden take the pattern too.
		Assert.Same(Resources.Load("Material/Pattern4/Gradient"), Field<Material[]>(Find("stage/Cross(Clone)/container/Floor").GetComponent<MeshRenderer>(), "m_Materials")[0]);
		Player.Pick("Game/Huds/DebugUI/BgPattern", 4);
		Assert.Same(Resources.Load("Material/Pattern5/Skybox"), RenderSettings.skybox);
		// Starting from 0, one click on OnAddCrystal shows 100.
		Player.Click("Game/Huds/DebugUI/OnAddCrystal");
		Assert.Equal("100", TextAt(CRYSTALS));
		Assert.Contains("banner hidden", Printed(() => Player.Click("Game/Huds/DebugUI/OnNoAds")));
		// Index 4 of the Level dropdown loads level 5.
		Player.Pick("Game/Huds/DebugUI/Level", 4);
		Player.Click("Game/Huds/DebugUI/OnLevel");
		Assert.Equal("5", TextAt(LEVEL));
		Player.Click("Game/Huds/DebugButton");
		// OnUnlock clears achievement 26, OnDisableUI hides the HUD score, and OnResetAll brings
		// back level 1 and clears 26 again.
		Player.Click("Game/Huds/DebugUI/OnUnlock");
		Assert.True(AchievementUtil.IsCleared(26));
		Player.Click("Game/Huds/DebugUI/OnDisableUI");
		Assert.False(Shown("Game/Huds/Hud/Score"));
		Player.Click("Game/Huds/DebugButton");
		Player.Click("Game/Huds/DebugUI/OnResetAll");
		Assert.Equal("1", TextAt(LEVEL));
		Assert.False(AchievementUtil.IsCleared(26));
	}

	[Fact]
	public void TheAndroidBridgeShowsPaidCrystalsAndAsksForAds()
	{
		Start();
		UserDataUtil.SetCrystalNum(7);
		// After Pay_success the HUD shows the saved 7, not the 0 it showed at start.
		Player.Android("OnRewardCall", "Pay_success");
		Assert.Equal("7", TextAt(CRYSTALS));
		Player.Android("OnRewardCall", "Golden");
		Assert.Contains("interstitial ad shown", Printed(Module.isAdShowFailed));
		Assert.Contains("banner ad shown", Printed(Module.isAdShowWin));
		Assert.True(Module.isRewardLoaded("reward"));
		// getCoinPriceStr uses indexes 0..5 and gives an empty string past them. getCoinPriceInt
		// counts from 1: 1 gives the 10000 that Str gives for 0, 6 gives 200000, and 0 gives 0.
		Assert.Equal("10000Coins", Module.getCoinPriceStr(0));
		Assert.Equal("200000Coins", Module.getCoinPriceStr(5));
		Assert.Equal(string.Empty, Module.getCoinPriceStr(6));
		Assert.Equal(10000, Module.getCoinPriceInt(1));
		Assert.Equal(200000, Module.getCoinPriceInt(6));
		Assert.Equal(0, Module.getCoinPriceInt(0));
	}

	[Fact]
	public void PlayerScreenshotWritesASkinPictureThatTheShopShows()
	{
		// Old pictures are deleted, so every file read below was written by this run.
		string folder = Path.Combine(Application.dataPath, "Resources", "UI", "Ball");
		if (Directory.Exists(folder)) {
			Directory.Delete(folder, true);
		}
		Player.Load("PlayerScreenshot");
		Player.Wait(1);
		// There is one picture per achievement's player id; bytes 1..3 of a PNG header spell
		// 'PNG'.
		foreach (Constant.AchievementData data in Constant.ACHIEVEMENT_DATA_LIST) {
			byte[] png = File.ReadAllBytes(Path.Combine(folder, data.playerId + ".png"));
			Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
		}
		Start();
		Player.Click(SHOP);
		// The skin in cell 2 is the sprite named after its player id, 111.
		Assert.Equal("111", ImageAt(Cell(2) + "/Skin").sprite.name);
	}

	[Fact]
	public void TheCameraIsPlacedForTheOrientationFitsTheScreenAndFollowsTheBall()
	{
		Start();
		float portrait = Camera.main.transform.position.magnitude;
		// In the default 640x1136 portrait the camera sits 17.16 from the origin, and the taller
		// 1125x2436 screen must move it more than one unit further.
		Assert.Equal(17.16f, portrait, 1);
		Start(1125, 2436);
		Assert.True(Camera.main.transform.position.magnitude > portrait + 1);
		// Set up again for a new ball, the camera moves along its line of sight.
		Vector3 forward = Camera.main.transform.forward;
		Player.Click(SHOP);
		Player.Click("Game/Huds/Shop/Back");
		// A zero cross product means the new position lies on the old line of sight through (0,
		// 11.2, -13).
		Assert.Equal(0f, Vector3.Cross(forward, Camera.main.transform.position - new Vector3(0, 11.2f, -13)).magnitude, 2);
		Start(1136, 640);
		// At 1136x640 landscape the distance falls to 9.8..9.9. After a 5-unit drop and one
		// second, the camera is 5 lower, following the ball.
		Assert.InRange(Camera.main.transform.position.magnitude, 9.8f, 9.9f);
		float before = Camera.main.transform.position.y;
		Player.Drop(5);
		Player.Wait(1);
		Assert.Equal(before - 5, Camera.main.transform.position.y, 1);
	}

	[Fact]
	public void TheBallPansItsSoundPulsesOnImpactsAndStretchesItsTrailWhenSlow()
	{
		Start();
		Tap();
		GameObject ball = Player.Ball();
		AudioSource rolling = ball.GetComponent<AudioSource>();
		// At rest the rolling sound plays silent and centred, and moving the ball to x 3 pans it
		// right within one frame.
		Assert.True(rolling.isPlaying);
		Assert.Equal(0f, rolling.panStereo, 2);
		Assert.Equal(0f, rolling.volume);
		ball.transform.position = new Vector3(3, 0.4f, 0);
		Player.Wait(1 / 60f);
		Assert.True(rolling.panStereo > 0);
		// A speed of 10 sets the private m_Interval above zero, read by reflection.
		ball.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
		Player.Wait(2 / 60f);
		Assert.True(Field<float>(ball.GetComponent<PlayerControl>(), "m_Interval") > 0);
		TrailRenderer trail = Find("PlayerTrail").GetComponent<TrailRenderer>();
		// At speed the trail time settles at 0.5 within 3 s. At rest it climbs past 0.9 within 5
		// s, and a loss stops the rolling sound.
		Player.Wait(3);
		Assert.Equal(0.5f, trail.time, 2);
		ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Player.Wait(5);
		Assert.True(trail.time > 0.9f);
		Lose();
		Assert.False(rolling.isPlaying);
	}

	[Fact]
	public void TheSoundManagerPlaysFadesAndSwitches()
	{
		Start();
		SoundManager sound = SingletonManager.SoundManagerInstance;
		AudioSource bgm = Field<AudioSource>(sound, "bgm"), se = Field<AudioSource>(sound, "se");
		var clip = new AudioClip();
		sound.PlayBgm(clip, true);
		Assert.True(sound.IsPlayingSameAudioClip(clip));
		// Two calls of 0.5 leave 0.25, so the rate compounds on the volume rather than replacing
		// it.
		sound.SetVolumeRate(0.5f);
		sound.SetVolumeRate(0.5f);
		Assert.Equal(0.25f, bgm.volume, 3);
		sound.StopBgmWithFadeout();
		// A quarter second into the fade the volume is 0.125, half of 0.25, and by 0.75 s the clip
		// has stopped.
		Player.Wait(0.25f);
		Assert.Equal(0.125f, bgm.volume, 2);
		Player.Wait(0.5f);
		Assert.False(sound.IsPlayingSameAudioClip(clip));
		// While SE or BGM is disabled, the matching Play call does nothing; enabling SE again lets
		// the same clip play.
		sound.SetSeEnabled(false);
		sound.PlaySe(clip);
		Assert.False(se.isPlaying);
		sound.SetSeEnabled(true);
		sound.PlaySe(clip);
		Assert.True(se.isPlaying);
		sound.SetBgmEnabled(false);
		sound.PlayBgm(clip, true);
		Assert.False(sound.IsPlayingSameAudioClip(clip));
		sound.SetBgmEnabled(true);
		// New music ends a fade that is still going on.
		sound.StopBgmWithFadeout();
		sound.PlayBgm(clip, true);
		// 2.5 s after the fade began, the clip still plays, so the fade did not stop it.
		Player.Wait(2.5f);
		Assert.True(sound.IsPlayingSameAudioClip(clip));
	}

	[Fact]
	public void TheMessageDialogShowsItsTextAndClosesByButtonOrBackKey()
	{
		Start();
		MessageDialog dialog = Find("Game/Huds/MessageDialog").GetComponent<MessageDialog>();
		dialog.Show("Saved!");
		Assert.Equal("Saved!", TextAt("Game/Huds/MessageDialog/Window/Text"));
		// The escape key closes the dialog, and so does its Close button.
		Player.Key("escape");
		Assert.False(Shown("Game/Huds/MessageDialog"));
		dialog.Show("Again");
		Player.Click("Game/Huds/MessageDialog/Window/Close");
		Assert.False(dialog.IsShowing());
		Assert.False(Shown("Game/Huds/MessageDialog"));
	}

	[Fact]
	public void HelpersPickMaterialsByDifficultyAndLookUpConstants()
	{
		// Ball materials are named after the player id, and skyboxes after the difficulty.
		Assert.Equal("Player111", GameUtils.GetBallMaterial(111).name);
		Assert.Equal("SkyboxNormal", GameUtils.GetSkyboxMaterial(new LevelInfo(1, Difficulty.Normal)).name);
		Assert.Equal("SkyboxExpert", GameUtils.GetSkyboxMaterial(new LevelInfo(1, Difficulty.Expert)).name);
		// At level 7 Expert the container turns to y 315, and the materials take the difficulty's
		// prefix in place of Normal.
		Transform container = GameUtils.CreateStage(new LevelInfo(7, Difficulty.Expert)).transform.Find("container");
		Assert.Equal(315f, container.rotation.eulerAngles.y, 1);
		Assert.StartsWith("ExpertSimple", container.Find("NormalSimple").GetComponent<MeshRenderer>().material.name);
		Assert.StartsWith("Expert (", container.Find("Other").GetComponent<MeshRenderer>().material.name);
		Assert.StartsWith("HardFlat", GameUtils.CreateStage(new LevelInfo(7, Difficulty.Hard)).transform.Find("container/NormalFlat").GetComponent<MeshRenderer>().material.name);

		var info = new LevelInfo(999, Difficulty.Normal);
		// 999 is the top level, so Increment stays there; RuleTests shows that level 1000 builds
		// nothing.
		info.Increment();
		Assert.Equal(999, info.level);
		info = new LevelInfo(1, Difficulty.Hard);
		// Decrement stops at 1, and Increment keeps the difficulty.
		info.Decrement();
		Assert.Equal(1, info.level);
		info.Increment();
		Assert.Equal(2, info.level);
		Assert.Equal(Difficulty.Hard, info.difficulty);

		Assert.Equal(2012, Constant.GetLevelId(12, Difficulty.Expert));
		// Hard and Expert share the EXPERT name, and only Expert adds 45°.
		Assert.Equal("EXPERT", Constant.GetDifficultyName(Difficulty.Hard));
		Assert.Equal("EXPERT45°", Constant.GetDifficultyName(Difficulty.Expert));
		Assert.Equal(1100, Constant.GetTrophyRecord(1, Difficulty.Hard));
		Assert.Equal(10000, Constant.GetTrophyRecord(31, Difficulty.Normal));
		Assert.Equal("E7C562", ColorUtility.ToHtmlStringRGB(Constant.GetColor("Pattern1")));
		// An unknown pattern gives a fallback colour, and an id with no data gives null.
		Assert.Equal("3F646F", ColorUtility.ToHtmlStringRGB(Constant.GetColor("Unknown")));
		Assert.Null(Constant.GetAchievementData(99));
	}
}
