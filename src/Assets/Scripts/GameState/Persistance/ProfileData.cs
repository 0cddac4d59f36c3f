/*
 * Groups all player progress into one object: levels, energy, key passes, flags and hint count.
 * That object is written to and read from the profile save file. LoadFromFileOrDefault returns the
 * saved profile when the file exists and loads. Otherwise it builds a fresh profile from the
 * levels LevelsProvider finds and saves it immediately, so the file exists on the next run.
 */
using System;
using Assets.Scripts.PersistanceScripts;
using Assets.Scripts.Settings;
using UnityEngine;

namespace Assets.Scripts.GameState.Persistance
{
	[Serializable]
	public class ProfileData
	{
		public const string ProfileDataKey = "ProfileData";

		public LevelsDataManager LevelsDataManager;
		public EnergyData EnergyData;
		public KeyPassData KeyPassData;
		public bool FirstRunCompleted;
		public bool AdsDisabled;
		public int HintsCount;

		/// <summary>
		/// AdsDisabled and HintsCount keep their defaults of false and zero.
		/// </summary>
		public ProfileData(string[][] levelsNames)
		{
			LevelsDataManager = new LevelsDataManager(levelsNames);
			EnergyData = new EnergyData();
			KeyPassData = new KeyPassData();
			FirstRunCompleted = false;
		}

		public override string ToString()
		{
			return string.Format("Levels data: {0}\nEnergy: {1}\nKeyPasses: {2}", LevelsDataManager, EnergyData, KeyPassData);
		}

		public void SaveToFile()
		{
			DataFilesManager.SaveToFile(GameDataParameters.ProfileSaveFilePath, this);
		}

		public static ProfileData LoadFromFileOrDefault()
		{
			ProfileData profileData;

			if (System.IO.File.Exists(GameDataParameters.ProfileSaveFilePath))
			{
				profileData = DataFilesManager.LoadFromFile<ProfileData>(GameDataParameters.ProfileSaveFilePath);

				// A file that exists but loads as null is overwritten by a new profile, so its
				// previous contents are lost.
				if (profileData == null)
				{
					profileData = new ProfileData(LevelsProvider.GetLevelsSegments());
					profileData.SaveToFile();
					Debug.Log("Creating new profile data: " + profileData);
				}
				else
				{
					Debug.Log("Loading existing profile data: " + profileData);
				}
			}
			else
			{
				profileData = new ProfileData(LevelsProvider.GetLevelsSegments());
				profileData.SaveToFile();
				Debug.Log("Creating new profile data: " + profileData);
			}
			
			return profileData;
		}
	}
}
