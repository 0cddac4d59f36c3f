/// <summary>
/// Special features a move can involve, such as pulling or transmission box use.
/// </summary>
public enum SpecialFeatureType {
    None,
    PulledTo,
    PulledByPlayer,
    PulledByMagnes,
    MovedThrough,
    PulledOthers,
    TankMoved,
    MovedWithPlayer,
    TransmissionBoxUsed,
    TransmissionBoxMoved,
}
