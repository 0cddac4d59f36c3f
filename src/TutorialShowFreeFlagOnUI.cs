using UnityEngine;

/// <summary>
/// Shows the "free" flag on the button that a tutorial step offers for free, and turns back on
/// the interface objects that a tutorial level hides once the player leaves it.
/// </summary>
public class TutorialShowFreeFlagOnUI : MonoBehaviour
{
    public static TutorialShowFreeFlagOnUI instance;

    /// <summary>
    /// One flag a TutorialFlags value after none: reset, hint, next, back.
    /// </summary>
    [SerializeField] private GameObject[] _freeFlags;

    public GameObject[] ObjectToTurnON;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the given flag alone; none hides them all.
    /// </summary>
    public static void ShowFreeFlag(TutorialFlags flag)
    {
        if (instance == null)
            return;

        for (int i = 0; i < instance._freeFlags.Length; i++)
        {
            instance._freeFlags[i].SetActive(i == (int)flag - 1);
        }
    }

    public void GoToMenu()
    {
        ShowFreeFlag(TutorialFlags.none);
        foreach (var item in ObjectToTurnON)
        {
            item.SetActive(true);
        }
    }
}
