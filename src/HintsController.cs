/*
 * Plays a sequence of hint moves with an animated hand. ShowTips fetches directions, raises
 * HintsModeStarted and reloads the level, then starts once the reload completes. StartTutorialMode
 * starts at once without reloading. Each finished hint move reported by GameController advances to
 * the next direction. After the last move, or on HintStopped, HandleHintsFinish hides the object,
 * unhooks the handlers, clears state and raises HintsModeFinished.
 */
using System;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using UnityEngine;

public class HintsController : SingletonPerSceneMonoBehaviour<HintsController>
{
	public Animator TutorialHandAnimator;
	public event Action HintsModeStarted;
	public event Action HintsModeFinished;

	public bool IsActive { get; private set; }
	
	private Direction[] _hintDirections;

	private int _hintCounter;
	
	protected override void Awake()
	{
		base.Awake();
		
		gameObject.SetActive(false);

		UiActionsListener.HintStopped += HandleHintsFinish;
	}

	private void OnDestroy()
	{
		UiActionsListener.HintStopped -= HandleHintsFinish;
	}

	public void ShowTips(UserActionType hintType)
	{
		// IsActive is set before the directions are checked, so it stays true if InitializeHints
		// returns early.
		IsActive = true;
		// May be null or empty; InitializeHints checks for that.
		_hintDirections = GameLogicManager.Instance.Game.HintDirections(hintType);

		InitializeHints();
	}

	private void InitializeHints()
	{
		if (_hintDirections == null || _hintDirections.Length < 1)
		{
			Debug.LogWarning("Hints array is null or empty");
			return;
		}
		
		if (HintsModeStarted != null)
		{
			HintsModeStarted();
		}
		
		// Subscribes before reloading so the completion is not missed. StartHints unsubscribes
		// itself, so it runs once per reload.
		WorldPresentationManager.Instance.RestartCompleted += StartHints;
		WorldPresentationManager.Instance.ReloadLevel();
	}

	private void StartHints()
	{
		gameObject.SetActive(true);
		// Shows the first direction immediately. TryNextHint then sets the same trigger again,
		// since the counter is still zero.
		SwitchHintAnimationState(_hintDirections[0]);

		GameController.Instance.NextHintStarted += OnHintMoveStarted;
		GameController.Instance.NextHintFinished += OnHintMoveFinished;

		WorldPresentationManager.Instance.RestartCompleted -= StartHints;
		
		TryNextHint();
	}

	private void TryNextHint()
	{
		// Trace with directions [Left, Up]: the first call sends Left and sets the counter to 1,
		// the next sends Up and sets it to 2, and the third call finishes.
		if (_hintCounter < _hintDirections.Length)
		{
			GameController.Instance.SetNextHintDirection(_hintDirections[_hintCounter]);
			SwitchHintAnimationState(_hintDirections[_hintCounter]);
			
			_hintCounter++;
		}
		else
		{
			HandleHintsFinish();
		}
	}

	private void SwitchHintAnimationState(Direction direction)
	{
		TutorialHandAnimator.SetTrigger(direction.ToString());
	}
	
	private void OnHintMoveStarted()
	{
	}

	private void OnHintMoveFinished()
	{
		TryNextHint();
	}

	private void HandleHintsFinish()
	{
		gameObject.SetActive(false);

		_hintCounter = 0;
		_hintDirections = null;

		// GameController may already be destroyed, for example when this runs from OnDestroy-time
		// events.
		if (GameController.Instance != null)
		{
			GameController.Instance.SetNextHintDirection(null);
			GameController.Instance.NextHintStarted -= OnHintMoveStarted;
			GameController.Instance.NextHintFinished -= OnHintMoveFinished;
		}

		if (HintsModeFinished != null)
		{
			HintsModeFinished();
		}

		IsActive = false;
	}

	/// <summary>
	/// Unlike ShowTips, this does not reload the level, raise HintsModeStarted or set IsActive.
	/// </summary>
	public void StartTutorialMode()
	{
		_hintDirections = GameLogicManager.Instance.Game.HintDirections(UserActionType.FullHint);
		
		if (_hintDirections == null || _hintDirections.Length < 1)
		{
			Debug.LogWarning("Tutorial hints array empty.");
			return;
		}

		StartHints();
	}
}
