/*
 * Converts float durations between seconds, minutes and hours, and formats them as colon-separated
 * clock text.
 */
using System;
using UnityEngine;

public static class Converter
{
    public static string ToTime(float hours)
    {
        TimeSpan time = TimeSpan.FromHours(hours);
        // Hours come out whole and unpadded, while minutes and seconds are two digits, so 1.5
        // gives "1:30:00".
        return string.Format("{00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    public static string ToTimeMinute(float minutes)
    {
        TimeSpan time = TimeSpan.FromMinutes(minutes);
        return string.Format("{00}:{1:00}", time.Minutes, time.Seconds);
    }

    public static float ToHour(float second)
    {
        // Converts through minutes, so 7200 seconds becomes 120 minutes and then 2 hours.
        return ToMinute(second) / 60f;
    }

    public static float ToMinute(float second)
    {
        return second / 60f;
    }
}
