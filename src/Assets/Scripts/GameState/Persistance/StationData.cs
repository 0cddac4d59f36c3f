/*
 * Wraps one station's levels in order, giving indexed access, a count and position lookup.
 */
using System;
using Assets.Scripts.Extensions;

namespace Assets.Scripts.GameState.Persistance
{
	[Serializable]
	public class StationData
	{
		public LevelData[] LevelsData;

		public StationData(LevelData[] levelsData)
		{
			LevelsData = levelsData;
		}

		public LevelData this[int index]
		{
			get { return LevelsData[index]; }
			set { LevelsData[index] = value; }
		}

		public int LevelsCount
		{
			get { return LevelsData.Length; }
		}

		public override string ToString()
		{
			return string.Format("Levels ({0}): {1}", LevelsData.Length, LevelsData.ContentsToString(" | "));
		}
		
		/// <summary>
		/// Gives the position within this station, which differs from the flat-list index
		/// LevelsDataManager returns for the same level.
		/// </summary>
		public int GetLevelDataIndex(LevelData levelData)
		{
			return LevelsData.IndexOf(levelData);
		}
	}
}
