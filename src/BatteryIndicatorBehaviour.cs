/*
 * Keeps a row of charge objects under a container in step with GameData.EnergyData.EnergyLevel.
 * Start builds one charge per energy unit at once, with no delay or sound, and then subscribes to
 * EnergyLevelChanged. On each change, any running add or remove coroutine is stopped and the
 * difference is animated: charges are added or removed one per delay step, with one sound per
 * batch. The stack of spawned charges is the only record of what is shown, and every delta is
 * computed against its count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BatteryIndicatorBehaviour : MonoBehaviour
{


    #region Private Variables

    [SerializeField]
    private GameObject _batteryChargePrefab;

    [SerializeField]
    private GameObject _chargesContainer;

    [SerializeField, Range(0, 1f)]
    private float _chargeAddDelay = .2f;

    [SerializeField, Range(0, 1f)]
    private float _chargeRemoveDelay = .01f;

    private IEnumerator _addChargesCoroutine;
    private IEnumerator _removeChargesCoroutine;
    /// <summary>
    /// The last charge added is the first removed. Count is the number of charges currently
    /// displayed.
    /// </summary>
    private readonly Stack<GameObject> _allCharges = new Stack<GameObject>();

    #endregion


    #region Unity Lifecycle


    void Start()
    {
        SetCharges();
        GameData.EnergyData.EnergyLevelChanged += RefreshBatteryIndicator;
    }

    void OnDestroy()
    {
        GameData.EnergyData.EnergyLevelChanged -= RefreshBatteryIndicator;
    }



    #endregion


    #region Public Methods


    public void RefreshBatteryIndicator()
    {
        // Each charge is pushed or popped before its wait, so a stopped coroutine leaves the stack
        // matching the visible charges. The new delta then starts from what is actually shown.
        if (_addChargesCoroutine != null)
        {
            StopCoroutine(_addChargesCoroutine);
        }

        if (_removeChargesCoroutine != null)
        {
            StopCoroutine(_removeChargesCoroutine);
        }

        // For example, energy 5 with 3 shown gives delta 2, so two charges are added. Energy 1
        // with 3 shown gives -2, so two are removed. A delta of 0 starts nothing.
        int delta = GameData.EnergyData.EnergyLevel - _allCharges.Count;

        UpdateEnergyCounters(delta);
    }

    #endregion


    #region Private Methods


    void UpdateEnergyCounters(int chargesDelta)
    {
        if (chargesDelta > 0)
        {
            _addChargesCoroutine = AddCharges(chargesDelta);
            StartCoroutine(_addChargesCoroutine);
        }
        else if (chargesDelta < 0)
        {
            _removeChargesCoroutine = RemoveCharges(-chargesDelta);
            StartCoroutine(_removeChargesCoroutine);
        }
    }

    IEnumerator AddCharges(int amount)
    {
        // The sound plays once for the whole batch, not once per charge.
        if (amount > 0)
        {
            AudioManager.Instance.PlayActionSound(ActionSoundType.BatteryCharge);
        }

        for (int i = 0; i < amount; i++)
        {
            AddCharge();
            yield return new WaitForSeconds(_chargeAddDelay);
        }

        // Clearing the field marks that no add run is pending, so the next refresh has nothing to
        // stop.
        _addChargesCoroutine = null;
    }

    IEnumerator RemoveCharges(int amount)
    {
        if (amount > 0)
        {
            AudioManager.Instance.PlayActionSound(ActionSoundType.BatteryDischarge);
        }

        for (int i = 0; i < amount; i++)
        {
            RemoveCharge();
            yield return new WaitForSeconds(_chargeRemoveDelay);
        }

        _removeChargesCoroutine = null;
    }

    void SetCharges()
    {
        for (int i = 0; i < GameData.EnergyData.EnergyLevel; i++)
        {
            AddCharge();
        }
    }

    void AddCharge()
    {
        GameObject charge = Instantiate(_batteryChargePrefab);
        // Passing false keeps the prefab's local position, rotation and scale relative to the
        // container rather than its world placement.
        charge.transform.SetParent(_chargesContainer.transform, false);
        _allCharges.Push(charge);
    }

    void RemoveCharge()
    {
        // This takes the most recently added charge, matching the reverse order in which charges
        // appear.
        GameObject charge = _allCharges.Pop();
        Destroy(charge);
    }






    #endregion
}
