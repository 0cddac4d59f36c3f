using System;
using UnityEngine;

public static class GraphicDebugToolbox
{
    public static void DrawCross(Vector3 centerPoint, float armsLength)
    {
        // default(Color) is fully transparent black, so these overloads draw lines that cannot be
        // seen unless a colour is given.
        GraphicDebugToolbox.DrawCross(centerPoint, armsLength, default(Color), 0f,true);
    }

    public static void DrawCross(Vector3 centerPoint, float armsLength,Color color)
    {
        GraphicDebugToolbox.DrawCross(centerPoint, armsLength, color, 0f, true);
    }

    public static void DrawCross(Vector3 centerPoint, float armsLength,Color color,float displayDuration)
    {
        GraphicDebugToolbox.DrawCross(centerPoint, armsLength, color, displayDuration, true);
    }

    /// <summary>
    /// Each arm extends armsLength in both directions, so each axis line is twice armsLength long.
    /// </summary>
    public static void DrawCross(Vector3 centerPoint, float armsLength,Color color,float displayDuration, bool depthTest)
    {
        Debug.DrawLine(centerPoint + Vector3.down * armsLength, centerPoint + Vector3.up * armsLength, color, displayDuration, depthTest);
        Debug.DrawLine(centerPoint + Vector3.left * armsLength, centerPoint + Vector3.right * armsLength, color, displayDuration, depthTest);
        Debug.DrawLine(centerPoint + Vector3.forward * armsLength, centerPoint + Vector3.back * armsLength, color, displayDuration, depthTest);
    }

    public static void DrawCircle(Vector3 centerPoint, float radius, Vector3 planeNormal)
    {
        GraphicDebugToolbox.DrawCircle(centerPoint, radius, planeNormal, default(Color), 0f, true);
    }

    public static void DrawCircle(Vector3 centerPoint, float radius, Vector3 planeNormal, Color color)
    {
        GraphicDebugToolbox.DrawCircle(centerPoint, radius, planeNormal, color, 0f, true);
    }

    public static void DrawCircle(Vector3 centerPoint, float radius, Vector3 planeNormal, Color color, float displayDuration)
    {
        GraphicDebugToolbox.DrawCircle(centerPoint, radius, planeNormal, color, displayDuration, true);
    }

    public static void DrawCircle(Vector3 centerPoint, float radius, Vector3 planeNormal, Color color, float displayDuration, bool depthTest)
    {
        Vector3 vector;
        // The reference vector must not be parallel to the normal, or the cross product below
        // would be zero; up and down therefore use forward.
        if (planeNormal == Vector3.up || planeNormal == Vector3.down)
        {
            vector = Vector3.forward;
        }
        else
        {
            vector = Vector3.up;
        }
        // The two axes are perpendicular to each other and to the normal, so they span the
        // circle's plane.
        Vector3 vector2 = Vector3.Cross(vector, planeNormal).normalized;
        Vector3 b = Vector3.Cross(vector2, planeNormal).normalized;
        Vector3 vector3 = centerPoint + vector2 * (float)(radius * Math.Cos(0.0)) + b * (float)(radius * Math.Sin(0.0));
        // Stepping by 0.1 degree gives about 3600 segments per circle; float accumulation means
        // the last step may fall short of exactly 360 degrees.
        for (float num = 0f; num <= 360f; num += 0.1f)
        {
            double num2 = (double)num * 3.1415926535897931 / 180.0;
            float d = (float)(radius * Math.Cos(num2));
            float d2 = (float)(radius * Math.Sin(num2));
            Vector3 vector4 = centerPoint + vector2 * d + b * d2;
            Debug.DrawLine(vector3, vector4, color, displayDuration, depthTest);
            vector3 = vector4;
        }
    }

    public static void DrawWireSphere(Vector3 centerPoint, float radius)
    {
        GraphicDebugToolbox.DrawWireSphere(centerPoint, radius, default(Color), 0f, true);
    }

    public static void DrawWireSphere(Vector3 centerPoint, float radius,Color color)
    {
        GraphicDebugToolbox.DrawWireSphere(centerPoint, radius, color, 0f, true);
    }

    public static void DrawWireSphere(Vector3 centerPoint, float radius,Color color,float displayDuration)
    {
        GraphicDebugToolbox.DrawWireSphere(centerPoint, radius, color, displayDuration, true);
    }

    /// <summary>
    /// Three circles, one on each axis plane, all share the same centre and radius.
    /// </summary>
    public static void DrawWireSphere(Vector3 centerPoint, float radius,Color color,float displayDuration,bool depthTest)
    {
        GraphicDebugToolbox.DrawCircle(centerPoint, radius, Vector3.forward, color, displayDuration, depthTest);
        GraphicDebugToolbox.DrawCircle(centerPoint, radius, Vector3.up, color, displayDuration, depthTest);
        GraphicDebugToolbox.DrawCircle(centerPoint, radius, Vector3.right, color, displayDuration, depthTest);
    }
}
