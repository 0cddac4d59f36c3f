/*
 * Public methods that each start IapManager's purchase of 10, 25 or 50 hints.
 */
using UnityEngine;

public class HintsPurharseUI : MonoBehaviour
{

    public void Buy10Hints()
    {
        IapManager.Instance.Purhase10Helps();
    }

    public void Buy25Hints()
    {
        IapManager.Instance.Purhase25Helps();
    }

    public void Buy50Hints()
    {
        IapManager.Instance.Purhase50Helps();
    }
}
