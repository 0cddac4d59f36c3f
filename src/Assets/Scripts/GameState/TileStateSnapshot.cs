/*
 * Records one tile's position and used special feature at capture time so the tile can be moved
 * back. Revert restores the position, sets the feature to None and resets the tile. WorldSnapshot
 * reads the recorded feature to build its feature map.
 */
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.GameState
{
	/// <summary>
	/// Represents previous position of a tile before the given action was performed (move, etc.)
	/// </summary>
	public class TileStateSnapshot
	{
		public Tile MovedTile;
		public int PreviousX;
		public int PreviousY;
		public SpecialFeatureType PreviousSpecialFeatureUsed;

		public TileStateSnapshot(Tile movedTile)
		{
			MovedTile = movedTile;
			PreviousX = movedTile.X;
			PreviousY = movedTile.Y;
			PreviousSpecialFeatureUsed = movedTile.SpecialFeatureUsed;
		}

		/// <summary>
		/// Valid only when the tile has moved since capture.
		/// </summary>
		public bool IsValid()
		{
			if (MovedTile.X == PreviousX && MovedTile.Y == PreviousY)
			{
				return false;
			}

			return true;
		}

		public void Revert()
		{
			MovedTile.SetTilePosition(PreviousX, PreviousY, true);
			MovedTile.SpecialFeatureUsed = SpecialFeatureType.None;
			MovedTile.Reset();
		}

		public void ClearOwnTile()
		{
			MovedTile.ClearOwnTile();
		}

		/// <summary>
		/// Does not override object.Equals. Snapshots with the same recorded coordinates count as
		/// equal even when they belong to different tiles.
		/// </summary>
		public bool Equals(TileStateSnapshot obj)
		{
			if (PreviousX == obj.PreviousX && PreviousY == obj.PreviousY)
			{
				return true;
			}

			return false;
		}
	}
}
