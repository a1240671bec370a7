using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's saved data: one record, written as JSON by JsonUtility to
/// Application.persistentDataPath/UserData.json. Load reads it, Save writes it.
/// </summary>
public class UserDataUtil
{
	[Serializable]
	public class UserAchievement
	{
		public int id;
		public bool bClear;
		public int clearedAt;
	}

	[Serializable]
	class UserData
	{
		public int level = Constant.MIN_LEVEL;
		public int playerId = 1;
		public int crystalNum;
		public int score;
		public List<int> gotCrystals = new List<int>();   // platform indices of the current level
		public int playCount;
		public int lossesNum;
		public int lastAdsCompletedAt;
		public int consecutiveDays;
		public int lastPlayedDay;                          // days since 1970-01-01
		public int shopCheckedAt;
		public int lastAchievementAt;
		// Achievement 1 is the starting skin, so it starts cleared.
		public List<UserAchievement> achievements = new List<UserAchievement> { new UserAchievement { id = 1, bClear = true } };
	}

	static UserData s_Data = new UserData();

	static string FilePath()
	{
		return Path.Combine(Application.persistentDataPath, "UserData.json");
	}

	public static void Load()
	{
		s_Data = File.Exists(FilePath()) ? JsonUtility.FromJson<UserData>(File.ReadAllText(FilePath())) : new UserData();
	}

	public static void Save()
	{
		File.WriteAllText(FilePath(), JsonUtility.ToJson(s_Data));
	}

	public static void ResetAll()
	{
		s_Data = new UserData();
	}

	public static int UnixTimestamp()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	public static int GetCurrentLevel() { return s_Data.level; }

	/// <summary>
	/// Moving to another level forgets the crystals got on the last one.
	/// </summary>
	public static void SetCurrentLevel(int level)
	{
		if (level != s_Data.level) {
			s_Data.gotCrystals.Clear();
		}
		s_Data.level = level;
	}

	public static int GetPlayerId() { return s_Data.playerId; }
	public static void SetPlayerId(int playerId) { s_Data.playerId = playerId; }

	public static int GetCrystalNum() { return s_Data.crystalNum; }
	public static void SetCrystalNum(int crystalNum) { s_Data.crystalNum = crystalNum; }

	public static void AddGotCrystal(int shapeIndex) { s_Data.gotCrystals.Add(shapeIndex); }
	public static bool HasGotCrystal(int shapeIndex) { return s_Data.gotCrystals.Contains(shapeIndex); }

	public static int GetScore() { return s_Data.score; }
	public static void SetScore(int score) { s_Data.score = score; }
	public static void IncrementScore() { s_Data.score++; }

	public static int GetPlayCount() { return s_Data.playCount; }
	public static void IncrementPlayCount() { s_Data.playCount++; }

	public static int GetLossesNum() { return s_Data.lossesNum; }
	public static void IncrementLossesNum() { s_Data.lossesNum++; }
	public static void ResetLossesNum() { s_Data.lossesNum = 0; }

	public static int GetLastAdsCompletedAt() { return s_Data.lastAdsCompletedAt; }
	public static void RefreshLastAdsCompletedAt() { s_Data.lastAdsCompletedAt = UnixTimestamp(); }

	public static int GetConsecutiveDays() { return s_Data.consecutiveDays; }

	/// <summary>
	/// The same day leaves the count, the next day adds one, and a later day or the first play
	/// starts again from 1.
	/// </summary>
	public static void UpdateConsecutiveDays()
	{
		int today = (int)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalDays;
		if (today == s_Data.lastPlayedDay) {
			return;
		}
		s_Data.consecutiveDays = (today == s_Data.lastPlayedDay + 1) ? s_Data.consecutiveDays + 1 : 1;
		s_Data.lastPlayedDay = today;
	}

	public static int GetShopCheckedAt() { return s_Data.shopCheckedAt; }
	public static void UpdateShopCheckedAt() { s_Data.shopCheckedAt = UnixTimestamp(); }

	public static int GetLastAchievementAt() { return s_Data.lastAchievementAt; }
	public static void UpdateLastAchievementAt() { s_Data.lastAchievementAt = UnixTimestamp(); }

	/// <summary>
	/// The saved record of one achievement; an uncleared one is added when absent, so changes made
	/// to it are saved.
	/// </summary>
	public static UserAchievement GetUserAchievement(int achievementId)
	{
		UserAchievement userAchievement = s_Data.achievements.Find(a => a.id == achievementId);
		if (userAchievement == null) {
			userAchievement = new UserAchievement { id = achievementId };
			s_Data.achievements.Add(userAchievement);
		}
		return userAchievement;
	}
}
