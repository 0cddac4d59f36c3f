using UnityEngine;

/// <summary>
/// Various custom extension methods for Transform components.
/// </summary>
public static class TransformExtensionMethods
{
    /// <summary>
    /// Returns the local bounds of this transform, defined as minimum and maximum corners,
    /// of the bounding box encompassing this transform and its visual representation (e.g.
    /// Renderers). If this transform represents UI component, its bounds will be calculated
    /// based on its RectTransform properties.
    /// </summary>
    /// <param name="targetTransform">This transform instance.</param>
    /// <returns>Bounds encompassing this transform.</returns>
    public static Bounds GetLocalBounds(this Transform targetTransform)
    {
        Bounds bounds;

        // Checked first, so UI elements use their rect even when they also carry a Renderer.
        if (targetTransform is RectTransform)
        {
            var position = targetTransform.localPosition;
            var recTransform = (RectTransform)targetTransform;
            // Width and height are the unscaled rect size; only z takes the scale.
            var size = new Vector3(recTransform.rect.width, recTransform.rect.height, recTransform.localScale.z);

            // Moves from the pivot to the rect centre: width 100 with pivot.x 0 shifts +50, pivot
            // 0.5 shifts nothing.
            position.x = position.x + size.x * (0.5f - recTransform.pivot.x);
            position.y = position.y + size.y * (0.5f - recTransform.pivot.y);

            bounds = new Bounds(position, size);
        }
        else if (targetTransform.GetComponent<Renderer>() != null)
        {
            // Renderer and Collider bounds are world-space axis-aligned boxes.
            bounds = targetTransform.GetComponent<Renderer>().bounds;
        }
        else if (targetTransform.GetComponent<Collider>() != null)
        {
            bounds = targetTransform.GetComponent<Collider>().bounds;
        }
        else
        {
            // Fallback box centred on the world position, sized by the local scale.
            bounds = new Bounds(targetTransform.position, new Vector3(targetTransform.localScale.x, targetTransform.localScale.y, targetTransform.localScale.z));
        }
        return bounds;
    }

    /// <summary>
    /// Returns the bounds of this transform, defined as minimum and maximum corners,
    /// of the bounding box encompassing this transform and its visual representation (e.g.
    /// Renderers). If this transform represents UI component, its rectangle dimensions
    /// will be used to form its bounds.
    /// </summary>
    /// <param name="targetTransform">This transform instance.</param>
    /// <returns>Bounds encompassing this transform.</returns>
    public static Bounds GetBounds(this Transform targetTransform)
    {
        Bounds bounds;

        if (targetTransform is RectTransform)
        {
            var position = targetTransform.position;
            var recTransform = (RectTransform)targetTransform;
            // Centred on the world position; x and y are the unscaled rect size, z the world
            // scale.
            var size = new Vector3(recTransform.rect.width, recTransform.rect.height, recTransform.lossyScale.z);

            position.x = position.x + size.x * (0.5f - recTransform.pivot.x);
            position.y = position.y + size.y * (0.5f - recTransform.pivot.y);

            bounds = new Bounds(position, size);
        }
        else if (targetTransform.GetComponent<Renderer>() != null)
        {
            bounds = targetTransform.GetComponent<Renderer>().bounds;
        }
        else if (targetTransform.GetComponent<Collider>() != null)
        {
            bounds = targetTransform.GetComponent<Collider>().bounds;
        }
        else
        {
            // Fallback box sized by the world scale.
            bounds = new Bounds(targetTransform.position, new Vector3(targetTransform.lossyScale.x, targetTransform.lossyScale.y, targetTransform.lossyScale.z));
        }
        return bounds;
    }

    /// <summary>
    /// Finds the topmost parent of this Transform.
    /// </summary>
    /// <param name="thisTransform">The Transform instance.</param>
    /// <returns>The topmost parent of this transform. May return itself, if this transform has no parent.</returns>
    public static Transform GetTopParent(this Transform thisTransform)
    {
        Transform result = thisTransform;
        // A root transform returns itself.
        while (result.parent != null)
        {
            result = result.parent;
        }
        return result;
    }
}
