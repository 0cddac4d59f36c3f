using UnityEngine.UI;

/// <summary>
/// Various custom extension methods for UI Button components.
/// </summary>
public static class UIButtonExtensionMethods
{
    /// <summary>
    /// Updates this button's caption, if it has a Text child.
    /// </summary>
    public static bool SetCaption(this Button targetButton, string buttonCaption)
    {
        // Takes the first active Text on the button or its descendants; returns false when there
        // is none.
        Text text = targetButton.GetComponentInChildren<Text>();
        if (text == null)
        {
            return false;
        }
        text.text = buttonCaption;
        return true;
    }
}
