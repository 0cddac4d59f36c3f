/*
 * Builds the level-select view from the profile's station data and moves the menu camera over it.
 * On Awake every child SpaceStationManager gets its station data and a running section offset, so
 * section ids are global across stations, and all sections are gathered into one array that a
 * global id indexes. Section unlock events from the stations mark the first level of that section
 * unlocked and refresh its room. The focus methods find the room of the first incomplete level and
 * move the camera to that room's height.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.GameState.Persistance;
using UnityEngine;

public class LevelSelectionManager : SingletonPerSceneMonoBehaviour<LevelSelectionManager>
{
    private SpaceStationManager[] _spaceStationManagers;
    private SpaceStationSectionBehaviour[] _spaceStationSectionsBehaviours;

    public ProfileData ProfileData { get { return GameData.ProfileData; } }
    public LevelsDataManager LevelsDataManager { get { return ProfileData.LevelsDataManager; } }

    protected override void Awake()
    {
        base.Awake();

        // Inactive children are included, and station i is paired with LevelStations[i] by
        // position, so child order must match the profile's station order.
        _spaceStationManagers = GetComponentsInChildren<SpaceStationManager>(true);
        _spaceStationSectionsBehaviours = new SpaceStationSectionBehaviour[0];
        // Running offset of global section ids: if station 0 has 3 sections they get ids 0 to 2,
        // and station 1 starts at 3.
        int sectionsStartId = 0;
        for (int i = 0; i < _spaceStationManagers.Length; i++)
        {
            _spaceStationManagers[i].Initialize(LevelsDataManager.LevelStations[i], i, sectionsStartId);
            _spaceStationManagers[i].NextSectionUnlocked += OnNextSectionUnlocked;
            _spaceStationSectionsBehaviours = _spaceStationSectionsBehaviours.Add(_spaceStationManagers[i].SpaceStationSections);
            sectionsStartId += _spaceStationManagers[i].SectionsCount;
        }
        // The profile is saved once every station has been initialized.
        ProfileData.SaveToFile();
    }

    private void OnNextSectionUnlocked(int sectionId)
    {
        // The flat array is indexed by the global id the event carries; this works because
        // sections were collected in the same station order used to build the offsets.
        var sectionBehaviour = _spaceStationSectionsBehaviours[sectionId];
        var nextRoomToUnlock = sectionBehaviour.LevelsData.First();
        // If the section yields no first level, nothing is unlocked.
        if (nextRoomToUnlock == null)
            return;
        nextRoomToUnlock.Unlocked = true;
        var roomBehaviour = GetLevelsRoomBehaviour(nextRoomToUnlock);
        if (roomBehaviour != null)
        {
            roomBehaviour.UpdateRoomState();
        }
    }

    public void InitialStationFocus()
    {
        // The first section of the first station is shown here with a fade, because
        // SpaceStationManager skips that section in its own unlock check for station 0.
        _spaceStationManagers.First().SpaceStationSections.First().ShowSectionInternals(immediately: false);
        var incompleteLevelsRoomPosition = GetIncompleteLevelsRoomPosition();
        GraphicDebugToolbox.DrawCross(incompleteLevelsRoomPosition, 5f, Color.magenta, 8f);
        // Only the room's y coordinate is used, so the camera moves vertically.
        MenuCameraManager.Instance.InitialStationFocus(incompleteLevelsRoomPosition.y, null);
    }

    public void SubsequentStationFocus()
    {
        // Same steps as InitialStationFocus, but the section appears without a fade and the camera
        // just moves to the height.
        _spaceStationManagers.First().SpaceStationSections.First().ShowSectionInternals(immediately: true);
        var incompleteLevelsRoomPosition = GetIncompleteLevelsRoomPosition();
        GraphicDebugToolbox.DrawCross(incompleteLevelsRoomPosition, 5f, Color.magenta, 8f);
        MenuCameraManager.Instance.MoveToYPosition(incompleteLevelsRoomPosition.y);
    }

    private Vector3 GetIncompleteLevelsRoomPosition()
    {
        var levelData = LevelsDataManager.GetFirstIncompleteLevel();
        var roomTransform = GetLevelsRoomTransform(levelData);
        return roomTransform.position;
    }

    private Transform GetLevelsRoomTransform(LevelData levelData)
    {
        var roomBehaviour = GetLevelsRoomBehaviour(levelData);
        // If no room holds the level, this falls back to the manager's own transform, so the
        // camera targets this object instead.
        var roomTransform = transform;
        if (roomBehaviour != null)
        {
            roomTransform = roomBehaviour.GetRoomTransform();
        }
        return roomTransform;
    }

    private SpaceStationRoomBehaviour GetLevelsRoomBehaviour(LevelData levelData)
    {
        SpaceStationRoomBehaviour result = null;
        for (int i = 0; i < _spaceStationManagers.Length; i++)
        {
            // The first station that owns a room for the level wins, and the result is null when
            // none does.
            result = _spaceStationManagers[i].GetLevelsRoomBehaviour(levelData);
            if (result != null)
                break;
        }
        return result;
    }
}
