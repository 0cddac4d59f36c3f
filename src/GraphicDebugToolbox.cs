/*
 * Draws debug crosses, circles and wire spheres as line segments through Debug.DrawLine. The
 * shorter overloads fill in defaults: colour default(Color), which is transparent black (0,0,0,0),
 * a duration of 0 and depth testing on. Then they pass everything to the full version.
 * DrawWireSphere is built from three DrawCircle calls.
 */
using System;
using UnityEngine;

public static class GraphicDebugToolbox
{
    public static void DrawCross(Vector3 centerPoint, float armsLength)
    {
        DrawCross(centerPoint, armsLength, default(Color), 0f,true);
    }

    public static void DrawCross(Vector3 centerPoint, float armsLength,Color color)
    {
        DrawCross(centerPoint, armsLength, color, 0f, true);
    }

    public static void DrawCross(Vector3 centerPoint, float armsLength,Color color,float displayDuration)
    {
        DrawCross(centerPoint, armsLength, color, displayDuration, true);
    }

    public static void DrawCross(Vector3 centerPoint, float armsLength,Color color,float displayDuration, bool depthTest)
    {
        // Three axis-aligned lines through the centre, each 2*armsLength long.
        Debug.DrawLine(centerPoint + Vector3.down * armsLength, centerPoint + Vector3.up * armsLength, color, displayDuration, depthTest);
        Debug.DrawLine(centerPoint + Vector3.left * armsLength, centerPoint + Vector3.right * armsLength, color, displayDuration, depthTest);
        Debug.DrawLine(centerPoint + Vector3.forward * armsLength, centerPoint + Vector3.back * armsLength, color, displayDuration, depthTest);
    }

    public static void DrawCircle(Vector3 centerPoint, float radius, Vector3 planeNormal)
    {
        DrawCircle(centerPoint, radius, planeNormal, default(Color), 0f, true);
    }

    public static void DrawCircle(Vector3 centerPoint, float radius, Vector3 planeNormal, Color color)
    {
        DrawCircle(centerPoint, radius, planeNormal, color, 0f, true);
    }

    public static void DrawCircle(Vector3 centerPoint, float radius, Vector3 planeNormal, Color color, float displayDuration)
    {
        DrawCircle(centerPoint, radius, planeNormal, color, displayDuration, true);
    }

    public static void DrawCircle(Vector3 centerPoint, float radius, Vector3 planeNormal, Color color, float displayDuration, bool depthTest)
    {
        Vector3 reference;
        // The reference direction must not be parallel to the normal, or the cross product would
        // be zero. Forward is used for a vertical normal and up for every other normal.
        if (planeNormal == Vector3.up || planeNormal == Vector3.down)
        {
            reference = Vector3.forward;
        }
        else
        {
            reference = Vector3.up;
        }
        // The first axis is perpendicular to the reference and the normal. The second is
        // perpendicular to the first and the normal. Together they span the circle's plane.
        Vector3 firstAxis = Vector3.Cross(reference, planeNormal).normalized;
        Vector3 secondAxis = Vector3.Cross(firstAxis, planeNormal).normalized;
        // Starts at angle 0, the point radius along the first axis, so the first segment has zero
        // length.
        Vector3 previousPoint = centerPoint + firstAxis * (float)(radius * Math.Cos(0.0)) + secondAxis * (float)(radius * Math.Sin(0.0));
        // Steps of 0.1 degree give about 3600 segments per circle. Each segment joins the previous
        // point to the next point on the circle.
        for (float angle = 0f; angle <= 360f; angle += 0.1f)
        {
            double radians = angle * Math.PI / 180.0;
            float firstOffset = (float)(radius * Math.Cos(radians));
            float secondOffset = (float)(radius * Math.Sin(radians));
            Vector3 point = centerPoint + firstAxis * firstOffset + secondAxis * secondOffset;
            Debug.DrawLine(previousPoint, point, color, displayDuration, depthTest);
            previousPoint = point;
        }
    }

    public static void DrawWireSphere(Vector3 centerPoint, float radius)
    {
        DrawWireSphere(centerPoint, radius, default(Color), 0f, true);
    }

    public static void DrawWireSphere(Vector3 centerPoint, float radius,Color color)
    {
        DrawWireSphere(centerPoint, radius, color, 0f, true);
    }

    public static void DrawWireSphere(Vector3 centerPoint, float radius,Color color,float displayDuration)
    {
        DrawWireSphere(centerPoint, radius, color, displayDuration, true);
    }

    public static void DrawWireSphere(Vector3 centerPoint, float radius,Color color,float displayDuration,bool depthTest)
    {
        // Normals of forward, up and right give circles in the XY, XZ and YZ planes.
        DrawCircle(centerPoint, radius, Vector3.forward, color, displayDuration, depthTest);
        DrawCircle(centerPoint, radius, Vector3.up, color, displayDuration, depthTest);
        DrawCircle(centerPoint, radius, Vector3.right, color, displayDuration, depthTest);
    }
}
