/*
 * Loads every text asset under the Levels resources folder once, keyed by asset name, and infers
 * the station layout from which names exist. For each tileset type it formats names with level
 * numbers 1, 2, 3 and so on, and stops at the first missing number. For example, if levels 1, 2
 * and 4 exist, that station gets only 1 and 2.
 */
using System.Collections.Generic;
using Assets.Scripts.PersistanceScripts;
using Assets.Scripts.Settings;
using UnityEngine;

namespace Assets.Scripts.GameState.Persistance
{
	public static class LevelsProvider
	{
		private static readonly Dictionary<string, string> Levels;

		static LevelsProvider()
		{
			Levels = new Dictionary<string, string>();

			TextAsset[] levelText = Resources.LoadAll<TextAsset>("Levels/");

			for (int i = 0; i < levelText.Length; i++)
			{
				// If two assets share a name, the later one overwrites the earlier.
				Levels[levelText[i].name] = levelText[i].ToString();
			}
		}

		public static string[][] GetLevelsSegments()
		{
			int stationsCount = LevelsParameters.TilesetTypes.Length;
			string[][] levels = new string[stationsCount][];

			for (int i = 0; i < stationsCount; i++)
			{
				List<string> stationLevels = new List<string>();
				int levelNum = 1;

				string levelName = string.Format(LevelsParameters.LevelsNameSequence, LevelsParameters.TilesetTypes[i], levelNum);

				while (Levels.ContainsKey(levelName))
				{
					stationLevels.Add(levelName);

					levelNum++;
					levelName = string.Format(LevelsParameters.LevelsNameSequence, LevelsParameters.TilesetTypes[i], levelNum);
				}

				levels[i] = stationLevels.ToArray();
			}

			return levels;
		}

		public static string GetLevelData(string name)
		{
			// An unknown name gives an empty string rather than throwing.
			return Levels.ContainsKey(name) ? Levels[name] : string.Empty;
		}
	}
}
