/*
 * Binds the station rooms under this object to level data by index and turns room clicks into
 * level loads. PreInitialize must be called before Initialize to collect the rooms. A click is
 * ignored after a camera drag; otherwise the level loads for free when ads are disabled, or after
 * spending energy, with the ad popup shown if energy is short.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.Settings;
using UnityEngine;

public class SpaceStationRoomsManager : MonoBehaviour
{
    private SpaceStationRoomBehaviour[] _roomBehaviours;

    public int PreInitialize()
    {
        _roomBehaviours = GetComponentsInChildren<SpaceStationRoomBehaviour>(true);
        return _roomBehaviours.Length;
    }

    public void Initialize(LevelData[] levelsData)
    {
        for (int i = 0; i < _roomBehaviours.Length; ++i)
        {
            _roomBehaviours[i].Initialize(i < levelsData.Length ? levelsData[i] : null);
            _roomBehaviours[i].RoomClicked += OnRoomClicked;

            // Only the last room's level is marked, and only if a level exists for it: 5 rooms
            // with 5 levels marks levelsData[4], 5 rooms with 3 levels marks none.
            if (i < levelsData.Length && i == _roomBehaviours.Length - 1)
            {
                levelsData[i].LevelFinishType = LevelFinishType.LastInSegment;
            }
        }
    }

    private void OnRoomClicked(string levelName)
    {
        bool wasDragged = MenuCameraManager.Instance.WasDragged;

        if (wasDragged)
        {
            return;
        }

        if (GameData.ProfileData.AdsDisabled)
        {
            GameData.EnergyData.RaiseEnergyLevelChangedEvent();
            LevelsLoadingManager.LoadLevel(levelName);
            AudioManager.Instance.PlayButtonSound(ButtonSound.LevelSelect);
            return;
        }

        int energyCost = UserActionCostParameters.GetCostOfAction(UserActionType.LevelSelected);

        bool energyWasDeducted = GameData.EnergyData.SpendEnergy(energyCost);

        if (!energyWasDeducted)
        {
            AdsPopupBehaviour.Instance.ShowAdPopup();
        }
        else
        {
            GameData.EnergyData.RaiseEnergyLevelChangedEvent();
            LevelsLoadingManager.LoadLevel(levelName);
            AudioManager.Instance.PlayButtonSound(ButtonSound.LevelSelect);
        }
    }

    public SpaceStationRoomBehaviour GetLevelsRoomBehaviour(LevelData levelData)
    {
        SpaceStationRoomBehaviour roomBehaviour = null;

        for (int i = 0; i < _roomBehaviours.Length; ++i)
        {
            // Matches by reference and returns null when no room holds this level.
            if (_roomBehaviours[i].LevelData == levelData)
            {
                roomBehaviour = _roomBehaviours[i];
                break;
            }
        }

        return roomBehaviour;
    }
}
