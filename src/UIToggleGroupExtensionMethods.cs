using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Custom extension methods for UI Toggle Group components.
/// </summary>
public static class UIToggleGroupExtensionMethods
{
    /// <summary>
    /// Retrieves the toggle from this group that is currently "ON".
    /// </summary>
    /// <param name="toggleGroup">The TogleGroup instance.</param>
    /// <returns>
    ///  Currently active toggle from this group. Returns null, if no toggle is "ON"
    /// </returns>
    public static Toggle GetActive(this ToggleGroup toggleGroup)
    {
        // If more than one toggle is on, the first one yielded wins.
        foreach (var toggle in toggleGroup.ActiveToggles())
        {
            if (toggle.isOn)
            {
                return toggle;
            }
        }
        return null;
    }
}
