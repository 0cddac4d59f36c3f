/// <summary>
/// Robot animation states, from idle and arm extension through game finished.
/// </summary>
public enum RobotAnimState {
    Idle,
    ArmExtending,
    HoldingSomething,
    Pulling,
    PullingTo,
    HitBySomething,
    HandReturned,
    GameFinished
}
