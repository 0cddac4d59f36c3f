/*
 * Five room states: Missing, Locked, Available, Skipped and Completed.
 */
namespace Assets.Scripts.Enumerators {
    public enum SpaceStationRoomState {
        Missing,
        Locked,
        Available,
        Skipped,
        Completed
    }
}
