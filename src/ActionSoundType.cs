/// <summary>
/// Names the interface and gameplay events that can each have their own action sound.
/// </summary>
public enum ActionSoundType {
    BatteryDischarge,
    BatteryCharge,
    DoorsClosing,
    DoorsOpening,
    OptionsPanelShow,
    OptionsPanelHide,
    HintPanelShow,
    HintPanelHide,
    PopupShow,
    PopupHide,
    RobotJumpIn,
    EndGameParticles,
    UnlockSekcion
}
