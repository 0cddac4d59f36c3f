/*
 * Shows the editor's Play and Stop buttons, with only one visible at a time. The panel is hidden
 * until a world is created and while the solver window is open. PlayClick and StopPlayClick swap
 * the visible button and raise the editor events that start or end play mode. Every world
 * recreation shows the panel again with Play visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayModePanelBehaviour : MonoBehaviour {

	public Button PlayButton;
	public Button StopPlayButton;

	// Use this for initialization
	void Start () {
		// Start keeps running after the hide, so the subscriptions below are still made.
		gameObject.SetActive(false);
		WorldPresentationManager.Instance.WorldRecreated += () => gameObject.SetActive(true);
		WorldPresentationManager.Instance.WorldRecreated += OnWorldRecreated;

		EditorUiActionsListener.SolverWindowOpened += OnSolverWindowOpened;
		EditorUiActionsListener.SolverWindowClosed += OnSolverWindowClosed;
	}

	void OnDestroy() {
		EditorUiActionsListener.SolverWindowOpened -= OnSolverWindowOpened;
		EditorUiActionsListener.SolverWindowClosed -= OnSolverWindowClosed;
	}

	private void OnSolverWindowOpened() {
		gameObject.SetActive(false);
	}

	private void OnSolverWindowClosed() {
		gameObject.SetActive(true);
	}

	/// <summary>
	/// The buttons are swapped before the event is raised, so the UI shows the new state before the
	/// handlers run.
	/// </summary>
	public void PlayClick() {
		StopPlayButton.gameObject.SetActive(true);
		PlayButton.gameObject.SetActive(false);
		EditorUiActionsListener.RaisePlayButtonClicked();
	}

	public void StopPlayClick() {
		StopPlayButton.gameObject.SetActive(false);
		PlayButton.gameObject.SetActive(true);
		EditorUiActionsListener.RaiseStopPlayButtonClicked();
	}

	private void OnWorldRecreated() {
		PlayButton.gameObject.SetActive(true);
		StopPlayButton.gameObject.SetActive(false);
	}
}
