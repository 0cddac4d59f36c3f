/*
 * One solver move: the snapshot it leads to, the direction sequence that produces it, whether it
 * wins, and the map of features used, keyed by tile.
 */
using System.Collections.Generic;
using Assets.Scripts.GameStateScripts;

namespace Solver.Datatypes
{
    public class Move
    {
        public WorldSnapshot MoveSnapshot;
        public Dictionary<Tile, SpecialFeatureType> UsedFeaturesTileMap;
        public Direction[] ActionSequence;
        public bool IsWinning;

        public Move(WorldSnapshot moveSnapshot, Direction[] actionSequence, bool isWinning = false, Dictionary<Tile, SpecialFeatureType> usedFeaturesTileMap = null)
        {
            MoveSnapshot = moveSnapshot;
            UsedFeaturesTileMap = usedFeaturesTileMap;
            ActionSequence = actionSequence;
            IsWinning = isWinning;
        }

        /// <summary>
        /// Takes both the snapshot and the feature map from the MoveResult. moveResult must not be
        /// null.
        /// </summary>
        public Move(MoveResult moveResult, Direction[] actionSequence, bool isWinning = false)
        {
            MoveSnapshot = moveResult.MoveSnapshot;
            UsedFeaturesTileMap = moveResult.UsedFeaturesTileMap;
            ActionSequence = actionSequence;
            IsWinning = isWinning;
        }
    }
}
