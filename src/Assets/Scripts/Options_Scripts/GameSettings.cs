using UnityEngine;

namespace Assets.Scripts.Options_Scripts
{
    /// <summary>
    /// The player's settings, kept in PlayerPrefs for the next start. The animation speed is set
    /// as the slider's raw value, 0 to 1, and read as a multiplier from 0.5 to 2 (1 at the middle).
    /// </summary>
    public static class GameSettings
    {
        private const string SfxVolumeKey = "SfxVolume";
        private const string MusicVolumeKey = "MusicVolume";
        private const string AnimationSpeedKey = "AnimationSpeed";

        public static float SfxVolume
        {
            get { return PlayerPrefs.GetFloat(SfxVolumeKey, 1f); }
            set { Save(SfxVolumeKey, value); }
        }

        public static float MusicVolume
        {
            get { return PlayerPrefs.GetFloat(MusicVolumeKey, 1f); }
            set { Save(MusicVolumeKey, value); }
        }

        public static float AnimationSpeedMultiplier
        {
            get { return Mathf.Pow(2f, GetRawAnimationSpeedMultiplier() * 2f - 1f); }
            set { Save(AnimationSpeedKey, Mathf.Clamp01(value)); }
        }

        public static float GetRawAnimationSpeedMultiplier()
        {
            return PlayerPrefs.GetFloat(AnimationSpeedKey, 0.5f);
        }

        private static void Save(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
        }
    }
}
