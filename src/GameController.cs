/*
 * Routes player swipes and taps into the current Game. It locks input while animations play and
 * buffers one swipe made during the lock, to replay when the lock ends. A hint direction, when
 * set, restricts input to that move and raises events around it. A move sequence can also be
 * replayed automatically, one move per finished animation, and ends with a delayed reset. On
 * destruction it notifies listeners so the level exit can be handled.
 */
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using Solver.Enumerations;
using System;
using System.Collections;
using UnityEngine;

public class GameController : SingletonPerSceneMonoBehaviour<GameController>
{
    /// <summary>
    /// Set when a swipe is handled while no tile is grabbed; read on destruction to decide the
    /// level-exit refund.
    /// </summary>
    public bool RobotWasMoved;

    private bool _playerInputAllowed = true;
    /// <summary>
    /// Permits a buffered swipe during an animation. It is set again after a swipe that leaves a
    /// tile grabbed, and cleared when input is released.
    /// </summary>
    private bool _canRegisterNextMove = true;

    private Direction _nextMoveDirection;
    private Direction _nextHintDirection;

    private Direction[] _autopilotSequence;
    private int _index;

    private ActionResultType _lastAutopilotResult;

    public event Action NextHintStarted;
    public event Action NextHintFinished;

    public event Action<GameController> GameDestruction;

    public static Game Game
    {
        get { return GameLogicManager.Instance.Game; }
    }

    private void Start()
    {
        AnimationsManager.Instance.AnimationStarted += OnAnimationStarted;
        AnimationsManager.Instance.AnimationFinished += OnAnimationFinished;
        ControlsListener.ActionClick += OnTouchDetected;
        ControlsListener.ActionDirection += OnSwipeDetected;
    }

    private void OnDestroy()
    {
        ControlsListener.ActionClick -= OnTouchDetected;
        ControlsListener.ActionDirection -= OnSwipeDetected;
        Instance = null; // Потому что иногда зашивается в плей мод
        GameDestruction?.Invoke(this);
    }

    public void SetNextHintDirection(Direction dir)
    {
        _nextHintDirection = dir;
        // A null hint means free play. Setting a hint drops any buffered swipe so it cannot replay
        // over the hinted move.
        _nextMoveDirection = null;
    }


    private void OnSwipeDetected(Direction direction)
    {
        if (!_playerInputAllowed)
        {
            if (_canRegisterNextMove)
            {
                if (_nextHintDirection == null)
                {
                    _nextMoveDirection = direction;
                }
            }
            return;
        }

        // In hint mode only the hinted direction reaches the game, and each such swipe raises
        // NextHintStarted first.
        if (_nextHintDirection != null)
        {
            if (_nextHintDirection == direction)
            {
                NextHintStarted?.Invoke();
                Game.DoAction(direction);
            }
        }
        else
        {
            Game.DoAction(direction);
        }

        if (Game.TileIsGrabbed)
        {
            _canRegisterNextMove = true;
        }
        else
        {
            RobotWasMoved = true;
        }
    }

    private void OnTouchDetected()
    {
        // Taps are ignored while a hint expects a swipe rather than a tap.
        if (_nextHintDirection != null && _nextHintDirection != Direction.Tap) return;
        if (!_playerInputAllowed) return;
        Game.DoActionClick();
    }

    private void OnAnimationStarted()
    {
        DisallowPlayerInput();
    }

    private void OnAnimationFinished(Assets.Scripts.Enumerators.TileActionAnimationType tileActionAnimationType)
    {
        // A Move animation that finishes with no tile grabbed keeps input locked and raises no
        // hint event; a later animation finish has to release it.
        if (tileActionAnimationType == Assets.Scripts.Enumerators.TileActionAnimationType.Move && !Game.TileIsGrabbed)
        {
            return;
        }
        NextHintFinished?.Invoke();

        // During autopilot, each finished animation triggers the next move instead of returning
        // control to the player.
        if (_autopilotSequence != null)
        {
            NextAutoPilotMove();
            return;
        }

        AllowPlayerInput();
    }

    public void DisallowPlayerInput()
    {
        _playerInputAllowed = false;
    }

    /// <summary>
    /// Replays the buffered swipe first. If it does something (any result but NoAction), input stays
    /// locked because another animation will follow and call this method again.
    /// </summary>
    public void AllowPlayerInput()
    {
        _canRegisterNextMove = false;
        if (_nextHintDirection == null && _nextMoveDirection != null)
        {
            ActionResultType result = Game.DoAction(_nextMoveDirection);
            if (result != ActionResultType.NoAction)
            {
                _nextMoveDirection = null;
                return;
            }
        }

        _nextMoveDirection = null;
        _playerInputAllowed = true;
    }

    public void PlayMovesSequence(Direction[] sequence)
    {
        _index = 0;
        // An empty sequence starts nothing, so autopilot stays inactive.
        if (sequence.Length > 0)
        {
            _autopilotSequence = sequence;
            Game.DoAction(sequence[0]);
        }
    }

    private void NextAutoPilotMove()
    {
        _index++;
        // Example: a three-move sequence plays index 0 from PlayMovesSequence and indexes 1 and 2
        // here. The next finish clears the sequence and resets the game one second later.
        if (_index <= _autopilotSequence.Length - 1)
        {
            Game.DoAction(_autopilotSequence[_index]);
        }
        else
        {
            _autopilotSequence = null;
            StartCoroutine(ResetGameDelayed());
        }
    }

    private IEnumerator ResetGameDelayed()
    {
        yield return new WaitForSeconds(1);
        Game.ResetGame();
    }

}
