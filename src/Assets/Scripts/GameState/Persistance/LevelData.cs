/*
 * Holds one named level's progress flags and hint usage, and whether finishing that level ends a
 * station or the game.
 */
using System;
using Assets.Scripts.Enumerators;

namespace Assets.Scripts.GameState.Persistance
{
	[Serializable]
	public class LevelData
	{
		public string Name;
		public bool Unlocked;
		public bool Completed;
		public bool Skipped;
		public int HintsUsed;
		public LevelFinishType LevelFinishType;

		/// <summary>
		/// Only the name and finish type are set here. The flags start false and HintsUsed starts
		/// at zero.
		/// </summary>
		public LevelData(string levelName, LevelFinishType levelFinishType)
		{
			Name = levelName;
			LevelFinishType = levelFinishType;
		}

		public override string ToString()
		{
			return string.Format("{0}: unlocked: {1}, completed: {2}, skipped: {3}, hints used: {4}", Name, Unlocked, Completed, Skipped, HintsUsed);
		}
	}
}
