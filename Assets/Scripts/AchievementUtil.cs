/*
 * Checks achievement conditions against the player's counters and reports on them.
 * UpdateAchievement walks Constant.ACHIEVEMENT_DATA_LIST and asks CanClear about each entry not
 * yet cleared. It stamps the newly met ones and records the time of the latest clear, which HasNew
 * compares with the time the shop was last checked. GetDescription and GetProgress turn an entry's
 * condition and param1 into display text, reading the same counters that CanClear uses.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementUtil : MonoBehaviour
{
    /// <summary>
    /// Returns only the entries cleared by this call, in list order. Entries already cleared are
    /// skipped before CanClear runs, so a repeat call with unchanged counters returns an empty list
    /// and leaves the last-achievement time alone.
    /// </summary>
    public static List<Constant.AchievementData> UpdateAchievement()
    {
        var addedDatas = new List<Constant.AchievementData>();
        foreach (var data in Constant.ACHIEVEMENT_DATA_LIST)
        {
            var userAchievement = UserDataUtil.GetUserAchievement(data.id);
            if (false == userAchievement.bClear && CanClear(data.id))
            {
                userAchievement.bClear = true;
                userAchievement.clearedAt = UserDataUtil.UnixTimestamp();
                addedDatas.Add(data);
            }
        }

        if (addedDatas.Count > 0)
        {
            UserDataUtil.UpdateLastAchievementAt();
        }

        return addedDatas;
    }

    public static bool IsCleared(int achievementId)
    {
        var userAchievement = UserDataUtil.GetUserAchievement(achievementId);
        return userAchievement.bClear;
    }

    public static bool HasNew()
    {
        // True only when the latest clear time is strictly later than the last shop check; equal
        // times count as nothing new.
        return UserDataUtil.GetLastAchievementAt() > UserDataUtil.GetShopCheckedAt();
    }

    /// <summary>
    /// An unknown id, the None condition and any unlisted condition all yield an empty string.
    /// </summary>
    public static string GetDescription(int achievementId)
    {
        var data = Constant.GetAchievementData(achievementId);
        if (false == data.HasValue)
        {
            return string.Empty;
        }

        switch (data.Value.condition)
        {
            case Constant.AchievementCondition.None:
                Debug.LogError("Invalid Achievement condition None.");
                return string.Empty;
            
            case Constant.AchievementCondition.PickupXGems:
                return string.Format("Pick up {0} gems", data.Value.param1);

            case Constant.AchievementCondition.PlayXDays:
                return  string.Format("Play {0} days in a row", data.Value.param1);

            case Constant.AchievementCondition.PlayXGames:
                return string.Format("Play {0} games", data.Value.param1);
        }

        return string.Empty;
    }

    public static string GetProgress(int achievementId)
    {
        var data = Constant.GetAchievementData(achievementId);
        if (false == data.HasValue)
        {
            return string.Empty;
        }

        switch (data.Value.condition)
        {
            case Constant.AchievementCondition.None:
                Debug.LogError("Invalid Achievement condition None.");
                return string.Empty;
            
            // Shows the current count against the target: 7 gems for id 12 (param1 15) gives
            // "7/15". The count is not capped, so it can exceed the target.
            case Constant.AchievementCondition.PickupXGems:
                return string.Format("{0}/{1}", UserDataUtil.GetCrystalNum(), data.Value.param1);

            case Constant.AchievementCondition.PlayXDays:
                return  string.Format("{0}/{1}", UserDataUtil.GetConsecutiveDays(), data.Value.param1);

            case Constant.AchievementCondition.PlayXGames:
                return string.Format("{0}/{1}", UserDataUtil.GetPlayCount(), data.Value.param1);
        }

        return string.Empty;
    }

    /// <summary>
    /// Unknown ids and the None condition never clear. The list holds one None entry (id 1), which
    /// starts cleared, so UpdateAchievement never asks about it.
    /// </summary>
    private static bool CanClear(int achievementId)
    {
        var data = Constant.GetAchievementData(achievementId);
        if (false == data.HasValue)
        {
            return false;
        }

        switch (data.Value.condition)
        {
            case Constant.AchievementCondition.None:
                Debug.LogError("Invalid Achievement condition None.");
                return false;
            
            // Met at or above the threshold: 30 gems clears ids 11, 12 and 13 (5, 15, 30) but not
            // 14 (50).
            case Constant.AchievementCondition.PickupXGems:
                return UserDataUtil.GetCrystalNum() >= data.Value.param1;

            case Constant.AchievementCondition.PlayXDays:
                return  UserDataUtil.GetConsecutiveDays() >= data.Value.param1;

            case Constant.AchievementCondition.PlayXGames:
                return UserDataUtil.GetPlayCount() >= data.Value.param1;
        }

        return false;
    }
}
