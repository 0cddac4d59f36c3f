/*
 * Shows the editor controls only while editing. The object starts hidden and appears when the
 * world is recreated, play stops or the solver window closes. It hides when play starts or the
 * solver window opens.
 */
using UnityEngine;

public class EditorActionsBehaviour : MonoBehaviour
{
    private void Start()
    {
        gameObject.SetActive(false);

        WorldPresentationManager.Instance.WorldRecreated += EnableEditor;
        EditorUiActionsListener.PlayButtonClicked += DisableEditor;
        EditorUiActionsListener.StopPlayButtonClicked += EnableEditor;
        EditorUiActionsListener.SolverWindowOpened += DisableEditor;
        EditorUiActionsListener.SolverWindowClosed += EnableEditor;
    }

    private void OnDestroy()
    {
        // The listener events are static and outlive this object, so these handlers must be
        // removed here.
        EditorUiActionsListener.PlayButtonClicked -= DisableEditor;
        EditorUiActionsListener.StopPlayButtonClicked -= EnableEditor;
        EditorUiActionsListener.SolverWindowOpened -= DisableEditor;
        EditorUiActionsListener.SolverWindowClosed -= EnableEditor;
    }

    private void EnableEditor()
    {
        gameObject.SetActive(true);
    }

    private void DisableEditor()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Forwards the click to the shared static listener so subscribers elsewhere can handle the
    /// quick snapshot.
    /// </summary>
    public void QuicksnapshotClicked()
    {
        EditorUiActionsListener.RaiseQuickSnapshotClicked();
    }
}
