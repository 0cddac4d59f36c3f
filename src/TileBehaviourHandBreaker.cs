/*
 * Hand-node tile with four door objects, one per direction; a door counts as open while its object
 * is inactive. All doors open on Awake. After a grab, if the connected tile is activated, every
 * door closes except those on the grab and exit sides. Let-go, arm return and reset reopen every
 * door. Extend, grab and let-go raise the animation-finished event before running the base
 * behaviour.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using UnityEngine;

public class TileBehaviourHandBreaker : TileBehaviourHandNode
{
    [SerializeField] private GameObject _doorsUp;
    [SerializeField] private GameObject _doorsRight;
    [SerializeField] private GameObject _doorsDown;
    [SerializeField] private GameObject _doorsLeft;

    /// <summary>
    /// SetDoorOpenState indexes this array by DirectionIndex, so the up, right, down, left order
    /// built in Awake must match those indices.
    /// </summary>
    private GameObject[] _holeDoors;

    public override float InternalHandReturningDelay
    {
        get
        {
            // The delay is the 0.8 laser length divided by the hand speed; for example, speed 2
            // gives 0.4.
            var movingSpeed = AnimationsManager.Instance.RobotHandMoveAnimationSpeed;
            const float laserAnimationLength = 0.8f;
            return laserAnimationLength / movingSpeed;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Built after base.Awake and before OpenAllDoors, because both door loops read this array.
        _holeDoors = new[] { _doorsUp, _doorsRight, _doorsDown, _doorsLeft };
        OpenAllDoors();
    }

    protected override Coroutine OnArmExtend()
    {
        CallAnimationFinishedEvent();
        return base.OnArmExtend();
    }

    protected override Coroutine OnArmReturn()
    {
        // The flag is cleared before the hand starts moving back to the exit-side grab position.
        // Without an extended arm no coroutine runs and callers receive null.
        if (ArmWasExtended)
        {
            ArmWasExtended = false;
            return RoboticHand.HandMovementCoroutine(TileActionAnimationType.ArmReturn, this, ArmReturned,
                GetGrabPosition(ExitDirection));
        }
        return null;
    }

    protected override Coroutine OnGrab()
    {
        CallAnimationFinishedEvent();
        return base.OnGrab();
    }

    protected override Coroutine OnLetGo()
    {
        OpenAllDoors();
        CallAnimationFinishedEvent();
        return base.OnLetGo();
    }

    protected override Coroutine OnMove()
    {
        // Moves the tile itself from CurrentPosition to TargetPosition at tile speed, playing the
        // moving loop clip.
        return StartCoroutine(MovementAnimationCoroutine(CurrentPosition, TargetPosition, transform, AnimationsManager.Instance.TilesMoveAnimationSpeed, MovingLoopAudioClip));
    }

    protected override void OnTilePostGrabbed(TileBehaviourBase tileBehaviour, Direction direction)
    {
        base.OnTilePostGrabbed(tileBehaviour, direction);
        CloseUnusedDoors(GrabbedDirection, ExitDirection);
    }

    protected override void ArmReturned()
    {
        OpenAllDoors();
        base.ArmReturned();
    }

    private void OpenAllDoors()
    {
        for (var i = 0; i < _holeDoors.Length; ++i)
        {
            _holeDoors[i].SetActive(false);
        }
    }

    private void CloseAllDoors()
    {
        for (var i = 0; i < _holeDoors.Length; ++i)
        {
            _holeDoors[i].SetActive(true);
        }
    }

    private void CloseUnusedDoors(Direction grabbedDirection, Direction exitDirection)
    {
        // While the connected tile is inactive, every door stays open.
        if (!ConnectedTile.IsActivated)
        {
            OpenAllDoors();
            return;
        }
        // All doors close, then two reopen; when the grab and exit directions are equal, only one
        // door opens.
        CloseAllDoors();
        SetDoorOpenState(grabbedDirection, true);
        SetDoorOpenState(exitDirection, true);
    }

    private void SetDoorOpenState(Direction direction, bool open)
    {
        _holeDoors[direction.DirectionIndex].SetActive(!open);
    }

    protected override Vector3 GetGrabPosition(Direction grabDirection)
    {
        var universalGrabPosition = base.GetGrabPosition(grabDirection);
        // The box offsets apply only when the base position equals the tile's own position. For
        // example, a Right grab at (2, 3) becomes (2.27, 3.11).
        if (CurrentPosition != universalGrabPosition)
        {
            return universalGrabPosition;
        }

        var boxGrabPosition = CurrentPosition;
        if (grabDirection == Direction.Right)
        {
            boxGrabPosition.x += 0.27f;
            boxGrabPosition.y += 0.11f;
        }
        else if (grabDirection == Direction.Left)
        {
            boxGrabPosition.x += -0.27f;
            boxGrabPosition.y += 0.11f;
        }
        else if (grabDirection == Direction.Up)
        {
            boxGrabPosition.y += 0.31f;
        }
        else if (grabDirection == Direction.Down)
        {
            boxGrabPosition.y += -0.085f;
        }

        return boxGrabPosition;
    }

    protected override bool GetGrabDirectionHideHand(Direction grabDirection)
    {
        // The hand is hidden for every direction.
        return true;
    }

    protected override void OnTileReset()
    {
        OpenAllDoors();
        base.OnTileReset();
    }
}
