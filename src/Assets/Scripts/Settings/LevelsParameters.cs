/*
 * Level settings: how many levels start unlocked, the two-part level name format, and the names of
 * every TilesetType value, built by reflection and then cached.
 */
namespace Assets.Scripts.Settings
{
    public static class LevelsParameters
    {
        public const int InitialUnlockedLevelsCount = 1;
        /// <summary>
        /// Two-part format: string.Format(LevelsNameSequence, "A", 2) gives "A_2".
        /// </summary>
        public const string LevelsNameSequence = "{0}_{1}";

        private static string[] _tilesetTypeNames;
        public static string[] TilesetTypes
        {
            get
            {
                // The array is built on the first read and the same instance is returned
                // afterwards, so any change a caller makes to it is seen by all later callers.
                if (_tilesetTypeNames == null)
                {
                    var tilesetTypes = System.Enum.GetValues(typeof(Enumerators.TilesetType));
                    _tilesetTypeNames = new string[tilesetTypes.Length];
                    for (var type = 0; type < _tilesetTypeNames.Length; type++)
                    {
                        _tilesetTypeNames[type] = tilesetTypes.GetValue(type).ToString();
                    }
                }
                return _tilesetTypeNames;
            }
        }
    }
}
