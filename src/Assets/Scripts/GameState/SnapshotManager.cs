/*
 * Keeps an undo history of world snapshots. AddMoveSnapshot pushes the previously buffered
 * snapshot and buffers the new one. RevertToLastSnapshot pops the newest pushed entry and reverts
 * the world to it. The start snapshot, taken at construction, refills the buffer after
 * ClearSnapshots or when the stack empties. SnapshotCountChanged reports true when no undo steps
 * remain.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Models;

namespace Assets.Scripts.GameState
{
	/// <summary>
	/// Manages all actions performed in the game so it could restore previous known states of the game.
	/// </summary>
	public class SnapshotManager
	{
		private WorldSnapshot _startSnapshot;

		private readonly Stack<WorldSnapshot> _snapshots;

		/// <summary>
		/// Holds the latest snapshot not yet on the stack. It is null until ClearSnapshots or the
		/// first AddMoveSnapshot.
		/// </summary>
		private WorldSnapshot _snapshotBuffer;

		public event Action<bool> SnapshotCountChanged;

		public bool IsEmpty
		{
			get { return _snapshots.Count == 0; }
		}

		public SnapshotManager(World world)
		{
			_snapshots = new Stack<WorldSnapshot>();
			_startSnapshot = new WorldSnapshot(world);

			if (SnapshotCountChanged != null)
			{
				SnapshotCountChanged(true);
			}
		}

		public void SetStartSnapshot(WorldSnapshot snapshot)
		{
			_startSnapshot = snapshot;
		}

		public void ClearSnapshots()
		{
			_snapshots.Clear();
			_snapshotBuffer = _startSnapshot;

			if (SnapshotCountChanged != null)
			{
				SnapshotCountChanged(true);
			}
		}

		public void AddMoveSnapshot(WorldSnapshot snapshot)
		{
			if (snapshot == null)
			{
				return;
			}

			// Trace: after ClearSnapshots the buffer is S0. Adding A pushes S0 and buffers A.
			// Adding B pushes A and buffers B. Undo then pops A and reverts to it, and a second
			// undo pops S0.
			if (_snapshotBuffer != null)
			{
				_snapshots.Push(_snapshotBuffer);
			}

			_snapshotBuffer = snapshot;

			if (SnapshotCountChanged != null)
			{
				SnapshotCountChanged(false);
			}
		}

		public void RevertToLastSnapshot()
		{
			if (_snapshots.Count > 0)
			{
				WorldSnapshot lastSnapshot = _snapshots.Pop();
				lastSnapshot.Revert();

				if (_snapshots.Count == 0)
				{
					_snapshotBuffer = _startSnapshot;
				}
				else
				{
					_snapshotBuffer = lastSnapshot;
				}
			}

			if (SnapshotCountChanged != null)
			{
				SnapshotCountChanged(_snapshots.Count <= 0);
			}
		}

		/// <summary>
		/// Reverts the world only. The stack and buffer are left unchanged.
		/// </summary>
		public void RevertToBeginning()
		{
			_startSnapshot.Revert();
		}

		public int SnapshotsCount()
		{
			return _snapshots.Count;
		}
	}
}
