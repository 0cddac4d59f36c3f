using System;

/// <summary>
/// Various custom extension methods for DateTime and TimeSpan classes.
/// </summary>
public static class DateTimeExtensions
{
    /// <summary>
    /// Converts DateTime to Unix timestamp.
    /// </summary>
    /// <param name="value">The DateTime instance.</param>
    /// <returns>Current DateTime as Unix timestamp.</returns>
    public static int ToUnixTimestamp(this DateTime value)
    {
        // Whole seconds since 1970-01-01 UTC, truncated, e.g. 1970-01-02 00:00 UTC gives 86400.
        // Local or unspecified values are converted to UTC first.
        return (int)Math.Truncate(value.ToUniversalTime().Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
    }

    /// <summary>
    /// Returns current date as Unix timestamp.
    /// </summary>
    /// <returns>Current date as Unix timestamp.</returns>
    public static TimeSpan UnixTimestamp(this DateTime ignored)
    {
        // The receiver is ignored; the span is measured from the epoch to the current UTC time.
        return DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1));
    }
}
