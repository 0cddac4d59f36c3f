using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;

public static class GizmoToolbox
{
    public static void DrawGizmoArrow(Vector3 sourceVector, Vector3 targetVector)
    {
        GizmoToolbox.DrawGizmoArrow(sourceVector, targetVector, Color.green);
    }

    public static void DrawGizmoArrow(Vector3 sourceVector, Vector3 targetVector, Color color)
    {
        Color color2 = Gizmos.color;
        Gizmos.color = color;
        float num = Vector3.Distance(sourceVector, targetVector);
        float num2 = 1.5f;
        // The head angle is measured in the XY plane only and starts 90 degrees off the direction
        // from target to source.
        float num3 = Vector3.Angle(sourceVector - targetVector, Vector3.up) + 90f;
        if (targetVector.x - sourceVector.x != 0f)
        {
            // When the target lies left of the source the multiplier is -2, which mirrors the
            // angle; when x is equal this step is skipped to avoid dividing by zero.
            num3 += (num3 - 90f) * ((targetVector.x - sourceVector.x) / Mathf.Abs(targetVector.x - sourceVector.x) - 1f);
        }
        // For short arrows the head shrinks to four fifths of the arrow length so it never reaches
        // past the source; a length of 1 gives a head of 0.8.
        if (num < num2 + 0.15f)
        {
            num2 = num * 4f / 5f;
        }
        // Seven spokes spread 4 degrees apart fan 12 degrees either side of the head angle to draw
        // a filled-looking head.
        for (float num4 = -3f; num4 <= 3f; num4 += 1f)
        {
            Vector3 vector = Vector3.zero;
            float num5 = num3 + 12f * num4 / 3f;
            float num6 = num5 * 3.1415927f / 180f;
            Vector3 a = new Vector3(Mathf.Cos(num6), Mathf.Sin(num6), 0f);
            vector = a * num2;
            Gizmos.DrawLine(targetVector, targetVector + vector);
        }
        Gizmos.DrawLine(sourceVector, targetVector);
        Gizmos.color = color2;
    }

    public static void DrawGizmoStrippedLine(Vector3 sourceVector, Vector3 targetVector, Color color)
    {
        GizmoToolbox.DrawGizmoStrippedLine(sourceVector, targetVector, 1f, 2f, color);
    }

