/*
 * Drives the robot's arm through the hand-node callbacks: extending shows the hand and sends it to
 * the grabbed tile's grab position, grabbing attaches the hand, and pulling and letting go switch
 * animator states. Each node that the player tile reports is collected in order. Returning plays
 * each node's return animation from last to first, clears the list, then sends the hand to rest,
 * where ArmReturned drops the grabbed tile. Resetting the tile clears all of this at once.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Enumerators;
using UnityEngine;

/// <summary>
/// The robot: the player's tile and the root of its arm. It extends the hand to the tile it
/// grabs, holds it while pulling, and on letting go brings the hand back through every node the
/// arm passed, last first.
/// </summary>
public class RobotBehaviour : TileBehaviourHandNode
{
    [SerializeField] private RoboticHand _hand;

    private Animator _handAnimator;
    /// <summary>
    /// Filled in the order the player tile reports nodes, read backwards on return, and emptied
    /// there or on reset.
    /// </summary>
    private readonly List<TileBehaviourHandNode> _nodes = new List<TileBehaviourHandNode>();

    /// <summary>
    /// The tile the arm reaches for or holds, set by AnimationsManager.
    /// </summary>
    public TileBehaviourBase GrabbedTileBehaviour { get; set; }

    public RoboticHand Hand
    {
        get { return _hand; }
    }

    /// <summary>
    /// Keeps the hand's own z, so moving it to rest changes only x and y.
    /// </summary>
    private Vector3 HandRestPosition
    {
        get { return new Vector3(transform.position.x, transform.position.y, _hand.transform.position.z); }
    }

    protected override void Awake()
    {
        base.Awake();
        _handAnimator = _hand.GetComponent<Animator>();
    }

    public override void RegisterEvents()
    {
        // The cast expects ConnectedTile to be a TilePlayer; this subscription is paired with the
        // removal in UnregisterEvents.
        base.RegisterEvents();
        ((TilePlayer)ConnectedTile).HandMovementNodeAdded += OnHandMovementNodeAdded;
    }

    public override void UnregisterEvents()
    {
        base.UnregisterEvents();
        ((TilePlayer)ConnectedTile).HandMovementNodeAdded -= OnHandMovementNodeAdded;
    }

    private void OnHandMovementNodeAdded(Tile tile)
    {
        // A behaviour that is not a TileBehaviourHandNode makes this cast throw.
        _nodes.Add((TileBehaviourHandNode)GameData.GetTileBehaviour(tile));
    }

    protected override Coroutine OnArmExtend()
    {
        // Set before the hand moves, so a return asked for during extension still brings the hand
        // back.
        ArmWasExtended = true;
        _hand.gameObject.SetActive(true);
        // Through a relay the hand goes on from the tile it held.
        _hand.Hold(null);
        SwitchAnimatorState(RobotAnimState.ArmExtending);
        // GrabbedTileBehaviour must already be set, as its grab position is the target.
        return RoboticHand.HandMovementCoroutine(TileActionAnimationType.ArmExtend, this, null, GrabbedTileBehaviour.GrabPosition);
    }

    protected override Coroutine OnGrab()
    {
        _hand.Hold(GrabbedTileBehaviour);
        SwitchAnimatorState(RobotAnimState.HoldingSomething);
        // Tank boxes get their own idle hand state; every other tile uses the plain idle.
        SwitchHandAnimatorState(GrabbedTileBehaviour.ConnectedTile.Type == TileType.TankBox ? HandAnimState.GrabbedTankIdle : HandAnimState.Idle);
        return null;
    }

    protected override Coroutine OnMove()
    {
        SwitchAnimatorState(RobotAnimState.Pulling);
        return base.OnMove();
    }

    protected override Coroutine OnLetGo()
    {
        SwitchAnimatorState(RobotAnimState.Idle);
        SwitchHandAnimatorState(HandAnimState.Idle);
        return null;
    }

    protected override Coroutine OnArmReturn()
    {
        // If the arm never went out, there is nothing to bring back.
        if (!ArmWasExtended)
            return null;

        return StartCoroutine(ArmReturnCoroutine());
    }

    private IEnumerator ArmReturnCoroutine()
    {
        for (int i = _nodes.Count - 1; i >= 0; i--)
        {
            // Nodes destroyed since they were added compare equal to null and are skipped.
            if (_nodes[i] != null)
                yield return _nodes[i].StartAnimation(TileActionAnimationType.ArmReturn);
        }
        // Emptied before the final leg, so the next extension starts with a fresh list.
        _nodes.Clear();

        ArmWasExtended = false;
        yield return RoboticHand.HandMovementCoroutine(TileActionAnimationType.ArmReturn, this, ArmReturned, HandRestPosition);
    }

    protected override void ArmReturned()
    {
        SwitchAnimatorState(RobotAnimState.HandReturned);
        // Cleared only once the hand has reached rest.
        GrabbedTileBehaviour = null;
        base.ArmReturned();
    }

    protected override void OnTileReset()
    {
        base.OnTileReset();
        _nodes.Clear();
        GrabbedTileBehaviour = null;
        _hand.Hold(null);
        // Snaps the hand to rest with no movement.
        _hand.transform.position = HandRestPosition;
        SwitchAnimatorState(RobotAnimState.Idle);
        SwitchHandAnimatorState(HandAnimState.Idle);
    }

    public void SwitchAnimatorState(RobotAnimState state)
    {
        // Both animators read the enum as the integer parameter State; a missing animator is
        // skipped.
        if (Animator != null)
            Animator.SetInteger("State", (int)state);
    }

    public void SwitchHandAnimatorState(HandAnimState state)
    {
        if (_handAnimator != null)
            _handAnimator.SetInteger("State", (int)state);
    }

    public void DisableHandGameObject()
    {
        _hand.gameObject.SetActive(false);
    }

    /// <summary>
    /// The robot jumps into the exit, which hides its key pass: its finish animation plays to the end.
    /// </summary>
    public IEnumerator GameFinishCoroutine()
    {
        SwitchAnimatorState(RobotAnimState.GameFinished);
        AudioManager.Instance.PlayActionSound(ActionSoundType.RobotJumpIn);
        var exit = WorldPresentationManager.Instance.World.ExitTile;
        ((TileBehaviourExit)GameData.GetTileBehaviour(exit)).HideKeyPass();
        // Waits for the length of the first clip on layer 0; without an animator there is no wait.
        float length = Animator != null ? Animator.GetCurrentAnimatorClipInfo(0)[0].clip.length : 0f;
        yield return new WaitForSeconds(length);
        // The hand is hidden only after the finish animation has had its time.
        DisableHandGameObject();
    }
}
