/*
 * Represents one room of the station map bound to a LevelData entry: it tints the room sprite and
 * its optional door by the level's state and raises RoomClicked with the level name when an
 * unlocked room is clicked outside any UI. Initialize must run first, since it finds the child
 * click listener and sprite that later calls use. State is derived each time from LevelData, so
 * after the data changes callers refresh it through UpdateRoomState. In the editor, right-clicking
 * a room or the UnlockLevel context menu marks its level done, adds a key pass and saves the
 * profile.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SpaceStationRoomBehaviour : MonoBehaviour
{
    public event Action<string> RoomClicked;
    /// <summary>
    /// These values act as brightness, not transparency: each is the Color.Lerp factor from black
    /// to white, so the sprite's alpha stays 1.
    /// </summary>
    public const float AvailableStateAlpha = 1f;
    public const float SkippedStateAlpha = 0.65f;
    public const float CompletedStateAlpha = 0.85f;
    public const float LockedStateAlpha = 0.30f;

    [HideInInspector]
    public LevelData LevelData;

    private SpriteMouseListener _spriteMouseListener;
    private SpriteRenderer _roomSpriteRenderer;
    private SpaceStationDoorBehaviour _doorBehaviour;

    public void Initialize(LevelData levelData)
    {
        LevelData = levelData;

        // Searches inactive children too; the listener's object must also carry the SpriteRenderer
        // that gets tinted.
        _spriteMouseListener = GetComponentInChildren<SpriteMouseListener>(true);
        _roomSpriteRenderer = _spriteMouseListener.GetComponent<SpriteRenderer>();
        _spriteMouseListener.MouseClick += OnRoomClicked;

        SetupDoors();
        UpdateRoomState();
    }

    public Transform GetRoomTransform()
    {
        Transform roomTransform = _doorBehaviour != null ? _doorBehaviour.transform : _roomSpriteRenderer.transform;
        return roomTransform;
    }

    public void UpdateRoomState()
    {
        SpaceStationRoomState roomState = GetRoomStateFromLevelData(LevelData);
        SetRoomState(roomState);
    }

    private void SetupDoors()
    {
        _doorBehaviour = GetComponentInChildren<SpaceStationDoorBehaviour>(true);

        if (_doorBehaviour != null)
        {
            _doorBehaviour.Initialize();
        }
    }

    private void SetRoomState(SpaceStationRoomState roomState)
    {
        Color roomColor;

        switch (roomState)
        {
            case SpaceStationRoomState.Skipped:
                // Example: Skipped gives RGB 0.65, a lighter grey than Locked's 0.30 and darker
                // than Completed's 0.85.
                roomColor = Color.Lerp(Color.black, Color.white, SkippedStateAlpha);
                break;
            case SpaceStationRoomState.Available:
                roomColor = Color.Lerp(Color.black, Color.white, AvailableStateAlpha);
                break;
            case SpaceStationRoomState.Completed:
                roomColor = Color.Lerp(Color.black, Color.white, CompletedStateAlpha);
                break;
            case SpaceStationRoomState.Locked:
            // Any unknown state falls back to the locked look.
            default:
                roomColor = Color.Lerp(Color.black, Color.white, LockedStateAlpha);
                break;
        }

        _roomSpriteRenderer.color = roomColor;

        if (_doorBehaviour != null)
        {
            _doorBehaviour.SetDoorState(roomState);
        }
    }

    private void OnRoomHighlighted()
    {
        if (LevelData != null && LevelData.Unlocked && _doorBehaviour != null)
        {
            _doorBehaviour.HighlightDoor();
        }
    }

    [ContextMenu("UnlockLevel")]
    void cheat()
    {
        LevelData.Unlocked = true;
        LevelData.Completed = true;
        SetRoomState(GetRoomStateFromLevelData(LevelData));
        GameData.ProfileData.KeyPassData.AddKeyPass();
        GameData.ProfileData.KeyPassData.RaiseKeyPassAmountChangedEvent();
        GameData.ProfileData.SaveToFile();
    }

    private void OnRoomClicked()
    {
        // Editor-only shortcut: holding the right mouse button while clicking completes the level
        // instead of opening it.
        if (Application.isEditor && LevelData != null && Input.GetKey(KeyCode.Mouse1) && !IsPointerOverUIObject())
        {
            LevelData.Unlocked = true;
            LevelData.Completed = true;
            SetRoomState(GetRoomStateFromLevelData(LevelData));
            GameData.ProfileData.KeyPassData.AddKeyPass();
            GameData.ProfileData.KeyPassData.RaiseKeyPassAmountChangedEvent();
            GameData.ProfileData.SaveToFile();
        }
        else if (LevelData != null && LevelData.Unlocked && !IsPointerOverUIObject())
        {
            RiseRoomClickedEvent();
        }
    }

    private void OnRoomUnhighlighted()
    {
        if (LevelData != null && LevelData.Unlocked && _doorBehaviour != null)
        {
            _doorBehaviour.UnhighlightDoor();
        }
    }

    private void RiseRoomClickedEvent()
    {
        if (RoomClicked != null)
        {
            RoomClicked(LevelData.Name);
        }
    }

    private SpaceStationRoomState GetRoomStateFromLevelData(LevelData levelData)
    {
        SpaceStationRoomState roomState;

        // A room with no level data, as when there are more rooms than levels, shows as locked;
        // Completed takes precedence over Skipped.
        if (levelData == null || !levelData.Unlocked)
        {
            roomState = SpaceStationRoomState.Locked;
        }
        else if (levelData.Completed)
        {
            roomState = SpaceStationRoomState.Completed;
        }
        else if (levelData.Skipped)
        {
            roomState = SpaceStationRoomState.Skipped;
        }
        else
        {
            roomState = SpaceStationRoomState.Available;
        }

        return roomState;
    }

    private bool IsPointerOverUIObject()
    {
        // Raycasts through every raycaster of the current EventSystem at the mouse position; any
        // hit counts as being over UI.
        PointerEventData eventData = new PointerEventData(EventSystem.current) { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y) };
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }
}
