/*
 * Checks the profile's parts directly in the test process: saving and loading through files,
 * energy spending, key passes, and action costs. TestLevel.UseNewProfile supplies a fresh profile
 * wherever files or the current level are involved. Levels are looked up by name through
 * LevelsDataManager, which also groups them into stations.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.PersistanceScripts;
using Assets.Scripts.Settings;
using Xunit;

/// <summary>
/// The saved profile: levels, energy and key passes, and the rules that spend them.
/// </summary>
public class ProfileTests
{
    [Fact]
    public void ProfileIsSavedAndLoadedBack()
    {
        var profile = TestLevel.UseNewProfile();
        profile.LevelsDataManager.LevelsData[0].Completed = true;
        profile.LevelsDataManager.LevelsData[1].Unlocked = true;
        profile.EnergyData.SpendEnergy(3);
        profile.KeyPassData.AddKeyPass();
        profile.HintsCount = 2;
        profile.SaveToFile();

        // LoadFromFileOrDefault reads back the file that SaveToFile just wrote.
        var loaded = ProfileData.LoadFromFileOrDefault();

        Assert.True(loaded.LevelsDataManager.GetLevelData("Airlock_1").Completed);
        // The lowercase name still finds Airlock_2, so lookups by name ignore case.
        Assert.True(loaded.LevelsDataManager.GetLevelData("airlock_2").Unlocked);
        Assert.False(loaded.LevelsDataManager.GetLevelData("Engineering_1").Unlocked);
        Assert.Equal(LevelFinishType.LastInSegment, loaded.LevelsDataManager.GetLevelData("Airlock_2").LevelFinishType);
        Assert.Equal(LevelFinishType.LastInGame, loaded.LevelsDataManager.GetLevelData("Engineering_1").LevelFinishType);
        // Stations hold the same level objects as LevelsData, so a change made through either is
        // seen by both.
        Assert.Same(loaded.LevelsDataManager.LevelsData[1], loaded.LevelsDataManager.LevelStations[0][1]);
        // Spending 3 of a new profile's 10 charges leaves 7.
        Assert.Equal(7, loaded.EnergyData.EnergyLevel);
        Assert.Equal(1, loaded.KeyPassData.KeyPassesCount);
        Assert.Equal(2, loaded.HintsCount);
        // Airlock_1 is completed, so the first incomplete level is Airlock_2.
        Assert.Equal("Airlock_2", loaded.LevelsDataManager.GetFirstIncompleteLevel().Name);

        // A file that is not there yet reads as no profile.
        Assert.Null(DataFilesManager.LoadFromFile<ProfileData>(GameDataParameters.ProfileSaveFilePath + ".missing"));
    }

    [Fact]
    public void EnergyIsSpentOnlyWhenAffordableAndRefillsUpToTheMaximum()
    {
        var energy = new EnergyData();
        Assert.True(energy.IsFull);

        // Spending all but one charge succeeds. Asking for 2 with only 1 left fails and leaves the
        // level at 1.
        Assert.True(energy.SpendEnergy(energy.MaxBatteryCharge - 1));
        Assert.False(energy.SpendEnergy(2));
        Assert.Equal(1, energy.EnergyLevel);

        // 1 + 5 gives 6.
        energy.AddEnergy(5);
        Assert.Equal(6, energy.EnergyLevel);
        energy.AddEnergy(100, canExceed: true);
        Assert.Equal(energy.MaxBatteryCharge, energy.EnergyLevel);
    }

    [Fact]
    public void KeyPassesUnlockSectionsInOrder()
    {
        var keyPasses = new KeyPassData();
        keyPasses.AddKeyPass();
        // One pass is short of the 2 asked for, so nothing unlocks. With three passes the unlock
        // succeeds and leaves 3 - 2 = 1.
        Assert.False(keyPasses.UnlockNextSection(2));
        Assert.False(keyPasses.IsSectionUnlocked(1));

        keyPasses.AddKeyPass();
        keyPasses.AddKeyPass();
        Assert.True(keyPasses.UnlockNextSection(2));
        Assert.Equal(1, keyPasses.KeyPassesCount);
        Assert.True(keyPasses.IsSectionUnlocked(1));
        Assert.False(keyPasses.IsSectionUnlocked(2));
    }

    [Fact]
    public void ActionCostsFollowTheProfileAndTheCurrentLevel()
    {
        var profile = TestLevel.UseNewProfile();
        // Costs read GameData.CurrentLevelData, so the current level must be named before any cost
        // is asked for.
        GameData.CurrentLevelName = "Airlock_1";

        Assert.Equal(1, UserActionCostParameters.GetCostOfAction(UserActionType.Restart));
        Assert.Equal(5, UserActionCostParameters.GetCostOfAction(UserActionType.SkipLevel));
        Assert.Equal(5, UserActionCostParameters.GetCostOfAction(UserActionType.SmallHint));
        Assert.Equal(-1, UserActionCostParameters.GetCostOfAction(UserActionType.FullHint));
        Assert.Equal(1, UserActionCostParameters.GetCostOfAction(UserActionType.LevelSelected));

        // The three settings change together, so the zero costs below show their combined effect,
        // not which setting frees which action.
        profile.AdsDisabled = true;
        GameData.CurrentLevelData.HintsUsed = 1;
        GameData.CurrentLevelData.Skipped = true;
        Assert.Equal(0, UserActionCostParameters.GetCostOfAction(UserActionType.Restart));
        Assert.Equal(0, UserActionCostParameters.GetCostOfAction(UserActionType.UndoMove));
        Assert.Equal(0, UserActionCostParameters.GetCostOfAction(UserActionType.SkipLevel));
        Assert.Equal(0, UserActionCostParameters.GetCostOfAction(UserActionType.SmallHint));
        Assert.Equal(5, UserActionCostParameters.GetCostOfAction(UserActionType.MediumHint));
    }
}
