/*
 * Four tileset themes; their positions are used as tileset ids when generating a random level.
 */
namespace Assets.Scripts.Enumerators {
    public enum TilesetType {
        Airlock,
        Engineering,
        Lab,
        Hangar
    }
}
