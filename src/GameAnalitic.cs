/*
 * Sends Unity Analytics custom events for battery recharges, quick charges, level completion,
 * skips, restarts, hints, undo moves and section unlocks. Each method builds a parameter
 * dictionary, mostly keyed by the last played level index from GameData, and passes it with an
 * event name to Analytics.CustomEvent. The event and parameter names are the strings that appear
 * in the analytics reports, so changing them splits the data.
 */
using Assets.Scripts.Enumerators;
using System.Collections.Generic;
using UnityEngine.Analytics;

public static class GameAnalitic
{
    /// <summary>
    /// Public and static, so any code can change it; UndoMove reports it only when above zero and
    /// does not reset it.
    /// </summary>
    public static int UndoCounter = 0;

    public static void BatteryLoad(float timeBetweenLoadedBattery)
    {
        string key = "Doładowanie baterii";
        Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "Last level played", GameData.LastLevelDataIndex },
            { "Time since last recharge", timeBetweenLoadedBattery }
        };
        Analytics.CustomEvent(key, values);
    }


    public static void QuickCharge()
    {
        string key = "Quick charge";
        Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "Last level played", GameData.LastLevelDataIndex },
            { "Connection", AdsManager.Instance._connectionAvailable },
        };
        Analytics.CustomEvent(key, values);
    }

    public static void LevelComplete(float hintType)
    {
        string key = "Level complete";
        Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "Nr lvl",GameData.LastLevelDataIndex },
            { "Hint type",hintType },
            { "Comlete again",GameData.CurrentLevelData.Completed}
        };
        Analytics.CustomEvent(key, values);
    }

    public static void LevelSkip(int restartCount)
    {
        string key = "Level skip";
        Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "Nr lvl",GameData.LastLevelDataIndex },
            { "Number of restart befor skip",restartCount}
        };
        Analytics.CustomEvent(key, values);
    }

    public static void ReloadLevel(int stepCount,int undoCount)
    {
        string key = "Restart poziomu";
        Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "Nr lvl",GameData.LastLevelDataIndex },
            { "Number of moves",stepCount },
            {"Number of undo move before restart",undoCount }
        };
        Analytics.CustomEvent(key, values);

    }

    public static void UsedHint(UserActionType hintsType)
    {
        string key = "Use hint";
        Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "Nr lvl",GameData.LastLevelDataIndex },
            { "Hint type", hintsType},
        };
        Analytics.CustomEvent(key, values);
    }

    public static void UndoMove()
    {
        // Nothing is sent while the counter is zero or negative.
        if (UndoCounter > 0)
        {
            string key = "Undo move";
            Dictionary<string, object> values = new Dictionary<string, object>
            {
                { "Nr lvl",GameData.LastLevelDataIndex},
                { "Undo move in arrow", UndoCounter}
            };
            Analytics.CustomEvent(key, values);
        }
    }

    public static void SectionsUnlock()
    {
        string key = "Sections unlock";
        Dictionary<string, object> values = new Dictionary<string, object>
        {
                { "Sections",GameData.ProfileData.KeyPassData.UnlockedSectionsCount},
                { "Keypass",GameData.ProfileData.KeyPassData.KeyPassesCount}
        };
        Analytics.CustomEvent(key, values);
    }




}
