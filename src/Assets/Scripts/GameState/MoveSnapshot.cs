/*
 * Records the state of the tiles that take part in a move and can restore it later. Reverting
 * restores only the snapshots that report themselves as valid.
 */
using System.Collections.Generic;

namespace Assets.Scripts.GameState
{
    public class MoveSnapshot
    {
        public TileStateSnapshot[] InvolvedTilesSnapshots;

        public static MoveSnapshot CreateMoveSnapshot(Tile tile)
        {
            var tileSnapshot = new TileStateSnapshot(tile);
            return new MoveSnapshot { InvolvedTilesSnapshots = new[] { tileSnapshot } };
        }

        public static MoveSnapshot CreateMoveSnapshot(List<Tile> tiles)
        {
            // One snapshot per tile, in input order. An empty list gives a snapshot whose revert
            // does nothing.
            var tileSnapshots = new TileStateSnapshot[tiles.Count];

            for (int i = 0; i < tiles.Count; i++)
            {
                tileSnapshots[i] = new TileStateSnapshot(tiles[i]);
            }

            return new MoveSnapshot { InvolvedTilesSnapshots = tileSnapshots };
        }

        public void RevertToLastSnapshot()
        {
            foreach (var tileSnapshot in InvolvedTilesSnapshots)
            {
                if (tileSnapshot.IsValid())
                {
                    tileSnapshot.Revert();
                }
            }
        }
    }
}
