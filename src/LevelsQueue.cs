/*
 * Cycles through the text assets under Resources/Levels, which the static constructor loads once,
 * using one shared current index.
 */
using UnityEngine;

public static class LevelsQueue
{
    private static readonly TextAsset[] _levels;
    private static int _current;

    static LevelsQueue()
    {
        _levels = Resources.LoadAll<TextAsset>("Levels/");
    }

    public static string GetNextLevel()
    {
        // The index is incremented before it is read, so from the start value 0 the first call
        // returns index 1, and after the last asset it wraps to 0.
        _current++;
        if (_current == _levels.Length)
            _current = 0;
        return _levels[_current].text;
    }

    public static string GetCurrentLevel()
    {
        return _levels[_current].text;
    }

    public static string GetCurrentLevelName()
    {
        return _levels[_current].name;
    }
}
