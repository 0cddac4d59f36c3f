using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Various custom extension methods for UI rendering componentes.
/// </summary>
public static class UIGraphicExtensionMethods
{
    /// <summary>
    /// Returns the alpha channel value of the color for this Graphic.
    /// </summary>
    /// <param name="thisGraphic">This graphic.</param>
    /// <returns>The alpha channel value of the color for this Graphic.</returns>
    public static float GetAlpha(this Graphic thisGraphic)
    {
        return thisGraphic.color.a;
    }

    /// <summary>
    /// Sets the alpha channel value of the color for this Graphic.
    /// </summary>
    /// <param name="thisGraphic">This graphic.</param>
    /// <param name="newAlpha">New alpha value.</param>
    public static void SetAlpha(this Graphic thisGraphic, float newAlpha)
    {
        // Color is a struct, so it is copied, changed and assigned back; setting color.a directly
        // does not compile.
        Color currentColor = thisGraphic.color;
        // Not clamped, unlike ChangeAlpha.
        currentColor.a = newAlpha;
        thisGraphic.color = currentColor;
    }

    /// <summary>
    /// Changes the alpha channel value of the color for this Graphic by a given amount.
    /// </summary>
    /// <param name="thisGraphic">This graphic.</param>
    /// <param name="alphaChange">Alpha change - could be negative.</param>
    public static void ChangeAlpha(this Graphic thisGraphic, float alphaChange)
    {
        Color currentColor = thisGraphic.color;
        // Kept within 0..1, e.g. 0.8 plus 0.5 gives 1.
        currentColor.a = Mathf.Clamp01(currentColor.a + alphaChange);
        thisGraphic.color = currentColor;
    }

    /// <summary>
    /// Sets the alpha channel value of the color for this SpriteRenderer.
    /// </summary>
    /// <param name="spriteRenderer">This sprite renderer.</param>
    /// <param name="newAlpha">New alpha value.</param>
    public static void SetAlpha(this SpriteRenderer spriteRenderer, float newAlpha)
    {
        // Same copy-and-assign as for Graphic, since Color is a struct.
        Color currentColor = spriteRenderer.color;
        currentColor.a = newAlpha;
        spriteRenderer.color = currentColor;
    }

    /// <summary>
    /// Changes the alpha channel value of the color for this SpriteRenderer by a given amount.
    /// </summary>
    /// <param name="spriteRenderer">This sprite renderer.</param>
    /// <param name="alphaChange">Alpha change - could be negative.</param>
    public static void ChangeAlpha(this SpriteRenderer spriteRenderer, float alphaChange)
    {
        Color currentColor = spriteRenderer.color;
        // Clamped to 0..1, e.g. 0.2 minus 0.5 gives 0.
        currentColor.a = Mathf.Clamp01(currentColor.a + alphaChange);
        spriteRenderer.color = currentColor;
    }
}
