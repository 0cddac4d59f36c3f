/*
 * The snapshot after a move, together with a feature map keyed by tile, which is generated from
 * that snapshot once at construction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Solver.Datatypes
{
    public class MoveResult
    {
        public WorldSnapshot MoveSnapshot;
        public Dictionary<Tile, SpecialFeatureType> UsedFeaturesTileMap;

        public MoveResult(WorldSnapshot snapshot)
        {
            MoveSnapshot = snapshot;
            UsedFeaturesTileMap = snapshot.GenerateSpecialFeatureTypesMap();
        }
    }
}
