/*
 * Acts as a static relay between editor UI controls and the code reacting to them. Each button or
 * window event is a public static Action. Each Raise method invokes it only when something is
 * subscribed, so raising with no listeners does nothing.
 */
using System;

public class EditorUiActionsListener
{
	/// <summary>
	/// These are plain public fields, not events, so any code can invoke them directly, and
	/// assigning with = replaces every existing subscriber.
	/// </summary>
	public static Action SaveButtonClicked;

	public static Action LoadButtonClicked;
	
	public static Action<int, int> NewLevelButtonClicked;

	public static Action SolveButtonClicked;

	public static Action PlayButtonClicked;

	public static Action StopPlayButtonClicked;

	public static Action SolverWindowOpened;

	public static Action SolverWindowClosed;

	public static Action QuickSnapshotClicked;

	public static void RaiseQuickSnapshotClicked()
	{
		if (QuickSnapshotClicked != null)
		{
			QuickSnapshotClicked();
		}
	}

	public static void RaiseSaveButtonClicked()
	{
		if (SaveButtonClicked != null)
		{
			SaveButtonClicked();
		}
	}

	public static void RaiseLoadButtonClicked()
	{
		if (LoadButtonClicked != null)
		{
			LoadButtonClicked();
		}
	}
	
	/// <summary>
	/// Passes both integers through unchanged to the subscribers.
	/// </summary>
	public static void RaiseNewLevelButtonClicked(int x, int y)
	{
		if (NewLevelButtonClicked != null)
		{
			NewLevelButtonClicked(x, y);
		}
	}

	public static void RaiseSolveButtonClicked()
	{
		if (SolveButtonClicked != null)
		{
			SolveButtonClicked();
		}
	}

	public static void RaisePlayButtonClicked()
	{
		if (PlayButtonClicked != null)
		{
			PlayButtonClicked();
		}
	}

	public static void RaiseStopPlayButtonClicked()
	{
		if (StopPlayButtonClicked != null)
		{
			StopPlayButtonClicked();
		}
	}

	/// <summary>
	/// Its name differs from the field it raises, SolverWindowOpened.
	/// </summary>
	public static void RaiseSolverWindowOpen()
	{
		if (SolverWindowOpened != null)
		{
			SolverWindowOpened();
		}
	}

	public static void RaiseSolverWindowClosed()
	{
		if (SolverWindowClosed != null)
		{
			SolverWindowClosed();
		}
	}
}
