/// <summary>
/// Shared tolerance constant for comparing float values, equal to 0.005.
/// </summary>
public static class FloatTolerance {
    public const float Default = 0.005f;
}
