using System.Collections;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using UnityEngine;

/// <summary>
/// A tile the robot's arm can start from or pass through (the robot, a relay box). A node's own
/// animation steps last until its clip reports the end through CallAnimationFinishedEvent, or at
/// most the clip's length.
/// </summary>
public class TileBehaviourHandNode : TileBehaviourBase
{
    /// <summary>
    /// Set when the arm went on out of this node, in ExitDirection.
    /// </summary>
    protected bool ArmWasExtended;
    protected Direction ExitDirection;

    private bool _animationFinished;

    protected Animator Animator { get; private set; }

    protected RoboticHand RoboticHand
    {
        get { return WorldPresentationManager.Instance.Robot.Hand; }
    }

    /// <summary>
    /// How long the hand waits at this node before it starts back.
    /// </summary>
    public virtual float InternalHandReturningDelay
    {
        get { return 0f; }
    }

    protected override void Awake()
    {
        base.Awake();
        Animator = GetComponent<Animator>();
    }

    public void CallAnimationFinishedEvent()
    {
        _animationFinished = true;
    }

    protected override Coroutine OnArmExtend()
    {
        return StartCoroutine(WaitForAnimationFinished());
    }

    protected override Coroutine OnGrab()
    {
        return StartCoroutine(WaitForAnimationFinished());
    }

    protected override Coroutine OnLetGo()
    {
        return StartCoroutine(WaitForAnimationFinished());
    }

    /// <summary>
    /// The arm goes on from this node when it is pulled across its grab direction.
    /// </summary>
    protected override void OnTilePostGrabbed(TileBehaviourBase tileBehaviour, Direction direction)
    {
        ExitDirection = direction;
        ArmWasExtended = direction != GrabbedDirection;
    }

    /// <summary>
    /// Called when the returning hand has reached this node.
    /// </summary>
    protected virtual void ArmReturned()
    {
    }

    protected override void OnTileReset()
    {
        ArmWasExtended = false;
        _animationFinished = false;
        base.OnTileReset();
    }

    private IEnumerator WaitForAnimationFinished()
    {
        float timeLeft = Animator != null ? Animator.GetCurrentAnimatorClipInfo(0)[0].clip.length : 0f;
        while (!_animationFinished && timeLeft > 0f)
        {
            timeLeft -= Time.deltaTime;
            yield return null;
        }
        _animationFinished = false;
    }
}
