/*
 * A finished solution stored as an ordered list of states. The first state is the start, and each
 * later state carries the move that led to it. The constructor aggregates per-tile statistics over
 * every move. The methods flatten the path into one direction list, one snapshot list, or the hint
 * split points.
 */
using System.Collections.Generic;
using Assets.Scripts.GameState;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Solver.Datatypes;
using UnityEngine;

namespace Solver.Datatypes
{
    public class Solution
    {
        public readonly List<SolutionState> States;
        public readonly Dictionary<Tile, TileStatistics> Statistics;

        public Solution(List<SolutionState> solutionStates)
        {
            States = solutionStates;
            Statistics = new Dictionary<Tile, TileStatistics>();
            SaveTileStatistics();
        }

        public Direction[] GetActionSequence()
        {
            var directions = new List<Direction>();

            // Index 0 is skipped because the start state has no move.
            for (var i = 1; i < States.Count; i++)
            {
                directions.AddRange(States[i].CurrentMove.ActionSequence);
            }

            return directions.ToArray();
        }

        /// <summary>
        /// Returns move counts used as split points. With 10 states (9 moves): 9 × 0.33 = 2.97
        /// rounds to 3, and 9 × 0.66 = 5.94 rounds to 6.
        /// </summary>
        public int[] GetHintSteps(float firstPartPercentage = 0.33f, float secondPartPercentage = 0.66f)
        {
            var hintsAmount = new[] { 0, 0 };

            hintsAmount[0] = Mathf.RoundToInt((States.Count - 1) * firstPartPercentage);
            hintsAmount[1] = Mathf.RoundToInt((States.Count - 1) * secondPartPercentage);

            return hintsAmount;
        }

        public WorldSnapshot[] GetSnapshotSequence()
        {
            var snapshotSequence = new List<WorldSnapshot>();

            for (var i = 0; i < States.Count; i++)
            {
                snapshotSequence.Add(States[i].StateSnapshot);
            }

            return snapshotSequence.ToArray();
        }

        /// <summary>
        /// For each move after the start, every dynamic tile snapshot is passed to the Aggregate
        /// method of its MovedTile's entry. An entry is created the first time a tile appears.
        /// </summary>
        private void SaveTileStatistics()
        {
            for (var i = 1; i < States.Count; i++)
            {
                for (var j = 0; j < States[i].CurrentMove.MoveSnapshot.DynamicTilesSnapshots.Length; j++)
                {
                    var tileSnapshot = States[i].CurrentMove.MoveSnapshot.DynamicTilesSnapshots[j];
                    if (!Statistics.ContainsKey(tileSnapshot.MovedTile))
                    {
                        Statistics[tileSnapshot.MovedTile] = new TileStatistics();
                    }
                    Statistics[tileSnapshot.MovedTile].Aggregate(tileSnapshot);
                }
            }
        }
    }
}
