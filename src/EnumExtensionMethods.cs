using System;

/// <summary>
/// Various custom extension methods for Enums.
/// </summary>
public static class EnumExtensionMethods
{
    /// <summary>
    /// Returns the byte value for this Enum.
    /// </summary>
    /// <param name="thisEnum">This Enum.</param>
    public static byte ToByte(this Enum thisEnum)
    {
        // Convert.ToByte throws OverflowException when the underlying value is outside 0..255.
        return Convert.ToByte(thisEnum);
    }
    
    /// <summary>
    /// Returns the Int value for this Enum.
    /// </summary>
    /// <param name="thisEnum">This Enum.</param>
    public static int ToInt(this Enum thisEnum)
    {
        // Convert.ToInt32 throws OverflowException for long or unsigned values outside the int
        // range.
        return Convert.ToInt32(thisEnum);
    }
}
