using System.Collections.Generic;
using Assets.Scripts.GameState;
using Assets.Scripts.Models;

/// <summary>
/// Represents saved state of particular tile or of the whole level
/// </summary>
public class WorldSnapshot
{
	public TileStateSnapshot[] DynamicTilesSnapshots;

	private readonly World _world;

	public WorldSnapshot(World world)
	{
		_world = world;
		CreateSnapshots();
	}

	/// <summary>
	/// Captures every dynamic tile in World.DynamicTiles order. Compare relies on that order
	/// matching between snapshots.
	/// </summary>
	private void CreateSnapshots()
	{
		DynamicTilesSnapshots = new TileStateSnapshot[_world.DynamicTiles.Count];

		for (int i = 0; i < DynamicTilesSnapshots.Length; i++)
		{
			DynamicTilesSnapshots[i] = new TileStateSnapshot(_world.DynamicTiles[i]);
		}
	}

	public void Revert()
	{
		// first clear all assigned map fields
		for (int i = 0; i < DynamicTilesSnapshots.Length; i++)
		{
			DynamicTilesSnapshots[i].ClearOwnTile();
		}

		// then revert tiles to their previous positions
		for (int i = 0; i < DynamicTilesSnapshots.Length; i++)
		{
			DynamicTilesSnapshots[i].Revert();
		}
	}

	public bool Compare(WorldSnapshot snap)
	{
		// loop through all tiles, if position differs return false, if all the same return true
		for (int i = 0; i < DynamicTilesSnapshots.Length; i++)
		{
			if (snap.DynamicTilesSnapshots[i].PreviousX != DynamicTilesSnapshots[i].PreviousX ||
				snap.DynamicTilesSnapshots[i].PreviousY != DynamicTilesSnapshots[i].PreviousY)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Only tiles whose recorded feature is not None are added to the map.
	/// </summary>
	public Dictionary<Tile, SpecialFeatureType> GenerateSpecialFeatureTypesMap()
	{
		var specialFeaturesMap = new Dictionary<Tile, SpecialFeatureType>();

		for (int i = 0; i < DynamicTilesSnapshots.Length; i++)
		{
			if (DynamicTilesSnapshots[i].PreviousSpecialFeatureUsed != SpecialFeatureType.None)
			{
				specialFeaturesMap[DynamicTilesSnapshots[i].MovedTile] = DynamicTilesSnapshots[i].PreviousSpecialFeatureUsed;
			}
		}

		return specialFeaturesMap;
	}
}
