/*
 * Holds game-wide constant data and lookups: the achievement table with its lookup by id,
 * per-level trophy values by difficulty, and level-id and difficulty-name helpers. It also holds
 * the reference screen size, timing values and a cached map from material type to color.
 * Everything is static, and only COLOR_MAP changes at run time, filled on demand by GetColor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constant : MonoBehaviour
{
    /// <summary>
    /// One achievement. Condition and param1 set what must be reached, so PlayXGames with param1 15
    /// needs 15 games. PlayerId names the ball skin, whose sprite AchievementCell loads from
    /// UI/Ball/{playerId}.
    /// </summary>
    public struct AchievementData
    {
        public int id;
        public int playerId;
        public AchievementCondition condition;
        public int param1;

        private AchievementData(int id, int playerId, AchievementCondition condition, int param1)
        {
            this.id = id;
            this.playerId = playerId;
            this.condition = condition;
            this.param1 = param1;
        }
    }

    /// <summary>
    /// Trophy values for one level, one per difficulty; GetTrophyRecord picks the field.
    /// </summary>
    public struct TrophyRecord
    {
        public int normal;
        public int hard;
        public int expert;
    }

    public enum PlayMode
    {
        Swipe,
        Gyro,
        Auto,
    }

    public enum AchievementCondition
    {
        None = 0,
        PickupXGems = 1,
        PlayXGames = 2,
        PlayXDays = 3,
    }

    /// <summary>
    /// Reference portrait resolution of 640 by 1136. CameraControl swaps the two for landscape and
    /// fits the camera to their ratio.
    /// </summary>
    public const int  FIX_WIDTH = 640;
    public const int  FIX_HEIGHT = 1136;

    public const int  MIN_LEVEL = 1;
    /// <summary>
    /// MAX_LEVEL below 1000 keeps the ids from GetLevelId apart across difficulties.
    /// </summary>
    public const int  MAX_LEVEL = 999;
    public const int  INITIAL_BALL_NUM = 15;

    /// <summary>
    /// Player start position, 0.4 above the origin on y.
    /// </summary>
    public static readonly Vector3 INIT_PLAYER_POS = new Vector3(0, 0.4f, 0);

    /// <summary>
    /// Durations in seconds: 120, 600, 7200 and 86400.
    /// </summary>
    public const int  RECOVERY_SECONDS = 60 * 2;
    public const int  UNLOCK_SECONDS = 60 * 10;
    public const int  RESET_BALL_SECONDS = 60 * 60 * 2;
    public const int  NOTIFICATION_SECONDS = 60 * 60 * 24;
    public const int  MAX_ELAPSED_TIME = 99999;

    /// <summary>
    /// Ids group by condition through their tens digit: 1x for gems, 2x for games, 3x for days.
    /// Within each group a higher id has a higher threshold. List order is not id order:
    /// UpdateAchievement and the screenshot tool both walk it in this order, and GetAchievementData
    /// returns the first entry whose id matches.
    /// </summary>
    public static readonly List<AchievementData> ACHIEVEMENT_DATA_LIST = new List<AchievementData> {
        new AchievementData{         id=1, playerId=  1, condition=AchievementCondition.None,       param1=  0 },
        new AchievementData{         id=21, playerId=  111, condition=AchievementCondition.PlayXGames,       param1=  3 },
        new AchievementData{         id=11, playerId=  113, condition=AchievementCondition.PickupXGems,       param1=  5 },
        new AchievementData{         id=22, playerId=  112, condition=AchievementCondition.PlayXGames,       param1=  15 },
        new AchievementData{         id=23, playerId=  115, condition=AchievementCondition.PlayXGames,       param1=  25 },
        new AchievementData{         id=12, playerId=  116, condition=AchievementCondition.PickupXGems,       param1=  15 },
        new AchievementData{         id=31, playerId=  212, condition=AchievementCondition.PlayXDays,       param1=  2 },
        new AchievementData{         id=32, playerId=  213, condition=AchievementCondition.PlayXDays,       param1=  3 },
        new AchievementData{         id=33, playerId=  215, condition=AchievementCondition.PlayXDays,       param1=  7 },
        new AchievementData{         id=13, playerId=  114, condition=AchievementCondition.PickupXGems,       param1=  30 },
        new AchievementData{         id=14, playerId=  126, condition=AchievementCondition.PickupXGems,       param1=  50 },
        new AchievementData{         id=15, playerId=  125, condition=AchievementCondition.PickupXGems,       param1=  100 },
        new AchievementData{         id=16, playerId=  124, condition=AchievementCondition.PickupXGems,       param1=  200 },
        new AchievementData{         id=24, playerId=  401, condition=AchievementCondition.PlayXGames,       param1=  100 },
        new AchievementData{         id=17, playerId=  301, condition=AchievementCondition.PickupXGems,       param1=  300 },
        new AchievementData{         id=25, playerId=  127, condition=AchievementCondition.PlayXGames,       param1=  500 },
        new AchievementData{         id=18, playerId=  211, condition=AchievementCondition.PickupXGems,       param1=  500 },
        new AchievementData{         id=26, playerId=  214, condition=AchievementCondition.PlayXGames,       param1=  1000 },
    };

    /// <summary>
    /// A linear scan that returns a copy of the first match, or null for an unknown id, so callers
    /// check HasValue before reading Value.
    /// </summary>
    public static System.Nullable<AchievementData> GetAchievementData(int id)
    {
        foreach (var d in ACHIEVEMENT_DATA_LIST)
        {
            if (d.id == id)
            {
                return d;
            }
        }

        return null;
    }

    /// <summary>
    /// Packs difficulty into the thousands: with a difficulty whose int value is 2, level 12 gives
    /// 2012. Levels up to MAX_LEVEL never reach the next thousand.
    /// </summary>
    public static int GetLevelId(int level, Difficulty difficulty)
    {
        return level + ((int)difficulty * 1000);
    }

    /// <summary>
    /// Display label per difficulty; Normal and any value not listed fall through to NORMAL.
    /// </summary>
    public static string GetDifficultyName(Difficulty difficulty)
    {
        switch (difficulty)
        {
            case Difficulty.Hard:   return "EXPERT";
            case Difficulty.Expert: return "EXPERT45°";
            case Difficulty.Normal:
            default:                return "NORMAL";
        }
    }

    /// <summary>
    /// Levels without an entry, meaning anything outside 1–30, get a fixed 10000, and unlisted
    /// difficulties read the normal value. For example, level 10 on Hard returns 14800.
    /// </summary>
    public static int GetTrophyRecord(int level, Difficulty difficulty)
    {
        if (false == TROPHY_TIME_DICT.ContainsKey(level))
        {
            return 10000;
        }

        var record = TROPHY_TIME_DICT[level];
        switch (difficulty)
        {
            case Difficulty.Hard:   return record.hard;
            case Difficulty.Expert: return record.expert;
            case Difficulty.Normal:
            default:                return record.normal;
        }
    }

    /// <summary>
    /// Keyed by level 1–30; in every entry normal is above hard and hard is above expert.
    /// </summary>
    public static readonly Dictionary<int, TrophyRecord> TROPHY_TIME_DICT = new Dictionary<int, TrophyRecord>{
        {1,  new TrophyRecord{normal=1500, hard=1100, expert=1000}},
        {2,  new TrophyRecord{normal=3800, hard=2900, expert=2700}},
        {3,  new TrophyRecord{normal=3400, hard=2100, expert=1900}},
        {4,  new TrophyRecord{normal=3500, hard=2900, expert=2700}},
        {5,  new TrophyRecord{normal=6500, hard=4500, expert=4100}},
        {6,  new TrophyRecord{normal=5300, hard=4200, expert=3800}},
        {7,  new TrophyRecord{normal=3700, hard=3100, expert=2900}},
        {8,  new TrophyRecord{normal=3500, hard=2500, expert=2300}},
        {9,  new TrophyRecord{normal=6000, hard=5100, expert=4700}},
        {10, new TrophyRecord{normal=22600, hard=14800, expert=13500}},
        {11, new TrophyRecord{normal=5400, hard=4200, expert=3800}},
        {12, new TrophyRecord{normal=8400, hard=6800, expert=6100}},
        {13, new TrophyRecord{normal=7400, hard=4900, expert=4400}},
        {14, new TrophyRecord{normal=14800, hard=12500, expert=11400}},
        {15, new TrophyRecord{normal=1800, hard=1400, expert=1300}},
        {16, new TrophyRecord{normal=2300, hard=1800, expert=1700}},
        {17, new TrophyRecord{normal=2900, hard=2500, expert=2300}},
        {18, new TrophyRecord{normal=6200, hard=4100, expert=3700}},
        {19, new TrophyRecord{normal=5900, hard=5000, expert=4500}},
        {20, new TrophyRecord{normal=15500, hard=10900, expert=9900}},
        {21, new TrophyRecord{normal=2500, hard=2100, expert=1900}},
        {22, new TrophyRecord{normal=4300, hard=3600, expert=3300}},
        {23, new TrophyRecord{normal=6900, hard=5800, expert=5300}},
        {24, new TrophyRecord{normal=5900, hard=4900, expert=4500}},
        {25, new TrophyRecord{normal=11400, hard=8200, expert=7400}},
        {26, new TrophyRecord{normal=3000, hard=2500, expert=2300}},
        {27, new TrophyRecord{normal=2500, hard=2100, expert=1900}},
        {28, new TrophyRecord{normal=4700, hard=3900, expert=3600}},
        {29, new TrophyRecord{normal=7800, hard=5600, expert=5100}},
        {30, new TrophyRecord{normal=11800, hard=10000, expert=9100}},
    };

    /// <summary>
    /// Filled lazily by GetColor and never cleared, so each material type is parsed once per run.
    /// </summary>
    static Dictionary<string, Color> COLOR_MAP = new Dictionary<string, Color>();
    /// <summary>
    /// Returns the cached color if present. Otherwise it picks a hex string by material type, with
    /// every unlisted type sharing the default, then parses it into color and caches the result.
    /// </summary>
    public static Color GetColor(string materialType)
    {
        if (COLOR_MAP.ContainsKey(materialType))
        {
            return COLOR_MAP[materialType];
        }

        Color color;
        switch (materialType)
        {
            case "Pattern1":    ColorUtility.TryParseHtmlString("#E7C562",out color); break;
            case "Pattern2":    ColorUtility.TryParseHtmlString("#C3C3C3",out color); break;
            case "Pattern3":    ColorUtility.TryParseHtmlString("#4C247F",out color); break;
            case "Pattern4":    ColorUtility.TryParseHtmlString("#ED9E9A",out color); break;
            case "Pattern5":    ColorUtility.TryParseHtmlString("#DD935E",out color); break;
            case "Pattern6":    ColorUtility.TryParseHtmlString("#292929",out color); break;
            case "Pattern7":    ColorUtility.TryParseHtmlString("#8DB49E",out color); break;
            case "Pattern8":    ColorUtility.TryParseHtmlString("#264BC8",out color); break;
            case "Pattern9":    ColorUtility.TryParseHtmlString("#009CCC",out color); break;
            case "Pattern10":   ColorUtility.TryParseHtmlString("#32A48EFF",out color); break;
            case "Pattern11":   ColorUtility.TryParseHtmlString("#000000FF",out color); break;
            default:            ColorUtility.TryParseHtmlString("#3F646F",out color); break;
        }

        // Unknown types are cached under their own name, so a later call with the same name skips
        // the switch.
        COLOR_MAP[materialType] = color;

        return color;
    }

    static Dictionary<string, int> bg;
}
