using System.IO;
using UnityEngine;

namespace Assets.Scripts.Settings {
    public static class GameDataParameters {
        /// <summary>
        /// The player's profile, in the folder the platform keeps for the application's data.
        /// </summary>
        public static string ProfileSaveFilePath {
            get { return Path.Combine(Application.persistentDataPath, "profile.dat"); }
        }
    }
}
