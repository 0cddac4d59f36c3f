/*
 * Moves the menu camera vertically between two limit transforms, either by mouse drag with an
 * inertial glide after release or by eased scripted moves to a target height. Update only handles
 * dragging once MainMenuInitialized is set, which other scripts do or a scripted move does when it
 * completes. Glides and eased moves share one coroutine slot, so starting either stops the
 * previous one. WasDragged tells whether the current or last press travelled far enough to count
 * as a drag.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Camera))]
public class MenuCameraManager : SingletonPerSceneMonoBehaviour<MenuCameraManager>
{
    /// <summary>
    /// Pixels of accumulated pointer travel above which a press counts as a drag rather than a tap.
    /// </summary>
    public const float MinimumDragDistance = 10f;

    /// <summary>
    /// Static gate for dragging; set by the eased move coroutine when it finishes and by other
    /// scripts.
    /// </summary>
    public static bool MainMenuInitialized;
    [SerializeField]
    private Transform _topDragLimit;
    [SerializeField]
    private Transform _bottomDragLimit;

    [SerializeField, Range(0f, 5f)]
    private float _pointSeekingTime = 0.75f;
    [SerializeField, Range(0f, 1f)]
    private float _dragInertiaMultiplier = 0.9f;
    [SerializeField]
    private float _dragMultiplier = 0.035f;

    /// <summary>
    /// The single running movement coroutine, kept so the next move can stop it; null once an eased
    /// move has finished.
    /// </summary>
    private IEnumerator _cameraMovingCoroutine;
    private bool _lastMoveDirectionUp;
    /// <summary>
    /// Screen y and time where the current same-direction stretch of the drag began; both reset
    /// when the drag reverses, so release velocity reflects only the last stretch.
    /// </summary>
    private float _yAxisDragStartPosition;
    private bool _yAxisUpDragDirection;
    private float _lastFrameYAxisPosition;
    private float _dragStartTime;
    private bool _dragStarted;
    /// <summary>
    /// Sum of absolute per-frame pointer movement in pixels since the press, so back-and-forth
    /// motion counts too.
    /// </summary>
    private float _totalDragDistance;

    public bool WasDragged { get { return _totalDragDistance > MinimumDragDistance; } }

    void Update()
    {
        if (MainMenuInitialized)
        {
            DragSpaceStationView();
        }
    }

    private void DragSpaceStationView()
    {
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            _yAxisDragStartPosition = Input.mousePosition.y;
            _lastFrameYAxisPosition = _yAxisDragStartPosition;
            _dragStartTime = Time.timeSinceLevelLoad;
            _totalDragDistance = 0f;
            _dragStarted = true;
        }
        else if (_dragStarted && Input.GetMouseButton(0))
        {
            float yAxisMousePosition = Input.mousePosition.y;
            // Negated so moving the pointer up lowers the camera and the view follows the pointer.
            float deltaPosition = -(yAxisMousePosition - _lastFrameYAxisPosition);
            bool yAxisUpDragDirection = deltaPosition >= 0f;

            if (yAxisUpDragDirection != _yAxisUpDragDirection)
            {
                _yAxisDragStartPosition = yAxisMousePosition;
                _dragStartTime = Time.timeSinceLevelLoad;
            }

            _totalDragDistance += Math.Abs(deltaPosition);
            _yAxisUpDragDirection = yAxisUpDragDirection;
            _lastFrameYAxisPosition = yAxisMousePosition;
            
            float newYPosition = transform.position.y + deltaPosition * _dragMultiplier;
            MoveToYPosition(newYPosition);

        }
        else if (_dragStarted && Input.GetMouseButtonUp(0))
        {
            float yAxisMousePosition = Input.mousePosition.y;
            float totalYAxisDrag = (yAxisMousePosition - _yAxisDragStartPosition) * _dragMultiplier;
            float dragTime = Time.timeSinceLevelLoad - _dragStartTime;
            // Example: press at y=500, release at y=300 after 0.5 s with multiplier 0.035 gives
            // totalYAxisDrag -7 and a velocity of 14 units per second upward.
            float velocityModule = -totalYAxisDrag / dragTime;

            _dragStarted = false;
            // A tap without a drag leaves a running move to finish.
            if (WasDragged)
                MoveToYPositionWithInertia(velocityModule);
        }
    }

    private void MoveToYPositionWithInertia(float initialVelocity)
    {
        if (_cameraMovingCoroutine != null)
        {
            StopCoroutine(_cameraMovingCoroutine);
        }

        _cameraMovingCoroutine = MoveToYPositionWithInertiaCoroutine(initialVelocity);
        StartCoroutine(_cameraMovingCoroutine);
    }

    private IEnumerator MoveToYPositionWithInertiaCoroutine(float currentVelocity)
    {
        // Velocity is scaled by _dragInertiaMultiplier once per frame, so with 0.9 a speed of 14
        // drops under the 0.05 cutoff after about 54 frames.
        while (Mathf.Abs(currentVelocity) > 0.05f)
        {
            Vector3 newPosition = this.transform.position;
            newPosition.y = Mathf.Clamp(newPosition.y + currentVelocity * Time.deltaTime, _bottomDragLimit.position.y, _topDragLimit.position.y);
            this.transform.position = newPosition;

            currentVelocity *= _dragInertiaMultiplier;
            yield return null;
        } 
    }

    public void MoveToYPosition(float yPosition)
    {
        yPosition = Mathf.Clamp(yPosition, _bottomDragLimit.position.y, _topDragLimit.position.y);
        Vector3 newPosition = transform.position;
        newPosition.y = yPosition;
        transform.position = newPosition;
    }

    public void InitialStationFocus(float yPosition, Action movementEndCallback = null)
    {
        // Twice the normal duration, with the speed ramping up from zero over the first 0.5 s.
        SmoothMoveToYPosition(yPosition, _pointSeekingTime * 2, 0.5f, movementEndCallback);
    }

    public void SmoothMoveToYPosition(float yPosition, Action movementEndCallback = null)
    {
        SmoothMoveToYPosition(yPosition, _pointSeekingTime, 0f, movementEndCallback);
    }

    private void SmoothMoveToYPosition(float yPosition, float moveTime, float initialSlowdownTime, Action movementEndCallback = null)
    {
        if (_cameraMovingCoroutine != null)
        {
            StopCoroutine(_cameraMovingCoroutine);
        }
       
        yPosition = Mathf.Clamp(yPosition, _bottomDragLimit.position.y, _topDragLimit.position.y);
        _cameraMovingCoroutine = MoveToYPositionCoroutine(yPosition, moveTime, initialSlowdownTime, movementEndCallback);
        StartCoroutine(_cameraMovingCoroutine);
    }

    private IEnumerator MoveToYPositionCoroutine(float yPosition, float moveTime, float initialSlowdownTime, Action movementEndCallback)
    {
        Vector3 startingPosition = transform.position;
        Vector3 targetPosition = startingPosition;
        targetPosition.y = yPosition;

        float positionRatio = 0;
        float maximumPositionMoveStep = (1f / moveTime);
        float positionMoveStep = initialSlowdownTime > 0 ? 0f : maximumPositionMoveStep;

        while (Math.Abs(transform.position.y - targetPosition.y) > FloatTolerance.Default)
        {
            // With a slowdown time the step grows linearly from 0 to its maximum over
            // initialSlowdownTime seconds, giving a soft start before the SmoothStep easing.
            if (initialSlowdownTime > 0f && positionMoveStep < maximumPositionMoveStep)
            {
                float positionMoveStepIncrease = maximumPositionMoveStep / initialSlowdownTime * Time.deltaTime;
                positionMoveStep = Mathf.Clamp(positionMoveStep + positionMoveStepIncrease, 0f, maximumPositionMoveStep);
            }
            positionRatio += positionMoveStep * Time.deltaTime;

            // SmoothStep clamps the ratio at 1, so once it passes 1 the camera sits on the target
            // and the loop ends.
            Vector3 newPosition = Vector3.Lerp(startingPosition, targetPosition, Mathf.SmoothStep(0f, 1f, positionRatio));
            transform.position = newPosition;
            yield return null;
        }

        _lastMoveDirectionUp = !_lastMoveDirectionUp;
        // A move stopped by a later one never reaches here, so its callback is not invoked.
        this._cameraMovingCoroutine = null;
        MainMenuInitialized = true;

        if (movementEndCallback != null)
        {
            movementEndCallback();
        }
    }
}
