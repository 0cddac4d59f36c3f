/*
 * Shows a room door's state. SetDoorState picks a sprite for the main renderer and tints every
 * sprite renderer under the door to a gray level taken from SpaceStationRoomBehaviour's per-state
 * constants. It hides the extra door parts only for completed rooms. Initialize must run first,
 * because it caches the renderers that the tint loop walks.
 */
using Assets.Scripts.Enumerators;
using UnityEngine;

public class SpaceStationDoorBehaviour : MonoBehaviour
{
    [SerializeField] private SpriteRenderer _doorRenderer;
    [SerializeField] private GameObject[] _doorParts;
    [SerializeField] private Sprite _lockedDoorsSprite;
    [SerializeField] private Sprite _regularDoorsSprite;
    [SerializeField] private Sprite _skippedDoorsSprite;
    [SerializeField] private Sprite _completedDoorsSprite;

    private SpriteRenderer[] _doorSpriteRenderers;

    public void Initialize()
    {
        // This includes inactive children and this object's own renderers, so parts hidden for
        // completed rooms are still tinted.
        _doorSpriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
    }

    public void HighlightDoor()
    {
    }

    public void UnhighlightDoor()
    {
    }

    public void SetDoorState(SpaceStationRoomState newState)
    {
        // Parts are re-enabled on every call, so leaving the Completed state shows them again.
        SetDoorPartsState(true);
        Color doorsColor;
        switch (newState)
        {
            case SpaceStationRoomState.Skipped:
                _doorRenderer.sprite = _skippedDoorsSprite;
                // A Lerp from black to white gives a gray whose level is the constant, with alpha
                // 1; for example, 0.5 gives (0.5, 0.5, 0.5, 1).
                doorsColor = Color.Lerp(Color.black, Color.white, SpaceStationRoomBehaviour.SkippedStateAlpha);
                break;
            case SpaceStationRoomState.Available:
                _doorRenderer.sprite = _regularDoorsSprite;
                doorsColor = Color.Lerp(Color.black, Color.white, SpaceStationRoomBehaviour.AvailableStateAlpha);
                break;
            case SpaceStationRoomState.Completed:
                _doorRenderer.sprite = _completedDoorsSprite;
                doorsColor = Color.Lerp(Color.black, Color.white, SpaceStationRoomBehaviour.CompletedStateAlpha);
                SetDoorPartsState(false);
                break;
            case SpaceStationRoomState.Locked:
            // Any value not listed falls back to the locked look.
            default:
                _doorRenderer.sprite = _lockedDoorsSprite;
                doorsColor = Color.Lerp(Color.black, Color.white, SpaceStationRoomBehaviour.LockedStateAlpha);
                break;
        }
        SetDoorsColor(doorsColor);
    }

    private void SetDoorsColor(Color newColor)
    {
        for (int i = 0; i < _doorSpriteRenderers.Length; i++)
        {
            _doorSpriteRenderers[i].color = newColor;
        }
    }

    private void SetDoorPartsState(bool newState)
    {
        for (int i = 0; i < _doorParts.Length; i++)
        {
            _doorParts[i].SetActive(newState);
        }
    }
}
