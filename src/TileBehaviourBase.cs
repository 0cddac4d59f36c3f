using System;
using System.Collections;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using UnityEngine;

/// <summary>
/// The scene object of one tile: it follows the tile's model on screen, moving over game time at
/// the speed AnimationsManager gives and snapping back when the model is reset (undo, restart).
/// Each animation step returns its coroutine, or null when the tile has nothing to animate.
/// </summary>
public class TileBehaviourBase : MonoBehaviour
{
    [SerializeField] protected AudioClip MovingLoopAudioClip;

    protected SpriteRenderer SpriteRenderer;
    protected World World;

    public Tile ConnectedTile { get; private set; }

    public Vector3 CurrentPosition
    {
        get { return transform.position; }
    }

    public Vector3 TargetPosition
    {
        get { return new Vector3(ConnectedTile.X, ConnectedTile.Y, transform.position.z); }
    }

    /// <summary>
    /// The side of the tile that faces the robot's arm holding it.
    /// </summary>
    public Direction GrabbedDirection
    {
        get { return ConnectedTile.GrabbedDirection; }
    }

    protected virtual void Awake()
    {
        SpriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void Initialize(Tile tile, World world)
    {
        ConnectedTile = tile;
        World = world;
        name = tile.Type.ToString();
        RegisterEvents();
        ResetTexture();
    }

    public virtual void RegisterEvents()
    {
        ConnectedTile.TileReset += OnTileReset;
        ConnectedTile.TilePostGrabbed += OnTilePostGrabbedEvent;
    }

    public virtual void UnregisterEvents()
    {
        ConnectedTile.TileReset -= OnTileReset;
        ConnectedTile.TilePostGrabbed -= OnTilePostGrabbedEvent;
    }

    protected virtual void OnDestroy()
    {
        if (ConnectedTile != null)
            UnregisterEvents();
    }

    /// <summary>
    /// Walls take the sprite their wall neighbours call for; other tiles keep their prefab's.
    /// </summary>
    public virtual void ResetTexture()
    {
        if (SpriteRenderer != null && ConnectedTile.Type == TileType.Wall)
            SpriteRenderer.sprite = SpritesProvider.GetSpriteForWall(ConnectedTile, World);
    }

    public Coroutine StartAnimation(TileActionAnimationType animationType)
    {
        switch (animationType)
        {
            case TileActionAnimationType.ArmExtend:
                return OnArmExtend();
            case TileActionAnimationType.Grabbed:
                return OnGrab();
            case TileActionAnimationType.Move:
                return OnMove();
            case TileActionAnimationType.LetGo:
                return OnLetGo();
            default:
                return OnArmReturn();
        }
    }

    protected virtual Coroutine OnArmExtend()
    {
        return null;
    }

    protected virtual Coroutine OnGrab()
    {
        return null;
    }

    protected virtual Coroutine OnMove()
    {
        return StartCoroutine(MovementAnimationCoroutine(CurrentPosition, TargetPosition, transform,
            AnimationsManager.Instance.TilesMoveAnimationSpeed, MovingLoopAudioClip));
    }

    protected virtual Coroutine OnLetGo()
    {
        return null;
    }

    protected virtual Coroutine OnArmReturn()
    {
        return null;
    }

    private void OnTilePostGrabbedEvent(Tile tile, Direction direction)
    {
        OnTilePostGrabbed(GameData.GetTileBehaviour(tile), direction);
    }

    protected virtual void OnTilePostGrabbed(TileBehaviourBase tileBehaviour, Direction direction)
    {
    }

    /// <summary>
    /// The model was put back (undo, restart): any animation is dropped and the tile stands on its
    /// cell again.
    /// </summary>
    protected virtual void OnTileReset()
    {
        StopAllCoroutines();
        transform.position = TargetPosition;
    }

    /// <summary>
    /// Where the hand holds this tile when grabbed from the given side: the middle of that side,
    /// or the centre when the hand hides inside the tile.
    /// </summary>
    protected virtual Vector3 GetGrabPosition(Direction grabDirection)
    {
        if (GetGrabDirectionHideHand(grabDirection))
            return CurrentPosition;

        return CurrentPosition + DirectionVector(grabDirection) * 0.5f;
    }

    protected virtual bool GetGrabDirectionHideHand(Direction grabDirection)
    {
        return false;
    }

    public Vector3 GrabPosition
    {
        get { return GetGrabPosition(GrabbedDirection); }
    }

    public bool HidesHand
    {
        get { return GetGrabDirectionHideHand(GrabbedDirection); }
    }

    protected static Vector3 DirectionVector(Direction direction)
    {
        if (direction == Direction.Up) return Vector3.up;
        if (direction == Direction.Down) return Vector3.down;
        if (direction == Direction.Left) return Vector3.left;
        if (direction == Direction.Right) return Vector3.right;
        return Vector3.zero;
    }

    /// <summary>
    /// Moves the transform from start to target at the given speed in units a second, looping the
    /// clip while it moves.
    /// </summary>
    protected IEnumerator MovementAnimationCoroutine(Vector3 startPosition, Vector3 targetPosition, Transform movedTransform,
        float speed, AudioClip movingLoopAudioClip)
    {
        Action stopLoop = movingLoopAudioClip != null ? AudioManager.Instance.LoopSound(movingLoopAudioClip) : null;

        movedTransform.position = startPosition;
        while (movedTransform.position != targetPosition)
        {
            movedTransform.position = Vector3.MoveTowards(movedTransform.position, targetPosition, speed * Time.deltaTime);
            yield return null;
        }

        if (stopLoop != null)
            stopLoop();
    }
}
