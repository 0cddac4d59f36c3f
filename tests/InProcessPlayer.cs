using Assets.Scripts.GameState.Persistance;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player's scenes and commands run in the test's own process, for what a test must reach
/// inside a run: single frames, and the calls only a test may make (the store paying).
/// </summary>
public static class InProcessPlayer
{
    public static void Start(System.Action<ProfileData> change = null)
    {
        Engine.Reset();
        TestLevel.UseFreshDataFolder();
        var profile = new ProfileData(LevelsProvider.GetLevelsSegments());
        if (change != null) change(profile);
        profile.SaveToFile();
        GameData.ProfileData = profile;
        Prefabs.Register();
        Scenes.Register();
        SceneManager.LoadNow("LogoSplash");
        Program.Run(1);
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Execute(command);
    }

    public static string Show(string name)
    {
        return Program.Show(Program.Find(name).transform);
    }
}
