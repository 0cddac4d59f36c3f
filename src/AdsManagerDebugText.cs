/*
 * Shows AdsManager's status text on the Text component of this GameObject, refreshing it every 0.3
 * seconds for as long as the object runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class AdsManagerDebugText : MonoBehaviour
{
    private Text _debugText;

    private void Start()
    {
        _debugText = GetComponent<Text>();
        StartCoroutine(AdsDebugRefresh());
    }


    private IEnumerator AdsDebugRefresh()
    {
        while (true)
        {
            _debugText.text = AdsManager.Instance.GetAdsInfo();
            yield return new WaitForSeconds(0.3f);
        }
    }
}
