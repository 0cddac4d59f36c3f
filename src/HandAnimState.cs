/// <summary>
/// Two hand animation states: Idle and GrabbedTankIdle.
/// </summary>
public enum HandAnimState {
    Idle,
    GrabbedTankIdle
}