    public static void DrawGizmoStrippedLine(Vector3 sourceVector, Vector3 targetVector, float stripSize, float stripDistance, Color color)
    {
        float num = Vector3.Distance(sourceVector, targetVector);
        // Rounding up means the last dash can run into the target, because MoveTowards clamps at
        // the target and never overshoots it.
        int num2 = (int)Mathf.Ceil(num / (stripSize + stripDistance));
        Vector3 vector = sourceVector;
        Vector3 b = Vector3.MoveTowards(vector, targetVector, stripSize);
        Color color2 = Gizmos.color;
        Gizmos.color = color;
        // Each pass draws one dash, then skips the gap and measures the next dash from the end of
        // that gap.
        for (int i = 1; i <= num2; i++)
        {
            Gizmos.DrawLine(vector, b);
            vector = Vector3.MoveTowards(b, targetVector, stripDistance);
            b = Vector3.MoveTowards(vector, targetVector, stripSize);
        }
        Gizmos.color = color2;
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, Color frameColor, Color progressBarColor, Color backgroundColor)
    {
        Color color = Gizmos.color;
        // Values outside 0 to 100 are clamped so the fill never leaves the frame or runs
        // backwards.
        progressBarPercentValue = Mathf.Clamp(progressBarPercentValue, 0f, 100f);
        Vector3 vector = new Vector3(progressBarRectangle.x, progressBarRectangle.y, 0f);
        Vector3 vector2 = new Vector3(progressBarRectangle.x + progressBarRectangle.width, progressBarRectangle.y, 0f);
        // The rectangle grows downward from y, so the bottom edge is y minus height.
        Vector3 vector3 = new Vector3(progressBarRectangle.x, progressBarRectangle.y - progressBarRectangle.height, 0f);
        Vector3 vector4 = new Vector3(progressBarRectangle.x + progressBarRectangle.width, progressBarRectangle.y - progressBarRectangle.height, 0f);
        Gizmos.color = backgroundColor;
        Vector3 vector5 = vector;
        Vector3 vector6 = vector2;
        // Rows are drawn every 0.125 units, eight per unit of height, and the last two rows are
        // left out so the fill stays inside the frame; a height of 1 gives six rows.
        for (float num = 1f; num <= progressBarRectangle.height * 8f - 2f; num += 1f)
        {
            vector5.y -= 0.125f;
            vector6.y -= 0.125f;
            Gizmos.DrawLine(vector5, vector6);
        }
        // The fill is drawn after the background so it lies on top of it, and the frame comes
        // last.
        Gizmos.color = progressBarColor;
        vector5 = vector;
        vector6 = vector;
        vector6.x += progressBarRectangle.width * progressBarPercentValue / 100f;
        for (float num2 = 1f; num2 <= progressBarRectangle.height * 8f - 2f; num2 += 1f)
        {
            vector5.y -= 0.125f;
            vector6.y -= 0.125f;
            Gizmos.DrawLine(vector5, vector6);
        }
        Gizmos.color = frameColor;
        Gizmos.DrawLine(vector, vector2);
        Gizmos.DrawLine(vector2, vector4);
        Gizmos.DrawLine(vector4, vector3);
        Gizmos.DrawLine(vector3, vector);
        Gizmos.color = color;
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, string hexFrameColor, string hexProgressBarColor, string hexBackgroundColor)
    {
        GizmoToolbox.DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, GizmoToolbox.HexToColor(hexFrameColor), GizmoToolbox.HexToColor(hexProgressBarColor), GizmoToolbox.HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, Color frameColor, string hexProgressBarColor, string hexBackgroundColor)
    {
        GizmoToolbox.DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, frameColor, GizmoToolbox.HexToColor(hexProgressBarColor), GizmoToolbox.HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, string hexFrameColor, Color progressBarColor, string hexBackgroundColor)
    {
        GizmoToolbox.DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, GizmoToolbox.HexToColor(hexFrameColor), progressBarColor, GizmoToolbox.HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, string hexFrameColor, string hexProgressBarColor, Color backgroundColor)
    {
        GizmoToolbox.DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, GizmoToolbox.HexToColor(hexFrameColor), GizmoToolbox.HexToColor(hexProgressBarColor), backgroundColor);
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, Color frameColor, Color progressBarColor, string hexBackgroundColor)
    {
        GizmoToolbox.DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, frameColor, progressBarColor, GizmoToolbox.HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, Color frameColor, string hexProgressBarColor, Color backgroundColor)
    {
        GizmoToolbox.DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, frameColor, GizmoToolbox.HexToColor(hexProgressBarColor), backgroundColor);
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, string hexFrameColor, Color progressBarColor, Color backgroundColor)
    {
        GizmoToolbox.DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, GizmoToolbox.HexToColor(hexFrameColor), progressBarColor, backgroundColor);
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue)
    {
        GizmoToolbox.DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, true);
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, bool autoColorGradient)
    {
        // These names do not match their values: "red" is the dark green frame and "green" is the
        // fill colour.
        Color red = new Color(0f, 0.5f, 0f);
        Color green = new Color(0f, 0.8f, 0f);
        Color hexBackgroundColor = GizmoToolbox.HexToColor("AFAFAF");
        float num = progressBarPercentValue / 100f;
        if (autoColorGradient)
        {
            // With the gradient on, red runs from 1 to 0 over the upper half and green from 0 to 1
            // over the lower half; at 50 percent both are 1.
            green.r = Mathf.Clamp01(2f - num * 2f);
            green.g = Mathf.Clamp01(num * 2f);
        }
        GizmoToolbox.DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, red, green, hexBackgroundColor);
    }

    public static void DrawGizmoProgressBar(float left, float top, float width, float height, float progressBarPercentValue, Color frameColor, Color progressBarColor, Color backgroundColor)
    {
        GizmoToolbox.DrawGizmoProgressBar(new Rect(left, top, width, height), progressBarPercentValue, frameColor, progressBarColor, backgroundColor);
    }

    public static void DrawGizmoProgressBar(float left, float top, float width, float height, float progressBarPercentValue, string hexFrameColor, string hexProgressBarColor, string hexBackgroundColor)
    {
        GizmoToolbox.DrawGizmoProgressBar(new Rect(left, top, width, height), progressBarPercentValue, GizmoToolbox.HexToColor(hexFrameColor), GizmoToolbox.HexToColor(hexProgressBarColor), GizmoToolbox.HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(float left, float top, float width, float height, float progressBarPercentValue)
    {
        GizmoToolbox.DrawGizmoProgressBar(new Rect(left, top, width, height), progressBarPercentValue, true);
    }

    public static void DrawGizmoProgressBar(float left, float top, float width, float height, float progressBarPercentValue, bool autoColorGradient)
    {
        GizmoToolbox.DrawGizmoProgressBar(new Rect(left, top, width, height), progressBarPercentValue, autoColorGradient);
    }

    /// <summary>
    /// Accepts "RRGGBB" or "RRGGBBAA", with an optional "#" or "0x" prefix; alpha defaults to 255.
    /// Fewer than six hex digits throws.
    /// </summary>
    private static Color HexToColor(string hexColor)
    {
        string s;
        if (hexColor.IndexOf("#") > -1)
        {
            s = hexColor.Substring(hexColor.IndexOf("#") + 1);
        }
        else if (hexColor.IndexOf("0x") > -1)
        {
            s = hexColor.Substring(hexColor.IndexOf("0x") + 2);
        }
        else
        {
            s = hexColor;
        }
        byte b = 0;
        byte b2 = 0;
        byte b3 = 0;
        byte b4 = byte.MaxValue;
        b = byte.Parse(s.Substring(0, 2), NumberStyles.HexNumber);
        b2 = byte.Parse(s.Substring(2, 2), NumberStyles.HexNumber);
        b3 = byte.Parse(s.Substring(4, 2), NumberStyles.HexNumber);
        if (s.Length >= 7)
        {
            // Everything after the sixth digit is read as alpha, so a single digit is accepted and
            // more than two digits can overflow the byte parse.
            b4 = (byte)Mathf.Clamp((int)byte.Parse(s.Substring(6), NumberStyles.HexNumber), 0, 255);
        }
        return new Color32(b, b2, b3, b4);
    }
}
