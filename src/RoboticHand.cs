using System;
using System.Collections;
using Assets.Scripts.Enumerators;
using UnityEngine;

/// <summary>
/// The robot's hand at the end of its arm. It moves between the robot, the nodes the arm passes
/// through and the tile it holds, and stays on the held tile while that tile moves.
/// </summary>
public class RoboticHand : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;
    private TileBehaviourBase _heldTile;

    private void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Moves the hand to the target at the robot hand speed, on the given node (so it runs while
    /// the hand itself is hidden), and calls onFinished when it gets there. A return first waits
    /// the node's returning delay and lets go of the held tile.
    /// </summary>
    public Coroutine HandMovementCoroutine(TileActionAnimationType animationType, TileBehaviourHandNode node, Action onFinished,
        Vector3 targetPosition)
    {
        return node.StartCoroutine(HandMovement(animationType, node, onFinished, targetPosition));
    }

    private IEnumerator HandMovement(TileActionAnimationType animationType, TileBehaviourHandNode node, Action onFinished,
        Vector3 targetPosition)
    {
        if (animationType == TileActionAnimationType.ArmReturn)
        {
            Hold(null);
            yield return new WaitForSeconds(node.InternalHandReturningDelay);
        }

        targetPosition.z = transform.position.z;
        while (transform.position != targetPosition)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition,
                AnimationsManager.Instance.RobotHandMoveAnimationSpeed * Time.deltaTime);
            yield return null;
        }

        if (onFinished != null)
            onFinished();
    }

    /// <summary>
    /// Holds the tile, hidden when the tile takes the hand inside; null lets go.
    /// </summary>
    public void Hold(TileBehaviourBase tile)
    {
        _heldTile = tile;
        if (_spriteRenderer != null)
            _spriteRenderer.enabled = tile == null || !tile.HidesHand;
    }

    private void LateUpdate()
    {
        if (_heldTile != null)
        {
            Vector3 position = _heldTile.GrabPosition;
            position.z = transform.position.z;
            transform.position = position;
        }
    }
}
