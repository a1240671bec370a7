/*
 * Runs the entry work of each game state: ChangeState stores the new state, then starts or stops
 * input, the player and effects, and records play count, score, level, losses and ad times in
 * UserDataUtil, mostly saving at once. Reset, Continue and Interstitial go straight on by calling
 * ChangeState again, so entering Interstitial passes through Reset to WaitingToStart within one
 * call. Clear and Dead set m_bCleared, which Result and Interstitial read afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameManager's state machine: what each state does on entry.
/// </summary>
public partial class GameManager
{
	/// <summary>
	/// Called from the Android side after a purchase: the saved crystal count is shown again.
	/// </summary>
	public void netCoinChange(string str)
	{
		scriptInfo.hud.SetCrystalNum(UserDataUtil.GetCrystalNum());
	}

	private void ChangeState(GameState nextState)
	{
		// The state is set before the switch, so a nested call overwrites it. For example, after
		// entering Interstitial, state ends as WaitingToStart.
		state = nextState;

		switch(state)
		{
		case GameState.Reset:
			viewInfo.result.SetActive(false);
			Reset();
			ChangeState(GameState.WaitingToStart);
			break;
		case GameState.WaitingToStart:
			m_bStartClicked = false;
			viewInfo.tapToStart.SetActive(true);
			// The swipe hint shows on the first wait only (m_bNotification).
			waitTime = 0;
			break;
		case GameState.Playing:
			viewInfo.tapToStart.SetActive(false);
			scriptInfo.idleUI.Hide();
			scriptInfo.hud.PlayFadeoutNotificationMessage();
			viewInfo.player.GetComponent<Rigidbody>().isKinematic = false;
			scriptInfo.inputManager.Resume();
			scriptInfo.playerControl.Play();
			UserDataUtil.IncrementPlayCount();
			UserDataUtil.UpdateConsecutiveDays();
			UserDataUtil.Save();
			break;
		case GameState.Clear:
			waitTime = 0;
			m_bCleared = true;
			scriptInfo.inputManager.Pause();
			scriptInfo.playerControl.Stop();
			viewInfo.goalParticle.gameObject.SetActive(true);
			viewInfo.goalParticle.transform.position = scriptInfo.stage.GetGoalPosition();
			viewInfo.goalParticle.Play();
			HapticManager.Play(HapticManager.Type.Success);
			// SetCurrentLevel also empties the got-crystal list when the level changes. For
			// example, an m_Level of 5 stores 6 and forgets level 5's crystals.
			UserDataUtil.SetCurrentLevel(m_Level + 1);
			UserDataUtil.Save();
			break;
		case GameState.Dead:
			waitTime = 0;
			m_bCleared = false;
			scriptInfo.inputManager.Pause();
			scriptInfo.playerControl.Stop();
			// Kept for a continue, which restores it.
			m_TempScore = UserDataUtil.GetScore();
			UserDataUtil.SetScore(0);
			UserDataUtil.IncrementLossesNum();
			HapticManager.Play(HapticManager.Type.Error);
			UserDataUtil.Save();
			break;
		case GameState.Result:
			m_bStartClicked = false;
			viewInfo.result.SetActive(true);
			List<Constant.AchievementData> newlyCleared = AchievementUtil.UpdateAchievement();
			// Only the first newly cleared achievement gets the unlock popup, though the Save
			// below writes the updated data.
			if(newlyCleared.Count > 0)
			{
				scriptInfo.unlockPopup.Play(newlyCleared[0].id);
			}
			UserDataUtil.Save();
			scriptInfo.resultControl.Show(m_bCleared, Module.isRewardLoaded("reward"));
			break;
		case GameState.Interstitial:
			if(m_bCleared)
			{
				Module.isAdShowWin();
			}
			else
			{
				Module.isAdShowFailed();
			}
			UserDataUtil.ResetLossesNum();
			UserDataUtil.RefreshLastAdsCompletedAt();
			UserDataUtil.Save();
			ChangeState(GameState.Reset);
			break;
		case GameState.RewardAdsContinue:
			// The reward has come: the Android message pressed continue.
			ContinueAfterReward();
			break;
		case GameState.Continue:
			viewInfo.result.SetActive(false);
			// Unlike the Reset state, this passes the stage's current index to Reset.
			Reset(scriptInfo.stage.GetCurrentIndex());
			ChangeState(GameState.WaitingToStart);
			break;
		}
	}
}
