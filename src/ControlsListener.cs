using System;
using Assets.Scripts.GameStateScripts;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the pointer into game actions while the controls are enabled: a press and release that
/// travels at least SwipeMinDistance pixels is a swipe in its main direction, a shorter one is a
/// tap. Presses that start over the interface are left to it. R asks for a restart.
/// </summary>
public class ControlsListener : MonoBehaviour
{
    public static event Action ActionClick;
    public static event Action<Direction> ActionDirection;
    public static event Action RestartPressed;

    private static bool _controlsEnabled = true;

    [SerializeField] private float SwipeMinDistance = 50f;

    private bool _pressed;
    private Vector3 _pressPosition;

    public static void EnableControls()
    {
        _controlsEnabled = true;
    }

    public static void DisableControls()
    {
        _controlsEnabled = false;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R) && RestartPressed != null)
            RestartPressed();

        if (Input.GetMouseButtonDown(0))
        {
            _pressed = _controlsEnabled && (EventSystem.current == null || !EventSystem.current.IsPointerOverGameObject());
            _pressPosition = Input.mousePosition;
        }

        if (!Input.GetMouseButtonUp(0) || !_pressed)
            return;

        _pressed = false;
        if (!_controlsEnabled)
            return;

        Vector3 delta = Input.mousePosition - _pressPosition;
        if (delta.magnitude < SwipeMinDistance)
        {
            if (ActionClick != null)
                ActionClick();
            return;
        }

        Direction direction;
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
            direction = delta.x > 0 ? Direction.Right : Direction.Left;
        else
            direction = delta.y > 0 ? Direction.Up : Direction.Down;

        if (ActionDirection != null)
            ActionDirection(direction);
    }
}
