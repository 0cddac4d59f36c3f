/*
 * Sets up one station of the level-select view. Initialize splits the station's levels across its
 * child sections in order and gives each section a global id from the offset the caller passes. It
 * also shows the sections that the profile's key passes already unlock. After that it listens for
 * key-pass changes and re-checks unlocks with a fade, forwards each section's unlock event to its
 * own subscribers, and answers room lookups by searching its sections in order.
 */
using System;
using Assets.Scripts.Enumerators;
using Assets.Scripts.Extensions;
using Assets.Scripts.GameState.Persistance;
using UnityEngine;

public class SpaceStationManager : MonoBehaviour
{
    [HideInInspector] public int SectionsCount;
    [HideInInspector] public SpaceStationSectionBehaviour[] SpaceStationSections;
    private StationData _stationData;
    private int _totalRoomsCount;

    public event Action<int> NextSectionUnlocked;

    public void Initialize(StationData stationData, int stationId, int sectionsStartId)
    {
        SpaceStationSections = GetComponentsInChildren<SpaceStationSectionBehaviour>();
        SectionsCount = SpaceStationSections.Length;
        _stationData = stationData;
        // This subscription is removed again in OnDestroy.
        GameData.ProfileData.KeyPassData.KeyPassAmountChanged += OnKeyPassAmountChanged;
        {
            int numberOfRooms;
            for (int i = 0; i < SpaceStationSections.Length; i++)
            {
                // PreInitialize reports how many rooms the section holds, and the count is clamped
                // to the levels still left; for example, 10 levels over sections of 4 rooms give
                // 4, 4 and 2.
                numberOfRooms = SpaceStationSections[i].PreInitialize();
                numberOfRooms = Mathf.Min(numberOfRooms, _stationData.LevelsData.Length - _totalRoomsCount);
                // Each section takes levels from the running total onward, so levels fill rooms in
                // section order, and its global id decides whether it starts unlocked.
                SpaceStationSections[i].Initialize(_stationData.LevelsData.GetRange(_totalRoomsCount, numberOfRooms), sectionsStartId + i, IsSectionUnlocked(sectionsStartId + i));
                SpaceStationSections[i].NextSectionUnlocked += OnNextSectionUnlocked;
                _totalRoomsCount += numberOfRooms;
            }
        }

        // If the sections run out of rooms, the leftover levels stay unassigned and are only
        // reported in this warning.
        if (_totalRoomsCount < _stationData.LevelsData.Length)
        {
            Debug.LogWarning(string.Format("There is not enough rooms in station {0}, for all the levels, unassigned count: {1}",
                (TilesetType)stationId, _stationData.LevelsData.Length - _totalRoomsCount));
        }
        // Station 0 skips its first section here, because LevelSelectionManager's focus methods
        // show that one.
        CheckForSectionsUnlocks(GameData.ProfileData.KeyPassData, fadeImmediately: true, ignoreFirst: stationId == 0);
    }

    private void OnNextSectionUnlocked(int sectionId)
    {
        if (NextSectionUnlocked != null)
        {
            NextSectionUnlocked(sectionId);
        }
    }

    private void OnDestroy()
    {
        GameData.ProfileData.KeyPassData.KeyPassAmountChanged -= OnKeyPassAmountChanged;
    }

    private void OnKeyPassAmountChanged(KeyPassData keyPassData)
    {
        CheckForSectionsUnlocks(keyPassData, fadeImmediately: false, ignoreFirst: false);
    }

    private void CheckForSectionsUnlocks(KeyPassData keyPassData, bool fadeImmediately, bool ignoreFirst)
    {
        for (int i = 0; i < SpaceStationSections.Length; i++)
        {
            if (i == 0 && ignoreFirst)
                continue;

            if (keyPassData.IsSectionUnlocked(SpaceStationSections[i].SectionId))
            {
                SpaceStationSections[i].ShowSectionInternals(fadeImmediately);
            }
        }
    }

    private bool IsSectionUnlocked(int sectionId)
    {
        // A section is unlocked when its global id is below the unlocked count; with 3 unlocked,
        // ids 0 to 2 are.
        return sectionId < GameData.ProfileData.KeyPassData.UnlockedSectionsCount;
    }

    public SpaceStationRoomBehaviour GetLevelsRoomBehaviour(LevelData levelData)
    {
        // The first matching section wins, and the result is null when no section holds the level.
        SpaceStationRoomBehaviour result = null;
        for (int i = 0; i < SpaceStationSections.Length; i++)
        {
            result = SpaceStationSections[i].GetLevelsRoomBehaviour(levelData);
            if (result != null)
                break;
        }
        return result;
    }
}
