/// <summary>
/// Various custom extension methods for int type.
/// </summary>
public static class IntegerExtensionMethods
{
    /// <summary>
    /// Converts this int value to a corresponding boolean.
    /// </summary>
    /// <param name="thisInt">This int.</param>
    /// <returns>False, if this is 0; true in all other cases.</returns>
    public static bool ToBool(this int thisInt)
    {
        return thisInt != 0;
    }

    /// <summary>
    /// Returns true, if this number is even.
    /// </summary>
    public static bool IsEven(this int thisInt)
    {
        // Also holds for negatives: -4 % 2 is 0, while -3 % 2 is -1.
        return thisInt % 2 == 0;
    }

    /// <summary>
    /// Converts this number of seconds to minutes: 90 gives 1.5.
    /// </summary>
    public static float ToMinute(this int thisInt)
    {
        // Dividing by 60f keeps the fraction; integer division would drop it.
        return thisInt / 60f;
    }
}
