/*
 * Draws arrows, dashed lines and filled progress bars out of Gizmos line segments. Every full
 * drawing method saves Gizmos.color, sets its own colour and puts the old colour back at the end,
 * so callers keep their colour. The many DrawGizmoProgressBar overloads all end in the one
 * Rect-and-Color version. They turn hex strings into colours through HexToColor, build a Rect from
 * left/top/width/height, or pick default colours with an optional red-to-green gradient.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class GizmoToolbox
{
    public static void DrawGizmoArrow(Vector3 sourceVector, Vector3 targetVector)
    {
        DrawGizmoArrow(sourceVector, targetVector, Color.green);
    }

    public static void DrawGizmoArrow(Vector3 sourceVector, Vector3 targetVector, Color color)
    {
        Color previousColor = Gizmos.color;
        Gizmos.color = color;
        float arrowLength = Vector3.Distance(sourceVector, targetVector);
        float headLength = 1.5f;
        // Angle between the backward direction (target to source) and world up, plus 90 degrees.
        // The arrow head lies in the XY plane.
        float headAngle = Vector3.Angle(sourceVector - targetVector, Vector3.up) + 90f;
        if (targetVector.x - sourceVector.x != 0f)
        {
            // The sign of dx is +1 or -1, so the factor is 0 or -2. When the arrow points toward
            // +x the angle is kept. When it points toward -x the angle becomes 180 - angle. For
            // example, source (0,0) and target (-1,0) give 180, which becomes 0, so the spokes
            // point back along +x toward the source.
            headAngle += (headAngle - 90f) * ((targetVector.x - sourceVector.x) / Mathf.Abs(targetVector.x - sourceVector.x) - 1f);
        }
        // A short arrow would be swallowed by a 1.5-unit head, so the head shrinks to four fifths
        // of the length. A length of 1 gives a head of 0.8.
        if (arrowLength < headLength + 0.15f)
        {
            headLength = arrowLength * 4f / 5f;
        }
        // Seven spokes (-3 to 3) fan out evenly across ±12 degrees around the head angle, all
        // starting at the tip.
        for (float spoke = -3f; spoke <= 3f; spoke += 1f)
        {
            float spokeAngle = headAngle + 12f * spoke / 3f;
            float spokeRadians = spokeAngle * Mathf.PI / 180f;
            Vector3 spokeDirection = new Vector3(Mathf.Cos(spokeRadians), Mathf.Sin(spokeRadians), 0f);
            Gizmos.DrawLine(targetVector, targetVector + spokeDirection * headLength);
        }
        Gizmos.DrawLine(sourceVector, targetVector);
        Gizmos.color = previousColor;
    }

    public static void DrawGizmoStrippedLine(Vector3 sourceVector, Vector3 targetVector, Color color)
    {
        DrawGizmoStrippedLine(sourceVector, targetVector, 1f, 2f, color);
    }

    public static void DrawGizmoStrippedLine(Vector3 sourceVector, Vector3 targetVector, float stripSize, float stripDistance, Color color)
    {
        float lineLength = Vector3.Distance(sourceVector, targetVector);
        // One dash plus one gap per cycle, rounded up so the final partial cycle still gets a
        // dash. With length 10, dash 1 and gap 2 this gives ceil(3.33) = 4 dashes: 0–1, 3–4, 6–7
        // and 9–10.
        int stripCount = (int)Mathf.Ceil(lineLength / (stripSize + stripDistance));
        Vector3 stripStart = sourceVector;
        Vector3 stripEnd = Vector3.MoveTowards(stripStart, targetVector, stripSize);
        Color previousColor = Gizmos.color;
        Gizmos.color = color;
        for (int i = 1; i <= stripCount; i++)
        {
            Gizmos.DrawLine(stripStart, stripEnd);
            // MoveTowards never passes the target, so dashes near the end are cut short, or shrink
            // to zero length at the target, instead of overshooting. A zero-length line gives a
            // count of 0 and nothing is drawn.
            stripStart = Vector3.MoveTowards(stripEnd, targetVector, stripDistance);
            stripEnd = Vector3.MoveTowards(stripStart, targetVector, stripSize);
        }
        Gizmos.color = previousColor;
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, Color frameColor, Color progressBarColor, Color backgroundColor)
    {
        Color previousColor = Gizmos.color;
        // Percent is kept within 0–100 so the fill never goes beyond the frame or runs backward.
        progressBarPercentValue = Mathf.Clamp(progressBarPercentValue, 0f, 100f);
        Vector3 topLeft = new Vector3(progressBarRectangle.x, progressBarRectangle.y, 0f);
        Vector3 topRight = new Vector3(progressBarRectangle.x + progressBarRectangle.width, progressBarRectangle.y, 0f);
        // The rectangle's y is its top edge and the bar extends downward, so the bottom is y minus
        // height.
        Vector3 bottomLeft = new Vector3(progressBarRectangle.x, progressBarRectangle.y - progressBarRectangle.height, 0f);
        Vector3 bottomRight = new Vector3(progressBarRectangle.x + progressBarRectangle.width, progressBarRectangle.y - progressBarRectangle.height, 0f);
        Gizmos.color = backgroundColor;
        Vector3 rowStart = topLeft;
        Vector3 rowEnd = topRight;
        // Fills with horizontal lines spaced 0.125 apart, floor(height*8 - 2) of them. A height of
        // 1 gives 6 lines, from 0.125 to 0.75 below the top.
        for (float row = 1f; row <= progressBarRectangle.height * 8f - 2f; row += 1f)
        {
            rowStart.y -= 0.125f;
            rowEnd.y -= 0.125f;
            Gizmos.DrawLine(rowStart, rowEnd);
        }
        Gizmos.color = progressBarColor;
        rowStart = topLeft;
        rowEnd = topLeft;
        // Fill width scales with percent: a width of 4 at 25% gives 1.
        rowEnd.x += progressBarRectangle.width * progressBarPercentValue / 100f;
        for (float row = 1f; row <= progressBarRectangle.height * 8f - 2f; row += 1f)
        {
            rowStart.y -= 0.125f;
            rowEnd.y -= 0.125f;
            Gizmos.DrawLine(rowStart, rowEnd);
        }
        // The frame is drawn after both fills, so its outline sits over them.
        Gizmos.color = frameColor;
        Gizmos.DrawLine(topLeft, topRight);
        Gizmos.DrawLine(topRight, bottomRight);
        Gizmos.DrawLine(bottomRight, bottomLeft);
        Gizmos.DrawLine(bottomLeft, topLeft);
        Gizmos.color = previousColor;
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, string hexFrameColor, string hexProgressBarColor, string hexBackgroundColor)
    {
        DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, HexToColor(hexFrameColor), HexToColor(hexProgressBarColor), HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, Color frameColor, string hexProgressBarColor, string hexBackgroundColor)
    {
        DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, frameColor, HexToColor(hexProgressBarColor), HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, string hexFrameColor, Color progressBarColor, string hexBackgroundColor)
    {
        DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, HexToColor(hexFrameColor), progressBarColor, HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, string hexFrameColor, string hexProgressBarColor, Color backgroundColor)
    {
        DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, HexToColor(hexFrameColor), HexToColor(hexProgressBarColor), backgroundColor);
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, Color frameColor, Color progressBarColor, string hexBackgroundColor)
    {
        DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, frameColor, progressBarColor, HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, Color frameColor, string hexProgressBarColor, Color backgroundColor)
    {
        DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, frameColor, HexToColor(hexProgressBarColor), backgroundColor);
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, string hexFrameColor, Color progressBarColor, Color backgroundColor)
    {
        DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, HexToColor(hexFrameColor), progressBarColor, backgroundColor);
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue)
    {
        DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, true);
    }

    public static void DrawGizmoProgressBar(Rect progressBarRectangle, float progressBarPercentValue, bool autoColorGradient)
    {
        // Fixed defaults: dark green frame, green bar, grey background.
        Color frameColor = new Color(0f, 0.5f, 0f);
        Color progressBarColor = new Color(0f, 0.8f, 0f);
        Color backgroundColor = HexToColor("AFAFAF");
        // Progress is not clamped here; the full drawing method clamps the percent separately.
        float progress = progressBarPercentValue / 100f;
        if (autoColorGradient)
        {
            // Red stays at 1 up to 50% and then falls to 0; green rises from 0 to 1 by 50%. So 25%
            // gives r=1, g=0.5, and 75% gives r=0.5, g=1.
            progressBarColor.r = Mathf.Clamp01(2f - progress * 2f);
            progressBarColor.g = Mathf.Clamp01(progress * 2f);
        }
        DrawGizmoProgressBar(progressBarRectangle, progressBarPercentValue, frameColor, progressBarColor, backgroundColor);
    }

    public static void DrawGizmoProgressBar(float left, float top, float width, float height, float progressBarPercentValue, Color frameColor, Color progressBarColor, Color backgroundColor)
    {
        DrawGizmoProgressBar(new Rect(left, top, width, height), progressBarPercentValue, frameColor, progressBarColor, backgroundColor);
    }

    public static void DrawGizmoProgressBar(float left, float top, float width, float height, float progressBarPercentValue, string hexFrameColor, string hexProgressBarColor, string hexBackgroundColor)
    {
        DrawGizmoProgressBar(new Rect(left, top, width, height), progressBarPercentValue, HexToColor(hexFrameColor), HexToColor(hexProgressBarColor), HexToColor(hexBackgroundColor));
    }

    public static void DrawGizmoProgressBar(float left, float top, float width, float height, float progressBarPercentValue)
    {
        DrawGizmoProgressBar(new Rect(left, top, width, height), progressBarPercentValue, true);
    }

    public static void DrawGizmoProgressBar(float left, float top, float width, float height, float progressBarPercentValue, bool autoColorGradient)
    {
        DrawGizmoProgressBar(new Rect(left, top, width, height), progressBarPercentValue, autoColorGradient);
    }

    private static Color HexToColor(string hexColor)
    {
        string hexDigits;
        // A "#" or "0x" prefix is skipped, and the text after its first occurrence is read.
        // Otherwise the whole string is taken as digits.
        if (hexColor.IndexOf("#") > -1)
        {
            hexDigits = hexColor.Substring(hexColor.IndexOf("#") + 1);
        }
        else if (hexColor.IndexOf("0x") > -1)
        {
            hexDigits = hexColor.Substring(hexColor.IndexOf("0x") + 2);
        }
        else
        {
            hexDigits = hexColor;
        }
        byte alpha = byte.MaxValue;
        // The first six digits are read as red, green and blue pairs. "#FF8000" gives 255, 128, 0.
        // Fewer than six digits makes Substring throw, and non-hex text makes byte.Parse throw.
        byte red = byte.Parse(hexDigits.Substring(0, 2), NumberStyles.HexNumber);
        byte green = byte.Parse(hexDigits.Substring(2, 2), NumberStyles.HexNumber);
        byte blue = byte.Parse(hexDigits.Substring(4, 2), NumberStyles.HexNumber);
        // Any digits after the sixth are read as the alpha byte. Without them, alpha stays fully
        // opaque at 255.
        if (hexDigits.Length >= 7)
        {
            alpha = (byte)Mathf.Clamp(byte.Parse(hexDigits.Substring(6), NumberStyles.HexNumber), 0, 255);
        }
        return new Color32(red, green, blue, alpha);
    }
}
