using UnityEngine;

public static class Vector3ExtensionMethods
{
    /// <summary>
    /// Converts this Vector3 to Vector2.
    /// </summary>
    /// <param name="thisVector">This Vector3.</param>
    public static Vector2 ToVector2(this Vector3 thisVector)
    {
        // The z component is dropped.
        return new Vector2(thisVector.x, thisVector.y);
    }

    /// <summary>
    /// Returns the sum of all three axes (x, y, z) of this vector.
    /// </summary>
    public static float GetSummedAxes(this Vector3 vector)
    {
        // Signs can cancel: (1, -1, 0) sums to 0.
        return vector.x + vector.y + vector.z;
    }

    /// <summary>
    /// Returns the summed length of all three axes (abs(x) + abs(y) + abs(z)) of this vector.
    /// </summary>
    public static float GetAbsoluteAxesLength(this Vector3 vector)
    {
        // For example, (1, -2, 3) gives 6.
        return Mathf.Abs(vector.x) + Mathf.Abs(vector.y) + Mathf.Abs(vector.z);
    }

    /// <summary>
    /// Returns a vector with the same x axis value as this vector, but with the specified Y axis value.
    /// </summary>
    public static Vector3 WithY(this Vector3 v, float y)
    {
        // Both x and z are kept.
        return new Vector3(v.x, y, v.z);
    }

    /// <summary>
    /// Returns a vector with the same y axis value as this vector, but with the specified X axis value.
    /// </summary>
    public static Vector3 WithX(this Vector3 v, float x)
    {
        // Both y and z are kept.
        return new Vector3(x, v.y, v.z);
    }

    /// <summary>
    /// Returns a vector with the same y axis value as this vector, but with the specified Z axis value.
    /// </summary>
    public static Vector3 WithZ(this Vector3 v, float z)
    {
        // Both x and y are kept.
        return new Vector3(v.x, v.y, z);
    }
}
