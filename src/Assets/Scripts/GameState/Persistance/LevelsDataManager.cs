/*
 * Builds and queries progress records for every level. The constructor walks the per-station name
 * arrays and creates one LevelData per name. It stores those same objects both in each StationData
 * and in the flat LevelsData array, so a flag set through either view shows in the other. Lookups
 * scan LevelsData, which is ordered by station and then by level.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Enumerators;
using Assets.Scripts.Extensions;
using Assets.Scripts.Settings;
using UnityEngine;

namespace Assets.Scripts.GameState.Persistance
{
	[Serializable]
	public class LevelsDataManager
	{
		public LevelData[] LevelsData;
		public StationData[] LevelStations;

		public LevelsDataManager(string[][] levelsNames)
		{
			int stationCount = levelsNames.Length;
			LevelStations = new StationData[stationCount];
			LevelsData = new LevelData[0];
			// Only a capacity estimate, but it reads levelsNames[0], so at least one station is
			// required.
			List<LevelData> levelsSection = new List<LevelData>(stationCount * (levelsNames[0].Length * 2));

			LevelData levelData;
			for (int i = 0; i < levelsNames.Length; i++)
			{
				LevelFinishType levelFinishType;

				for (int j = 0; j < levelsNames[i].Length; j++)
				{
					// The last level of each station ends that station, and the last level of the
					// last station is marked LastInGame.
					if (j == levelsNames[i].Length - 1)
					{
						levelFinishType = i == levelsNames.Length - 1 ? LevelFinishType.LastInGame : LevelFinishType.LastInSegment;
					}
					else
					{
						levelFinishType = LevelFinishType.Normal;
					}

					levelData = new LevelData(levelsNames[i][j], levelFinishType);

					levelsSection.Add(levelData);
				}

				LevelStations[i] = new StationData(levelsSection.ToArray());
				// Both arrays are copied out of the list before Clear, so the list can be reused
				// for the next station without altering this one.
				LevelsData = LevelsData.Add(levelsSection.ToArray());
				levelsSection.Clear();
			}

			Debug.Log("Initialize levels data: " + LevelsData.ContentsToString());
			
			FirstProfileInitialization();
		}
		
		public override string ToString()
		{
			return string.Format("Total levels: {2};\nStations ({0}): {1}", LevelStations.Length, LevelStations.ContentsToString("\n"), LevelsData.Length);
		}

		private void FirstProfileInitialization()
		{
			// Unlocks the first InitialUnlockedLevelsCount entries of the flat list, which may
			// span stations. That count must not exceed the total number of levels.
			for (int i = 0; i < LevelsParameters.InitialUnlockedLevelsCount; i++)
			{
				LevelsData[i].Unlocked = true;
			}
		}
		
		/// <summary>
		/// Returns the earliest level that is neither completed nor skipped, or null when every
		/// level is done.
		/// </summary>
		public LevelData GetFirstIncompleteLevel()
		{
			LevelData levelData = null;
			for (int i = 0; i < LevelsData.Length; i++)
			{
				if (!LevelsData[i].Completed && !LevelsData[i].Skipped)
				{
					levelData = LevelsData[i];
					break;
				}
			}

			return levelData;
		}
		
		public LevelData GetLastUnlockedLevel()
		{
			LevelData levelData = null;
			// Scans backwards so the furthest unlocked level wins. Returns null if none is
			// unlocked.
			for (int i = LevelsData.Length - 1; i >= 0; i--)
			{
				if (LevelsData[i].Unlocked)
				{
					levelData = LevelsData[i];
					break;
				}
			}

			return levelData;
		}
		
		public int GetLevelDataIndex(LevelData levelData)
		{
			return LevelsData.IndexOf(levelData);
		}

		public LevelData GetLevelData(string levelName)
		{
			if (string.IsNullOrEmpty(levelName))
			{
				return null;
			}

			LevelData levelData = null;
			for (int i = 0; i < LevelsData.Length; i++)
			{
				// The match ignores case and skips null entries. A null or empty name, or no
				// match, yields null.
				if (LevelsData[i] != null && levelName.Equals(LevelsData[i].Name, StringComparison.OrdinalIgnoreCase))
				{
					levelData = LevelsData[i];
					break;
				}
			}

			return levelData;
		}

		public int GetCompletedLevelsCount()
		{
			int count = 0;
			for (int i = 0; i < LevelsData.Length; i++)
			{
				if (LevelsData[i].Completed)
				{
					count++;
				}
			}

			return count;
		}
	}
}
