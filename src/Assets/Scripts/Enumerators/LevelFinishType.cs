/*
 * Distinguishes an ordinary level finish from the last level of a segment or of the game.
 */
namespace Assets.Scripts.Enumerators {
    public enum LevelFinishType {
        Normal,
        LastInSegment,
        LastInGame
    }
}
