using System;

/// <summary>
/// Various custom extension methods for DateTime and TimeSpan classes.
/// </summary>
public static class TimeSpanExtensions
{
    /// <summary>
    /// Returns total number of seconds for this span, but as integer.
    /// </summary>
    /// <param name="span">This span instance.</param>
    /// <returns>Total seconds for this time span, as integer.</returns>
    public static int TotalSecondsInt(this TimeSpan span)
    {
        // Truncates toward zero: 1.9 s gives 1 and -1.9 s gives -1.
        return (int)Math.Truncate(span.TotalSeconds);
    }

}
