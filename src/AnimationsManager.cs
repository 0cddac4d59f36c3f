/*
 * Queues and plays tile and robot animations in response to game-logic events. Start subscribes to
 * GameLogicManager's grab, not-grabbable and move events, and each handler raises AnimationStarted
 * at once. It then starts a sequencer coroutine that waits until no other sequence is active and
 * marks itself active. The sequencer raises AnimationStep before each stage and AnimationFinished
 * at the end, which also clears the active flag. Stages with several behaviours run their
 * animations together and wait for all of them through a shared completion dictionary, and the
 * speed properties let animation code scale movement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Options_Scripts;
using Assets.Scripts.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationsManager : SingletonPerSceneMonoBehaviour<AnimationsManager>
{
    /// Animation settings:
    [SerializeField, Range(0f, 50f)] private float _tilesMoveAnimationSpeed = 12f;
    [SerializeField, Range(0f, 50f)] private float _robotHandMoveAnimationSpeed = 25f;
    /// <summary>
    /// Used instead of the GameSettings multiplier, but only when running in the editor with the
    /// level editor scene active.
    /// </summary>
    [SerializeField, Range(0f, 10f)] private float _editorAnimationsMultiplier = 5f;

    private GameLogicManager _gameLogicManager;

    public event Action AnimationStarted;
    public event Action<TileActionAnimationType> AnimationStep;
    public event Action<TileActionAnimationType> AnimationFinished;
    /// <summary>
    /// Maps each running animation coroutine to whether it has finished; every
    /// AnimationsHandlerCoroutine call replaces it, so only the latest concurrent group is tracked.
    /// </summary>
    private Dictionary<Coroutine, bool> _completedAnimations;
    /// <summary>
    /// Set by a sequencer once it starts its stages and cleared only in RiseAnimationFinishedEvent;
    /// other sequencers poll it every frame and wait while it is true.
    /// </summary>
    private bool _animationSequenceActive;

    private RobotBehaviour Robot
    {
        get { return WorldPresentationManager.Instance.Robot; }
    }

    public bool AnimationActive
    {
        get { return _animationSequenceActive; }
    }

    public float TilesMoveAnimationSpeed
    {
        get
        {
            // Example: a tile speed of 12 with multiplier 5 gives 60 in the editor's level editor
            // scene; anywhere else 12 is scaled by GameSettings.AnimationSpeedMultiplier.
            if (Application.isEditor)
            {
                if (SceneManager.GetActiveScene().name.Equals(SceneNames.LevelEditorScene))
                {
                    return _tilesMoveAnimationSpeed * _editorAnimationsMultiplier;
                }
            }

            return _tilesMoveAnimationSpeed * GameSettings.AnimationSpeedMultiplier;
        }
    }

    public float RobotHandMoveAnimationSpeed
    {
        get
        {
            if (Application.isEditor)
            {
                if (SceneManager.GetActiveScene().name.Equals(SceneNames.LevelEditorScene))
                {
                    return _robotHandMoveAnimationSpeed * _editorAnimationsMultiplier;
                }
            }

            return _robotHandMoveAnimationSpeed * GameSettings.AnimationSpeedMultiplier;
        }
    }


    private void Start()
    {
        _gameLogicManager = GameLogicManager.Instance;
        _gameLogicManager.TileGrabbed += OnTileGrabbed;
        _gameLogicManager.TileNotGrabbable += OnTileNotGrabbable;
        _gameLogicManager.TilesMoved += OnTilesMoved;
    }

    private void OnTileGrabbed(Tile tile)
    {
        TileBehaviourBase tileBehaviour = GameData.GetTileBehaviour(tile);
        // A grabbed tile of type Player starts the let-go sequence instead of the grab sequence.
        if (tile.Type == TileType.Player)
        {
            StartTileLetGoAnimationSequence(tileBehaviour);
        }
        else
        {
            StartTileGrabbedAnimationSequence(tileBehaviour);
        }
    }

    private void OnTileNotGrabbable(Tile tile, Direction direction)
    {
        Debug.Log("Can't grab this!");
    }

    private void OnTilesMoved(Tile[] tiles)
    {
        TileBehaviourBase[] tilesBehaviours = GameData.GetTilesBehaviours(tiles);
        StartTileMovedAnimationSequence(tilesBehaviours);
    }

    public IEnumerator LevelFinishedCoroutine(LevelFinishType levelFinishType)
    {
        yield return Robot.GameFinishCoroutine();
    }

    private void StartTileGrabbedAnimationSequence(TileBehaviourBase tileBehaviour)
    {
        // AnimationStarted fires when the sequence is requested, which can be several frames
        // before its first step if another sequence is still running.
        RiseAnimationStartedEvent();
        StartCoroutine(TileGrabbedAnimationSeqencer(tileBehaviour));
    }

    private void StartTileMovedAnimationSequence(TileBehaviourBase[] tilesBehaviours)
    {
        RiseAnimationStartedEvent();
        StartCoroutine(TilesMovedAnimationSequencer(tilesBehaviours));
    }

    private void StartTileLetGoAnimationSequence(TileBehaviourBase tileBehaviour)
    {
        RiseAnimationStartedEvent();
        StartCoroutine(TileLetGoAnimationSeqencer(tileBehaviour));
    }

    private IEnumerator TileGrabbedAnimationSeqencer(TileBehaviourBase tileBehaviour)
    {
        // If several sequencers are waiting, the first to resume after the flag clears sets it
        // again, so the rest keep waiting and sequences do not overlap.
        while (_animationSequenceActive)
        {
            yield return null;
        }

        _animationSequenceActive = true;
        RiseAnimationStepEvent(TileActionAnimationType.ArmExtend);

        // Assigned before the arm-extend stage, so the robot already holds the new tile while the
        // robot and the tile animate together.
        Robot.GrabbedTileBehaviour = tileBehaviour;

        yield return StartConcurrentAnimations(TileActionAnimationType.ArmExtend, Robot, tileBehaviour);

        RiseAnimationStepEvent(TileActionAnimationType.Grabbed);

        yield return StartConcurrentAnimations(TileActionAnimationType.Grabbed, Robot, tileBehaviour);

        RiseAnimationFinishedEvent(TileActionAnimationType.Grabbed);
    }

    private IEnumerator TilesMovedAnimationSequencer(TileBehaviourBase[] tilesBehaviours)
    {
        while (_animationSequenceActive)
        {
            yield return null;
        }

        _animationSequenceActive = true;
        RiseAnimationStepEvent(TileActionAnimationType.Move);

        yield return StartConcurrentAnimations(TileActionAnimationType.Move, tilesBehaviours);

        RiseAnimationFinishedEvent(TileActionAnimationType.Move);
    }

    private IEnumerator TileLetGoAnimationSeqencer(TileBehaviourBase tileBehaviour)
    {
        while (_animationSequenceActive)
        {
            yield return null;
        }

        _animationSequenceActive = true;
        RiseAnimationStepEvent(TileActionAnimationType.LetGo);

        // The robot's current tile is saved before being replaced, so the let-go and arm-return
        // stages animate both the new tile and the one being released.
        TileBehaviourBase previouslyGrabbedTile = Robot.GrabbedTileBehaviour;
        Robot.GrabbedTileBehaviour = tileBehaviour;

        yield return StartConcurrentAnimations(TileActionAnimationType.LetGo, tileBehaviour, previouslyGrabbedTile);

        RiseAnimationStepEvent(TileActionAnimationType.ArmReturn);

        yield return StartConcurrentAnimations(TileActionAnimationType.ArmReturn, tileBehaviour,
            previouslyGrabbedTile);

        RiseAnimationFinishedEvent(TileActionAnimationType.ArmReturn);
    }

    private Coroutine StartConcurrentAnimations(TileActionAnimationType animationType,
        params TileBehaviourBase[] tilesBehaviours)
    {
        // A single behaviour's animation coroutine is returned directly, so the caller yields on
        // it without using the completion dictionary.
        if (tilesBehaviours.Length == 1)
        {
            return tilesBehaviours[0].StartAnimation(animationType);
        }

        return StartCoroutine(AnimationsHandlerCoroutine(animationType, tilesBehaviours));
    }

    private IEnumerator AnimationsHandlerCoroutine(TileActionAnimationType animationType,
        params TileBehaviourBase[] tilesBehaviours)
    {
        _completedAnimations = new Dictionary<Coroutine, bool>(tilesBehaviours.Length);

        for (int i = 0; i < tilesBehaviours.Length; i++)
        {
            Coroutine animationCoroutine = tilesBehaviours[i].StartAnimation(animationType);
            // StartCoroutine runs AnimationMonitor immediately up to its first yield, so its
            // dictionary entry exists before the wait loop below checks it.
            StartCoroutine(AnimationMonitor(animationCoroutine));
        }

        // Ends once every tracked entry is true; with no entries, for example when every animation
        // returned null, it ends at once.
        while (_completedAnimations.ContainsValue(false))
        {
            yield return null;
        }
    }

    private IEnumerator AnimationMonitor(Coroutine animationCoroutine)
    {
        // A null coroutine means no animation was started, so it gets no entry and is never waited
        // for.
        if (animationCoroutine == null)
        {
            yield break;
        }

        _completedAnimations.Add(animationCoroutine, false);
        yield return animationCoroutine;
        _completedAnimations[animationCoroutine] = true;
    }

    private void RiseAnimationStartedEvent()
    {
        if (AnimationStarted != null)
        {
            AnimationStarted();
        }
    }

    private void RiseAnimationStepEvent(TileActionAnimationType animationType)
    {
        if (AnimationStep != null)
        {
            AnimationStep(animationType);
        }
    }

    private void RiseAnimationFinishedEvent(TileActionAnimationType animationType)
    {
        if (AnimationFinished != null)
        {
            AnimationFinished(animationType);
        }

        // Clearing the flag after the event lets a waiting sequencer begin on a following frame.
        _animationSequenceActive = false;
    }

    public void SwitchRobotAnimationState(RobotAnimState state)
    {
        Robot.SwitchAnimatorState(state);
    }

    public void SwitchHandAnimationState(HandAnimState state)
    {
        Robot.SwitchHandAnimatorState(state);
    }

    public void DisableRobotHandGameObject()
    {
        Robot.DisableHandGameObject();
    }
}
