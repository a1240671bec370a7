/*
 * Checks the rules under the jobs: the round trip of saved data, day streaks, achievement
 * thresholds, when an interstitial shows, the heights the stage judges, level-file reading, notch
 * layout, the gauge and the input's flat test. Many tests set one rule's inputs directly with
 * GameTest.Saved, which writes UserData.json and reloads it. Others place the ball by hand and let
 * one frame run with Step. Private members are reached by reflection.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// One 60 Hz frame, so the game reacts to a position just set.
	/// </summary>
	static void Step()
	{
		Player.Wait(1 / 60f);
	}

	[Fact]
	public void SavedDataStartsFromDefaultsRoundTripsAndKeepsCrystalsPerLevel()
	{
		UserDataUtil.Load();
		Assert.Equal(1, UserDataUtil.GetCurrentLevel());
		Assert.Equal(1, UserDataUtil.GetPlayerId());
		Assert.True(AchievementUtil.IsCleared(1));
		Assert.False(AchievementUtil.IsCleared(21));
		// Got crystals are kept per level: crystal 2, got at level 1, is not found at level 4.
		UserDataUtil.AddGotCrystal(2);
		UserDataUtil.SetCurrentLevel(1);
		Assert.True(UserDataUtil.HasGotCrystal(2));
		Assert.False(UserDataUtil.HasGotCrystal(0));
		UserDataUtil.SetCurrentLevel(4);
		Assert.False(UserDataUtil.HasGotCrystal(2));
		UserDataUtil.AddGotCrystal(1);
		UserDataUtil.SetCrystalNum(9);
		UserDataUtil.GetUserAchievement(21).bClear = true;
		// ResetAll clears memory back to level 1 but leaves the file that Save wrote, so Load
		// brings level 4, 9 crystals, crystal 1 and achievement 21 back.
		UserDataUtil.Save();
		UserDataUtil.ResetAll();
		Assert.Equal(1, UserDataUtil.GetCurrentLevel());
		UserDataUtil.Load();
		Assert.Equal(4, UserDataUtil.GetCurrentLevel());
		Assert.Equal(9, UserDataUtil.GetCrystalNum());
		Assert.True(UserDataUtil.HasGotCrystal(1));
		Assert.True(AchievementUtil.IsCleared(21));
	}

	[Fact]
	public void DaysInARowCountOnFromYesterdayAndStartAgainAfterAGap()
	{
		UserDataUtil.Load();
		// Two updates on the same day count once.
		UserDataUtil.UpdateConsecutiveDays();
		UserDataUtil.UpdateConsecutiveDays();
		Assert.Equal(1, UserDataUtil.GetConsecutiveDays());
		// Last played yesterday: the streak goes from 1 to 2. After a two-day gap it restarts at
		// 1, even from 5.
		Saved("{\"consecutiveDays\":1,\"lastPlayedDay\":" + (Today() - 1) + "}");
		UserDataUtil.UpdateConsecutiveDays();
		Assert.Equal(2, UserDataUtil.GetConsecutiveDays());
		Saved("{\"consecutiveDays\":5,\"lastPlayedDay\":" + (Today() - 2) + "}");
		UserDataUtil.UpdateConsecutiveDays();
		Assert.Equal(1, UserDataUtil.GetConsecutiveDays());
	}

	[Fact]
	public void AchievementsClearOnceAtTheirThresholdsAndEqualTimesAreNotNew()
	{
		UserDataUtil.Load();
		// 4 crystals clear nothing and 5 clear achievement 11 alone. A second update returns
		// nothing, so each clearing is reported once.
		UserDataUtil.SetCrystalNum(4);
		Assert.Empty(AchievementUtil.UpdateAchievement());
		UserDataUtil.SetCrystalNum(5);
		Assert.Equal(11, Assert.Single(AchievementUtil.UpdateAchievement()).id);
		Assert.Empty(AchievementUtil.UpdateAchievement());
		Assert.Equal("5/15", AchievementUtil.GetProgress(12));
		Assert.Equal("Pick up 15 gems", AchievementUtil.GetDescription(12));
		// Achievement 1 has no description.
		Assert.Equal(string.Empty, AchievementUtil.GetDescription(1));
		Saved("{\"consecutiveDays\":2}");
		Assert.Equal(31, Assert.Single(AchievementUtil.UpdateAchievement()).id);
		// HasNew needs lastAchievementAt to be later than shopCheckedAt; equal times are not new.
		Saved("{\"lastAchievementAt\":100,\"shopCheckedAt\":100}");
		Assert.False(AchievementUtil.HasNew());
		Saved("{\"lastAchievementAt\":101,\"shopCheckedAt\":100}");
		Assert.True(AchievementUtil.HasNew());
	}

	[Fact]
	public void AnInterstitialFollowsALossOrThirtySecondsSinceTheLastAd()
	{
		Start();
		Func<bool> should = () => (bool)Call(GameManager.GetInstance(), "ShouldDisplayInterstitial");
		// A new save gives false. With the last ad 25 s ago it is still false, and at exactly 30 s
		// it is true.
		Assert.False(should());
		int now = UserDataUtil.UnixTimestamp();
		Saved("{\"lastAdsCompletedAt\":" + (now - 25) + "}");
		Assert.False(should());
		Saved("{\"lastAdsCompletedAt\":" + (now - 30) + "}");
		Assert.True(should());
		// A recorded loss alone is enough.
		Saved("{\"lossesNum\":1}");
		Assert.True(should());
		// Even with the last ad 60 s ago, Next after a won level prints a banner.
		Saved("{\"lastAdsCompletedAt\":" + (now - 60) + "}");
		Tap();
		NextPlatform();
		NextPlatform();
		Player.EnterGoal();
		Player.Wait(1.5f);
		Assert.Contains("banner ad shown", Printed(() => Player.Click("Game/Huds/Result/ui/Next")));
	}

	[Fact]
	public void TheStageJudgesFallsLandingsAndDeathByHeight()
	{
		Start();
		Tap();
		Stage stage = CurrentStage();
		Transform ball = Player.Ball().transform;
		// Death is judged by height: -19.9 over the first platform, at 0, and -43.9 over the
		// second, at -24, both stay alive.
		ball.position = new Vector3(0, -19.9f, 0);
		Step();
		Assert.False(stage.IsDead());
		Player.EnterGoal();
		// After the goal, landing counts from y -12: at -11.9 the index stays 0, and at -12 it
		// moves to 1, whose platform sits at -24.
		ball.position = new Vector3(0, -11.9f, 0);
		Step();
		Assert.Equal(0, stage.GetCurrentIndex());
		ball.position = new Vector3(0, -12, 0);
		Step();
		Assert.Equal(1, stage.GetCurrentIndex());
		Assert.Equal(-24f, CurrentShape().transform.position.y, 3);
		// The score counts at -23.5, half a unit above that platform, and not at -23.4.
		ball.position = new Vector3(0, -23.4f, 0);
		Step();
		Assert.Equal(0, UserDataUtil.GetScore());
		ball.position = new Vector3(0, -23.5f, 0);
		Step();
		Assert.Equal(1, UserDataUtil.GetScore());
		ball.position = new Vector3(0, -43.9f, 0);
		Step();
		Assert.False(stage.IsDead());
		// Just below -44 the stage is dead and a loss is recorded.
		ball.position = new Vector3(0, -44.01f, 0);
		Step();
		Assert.True(stage.IsDead());
		Assert.Equal(1, UserDataUtil.GetLossesNum());
	}

	[Fact]
	public void StageBuilderGivesNullForAMissingLevelAndSkipsCrystalsAlreadyGot()
	{
		Start();
		StageBuilder builder = Find("Game/GameManager").GetComponent<StageBuilder>();
		// Level 1000 has no file and gives null. Level 999 builds with 6 children.
		Assert.Null(builder.Build(1000, 0));
		Assert.Equal(6, builder.Build(999, 0).transform.m_Children.Count);
		// A level file saved with Windows line ends reads the same.
		string crlf = System.IO.Path.Combine(Application.dataPath, "Resources", "Level", "0.txt");
		// The file is written with CRLF line ends and deleted afterwards; its first line must come
		// back as 'Pattern2', without the '\r'.
		System.IO.File.WriteAllText(crlf, "Pattern2\r\nCross 0 1\r\n");
		Assert.Equal("Pattern2", builder.Build(0, 0).GetComponent<Stage>().GetMaterial());
		System.IO.File.Delete(crlf);
		// Crystal 0 got at the current level 1 makes level 1 build with no crystals.
		UserDataUtil.AddGotCrystal(0);
		GameObject stage = builder.Build(1, 0);
		Assert.Empty(stage.GetComponentsInChildren<Crystal>());
		Assert.Equal("Pattern1", stage.GetComponent<Stage>().GetMaterial());
	}

	[Fact]
	public void NotchScreensMoveTopWidgetsDownBottomButtonsUpAndLengthenTheShop()
	{
		Start();
		Player.Click("Game/Huds/IdleUI/MainPanel/Shop");
		// At 640x1136, cell 1 sits at (-210, -250), cell 5 at (0, -460), and the content is 1530
		// tall.
		Assert.Equal(new Vector2(0, -460), ((RectTransform)Find("Game/Huds/Shop/Wrap/AchievementCell(Clone)#5").transform).anchoredPosition);
		Assert.Equal(new Vector2(-210, -250), ((RectTransform)Find("Game/Huds/Shop/Wrap/AchievementCell(Clone)#1").transform).anchoredPosition);
		Assert.Equal(1530f, ((RectTransform)Find("Game/Huds/Shop/Content").transform).sizeDelta.y);
		Assert.True(ImageAt("Game/Huds/Shop/Wrap/AchievementCell(Clone)#1/Check").enabled);
		Assert.True(ImageAt("Game/Huds/Shop/Wrap/AchievementCell(Clone)#2/Cover").enabled);
		Player.Click("Game/Huds/Shop/Back");
		Assert.False(Shown("Game/Huds/Shop"));
		Assert.Equal(0f, ((RectTransform)Find("Game/Huds/Hud/Score").transform).anchoredPosition.y);

		Start(2436, 1125);
		// At 2436x1125 the top widgets move down 60 and the bottom Shop button moves up 60. The
		// shop content grows by 60, from 1530 to 1590.
		Assert.Equal(-60f, ((RectTransform)Find("Game/Huds/Hud/Score").transform).anchoredPosition.y);
		Assert.Equal(-60f, ((RectTransform)Find("Game/Huds/Hud/ProgressGauge").transform).anchoredPosition.y);
		Assert.Equal(60f, ((RectTransform)Find("Game/Huds/IdleUI/MainPanel/Shop").transform).anchoredPosition.y);
		Player.Click("Game/Huds/IdleUI/MainPanel/Shop");
		Assert.Equal(1590f, ((RectTransform)Find("Game/Huds/Shop/Content").transform).sizeDelta.y);
		Assert.Equal(-60f, ((RectTransform)Find("Game/Huds/Shop/Wrap").transform).anchoredPosition.y);
	}

	[Fact]
	public void TheGaugeFillsAndColoursTheRightOctagonOnlyWhenFull()
	{
		Start();
		ProgressGauge gauge = Find("Game/Huds/Hud/ProgressGauge").GetComponent<ProgressGauge>();
		Image right = ImageAt("Game/Huds/Hud/ProgressGauge/RightOctagon"), front = ImageAt("Game/Huds/Hud/ProgressGauge/FrontBar");
		Image back = ImageAt("Game/Huds/Hud/ProgressGauge/BackBar");
		// The front bar starts in the Pattern1 colour, the same E7C562 that Constant.GetColor
		// gives.
		Assert.Equal("E7C562", ColorUtility.ToHtmlStringRGB(front.color));
		gauge.Progress(2, 3);
		// The right octagon keeps the back colour until progress is full (3 of 3), then takes the
		// front colour.
		Assert.Equal(back.color, right.color);
		Assert.Equal(2 / 3f, front.fillAmount, 3);
		gauge.Progress(3, 3);
		Assert.Equal(front.color, right.color);
		gauge.SetColor("Pattern8");
		Assert.Equal("264BC8", ColorUtility.ToHtmlStringRGB(ImageAt("Game/Huds/Hud/ProgressGauge/LeftOctagon").color));
		// Level 999 has no next level to show and starts with an empty bar.
		gauge.Setup(999, "Pattern1");
		Assert.Equal(string.Empty, TextAt("Game/Huds/Hud/ProgressGauge/NextLevel"));
		Assert.Equal(0f, front.fillAmount);
	}

	[Fact]
	public void InputIsFlatWithin25DegreesOrAlwaysInAutoMode()
	{
		Start();
		InputManager input = GameManager.GetInstance().GetInputManager();
		Assert.True(input.IsFlat());
		// A 30° pitch is beyond 25°, so input is not flat. Setting the private play mode to Auto
		// makes it flat anyway.
		Input.gyro.attitude = Quaternion.Euler(30, 0, 0);
		try {
			Assert.False(input.IsFlat());
			typeof(InputManager).GetField("m_PlayMode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(input, Constant.PlayMode.Auto);
			Assert.True(input.IsFlat());
		} finally {
			// Input.gyro is static, so the attitude is put back to identity for the tests that
			// follow.
			Input.gyro.attitude = Quaternion.identity;
		}
	}
}
