/*
 * Shows the profile's key pass count in a child Text: Start writes the current count and
 * subscribes to KeyPassAmountChanged, and each change rewrites the text until OnDestroy
 * unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyPassesIndicatorBehaviour : MonoBehaviour
{
    private Text _keyPassesCountText;

    private void Start()
    {
        _keyPassesCountText = GetComponentInChildren<Text>();
        GameData.ProfileData.KeyPassData.KeyPassAmountChanged += OnKeyPassAmountChanged;
        _keyPassesCountText.text = GameData.ProfileData.KeyPassData.KeyPassesCount.ToString();
    }

    private void OnDestroy()
    {
        GameData.ProfileData.KeyPassData.KeyPassAmountChanged -= OnKeyPassAmountChanged;
    }

    /// <summary>
    /// Reads the count from the data object passed with the event rather than from GameData.
    /// </summary>
    private void OnKeyPassAmountChanged(Assets.Scripts.GameState.Persistance.KeyPassData keyPassData)
    {
        _keyPassesCountText.text = keyPassData.KeyPassesCount.ToString();
    }
}
