/*
 * Chooses how the main menu camera first focuses the station: on the first run of the session it
 * waits for a click on a child sprite, or proceeds at once if there is none, while later runs go
 * straight to drag-enabled focus.
 */
using UnityEngine;

public class MainMenuStartBehaviour : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene reloads for the rest of the session.
    /// </summary>
    public static bool FirstRun = true;
    private SpriteMouseListener _spriteMouseListener;

    void Start()
    {
        if (FirstRun)
        {
            _spriteMouseListener = GetComponentInChildren<SpriteMouseListener>();
            if (_spriteMouseListener != null)
            {
                _spriteMouseListener.MouseClick += OnMouseClick;
            }
            else
            {
                OnMouseClick();
            }
        }
        else
        {
            MenuCameraManager.MainMenuInitialized = true;
            LevelSelectionManager.Instance.SubsequentStationFocus();
        }
    }

    private void OnMouseClick()
    {
        if (_spriteMouseListener != null)
        {
            _spriteMouseListener.MouseClick -= OnMouseClick;
        }
        FirstRun = false;
        LevelSelectionManager.Instance.InitialStationFocus();
        AudioManager.Instance.PlayButtonSound(ButtonSound.Play);
    }
}
