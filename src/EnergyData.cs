using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Stores information about player's energy/charges and contains several calculated properties that provide
/// additional information about player's - e.g. "Can player play any more levels?", "When can player replinish the energy?"...
/// </summary>
[Serializable]
public class EnergyData
{
    /// <summary>
    /// The maximum battery charge personal constant. This number represents how many levels user can play per day.
    /// </summary>
    private const int InitialBatteryCharge = 10;

    /// <summary>
    /// Not serialized, so subscribers are never written to the save file and are absent after
    /// loading.
    /// </summary>
    [NonSerialized] private Action _energyLevelChanged;
    [NonSerialized] private Action _maxEnergyLevelChanged;

    public int MaxBatteryCharge;

    public int EnergyLevel;

    /// <summary>
    /// Timestamp of the time when user started the 4 hour counter to replenish one energy charge.
    /// </summary>
    public int StartQuickChargeTimerDateTime;

    /// <summary>
    /// Timestamp of the time when user should replenish another energy charge.
    /// </summary>
    public int LastQuickChargeTime;

    /// <summary>
    /// The epoch time of 4:30 on the next day, on which we should fully charge the energy. 
    /// </summary>
    public int NextFullChargeTime;

    /// <summary>
    /// Invoked if changes to player's energy level have been made.
    /// </summary>
    public event Action EnergyLevelChanged
    {
        add { _energyLevelChanged += value; }
        remove { _energyLevelChanged -= value; }
    }

    /// <summary>
    /// Invoked if changes to player's maximum possible energy level have been made.
    /// </summary>
    public event Action MaxEnergyLevelChanged
    {
        add { _maxEnergyLevelChanged += value; }
        remove { _maxEnergyLevelChanged -= value; }
    }

    /// <summary>
    /// BinaryFormatter does not run this constructor when deserializing, so loaded data keeps its
    /// stored values rather than these defaults.
    /// </summary>
    public EnergyData()
    {
        MaxBatteryCharge = InitialBatteryCharge;
        EnergyLevel = MaxBatteryCharge;
        
        SetNextFullChargeTime();
    }

    /// <summary>
    /// Returns true, if the current energy level is full.
    /// </summary>
    public bool IsFull
    {
        // Exact equality: a level above the maximum does not count as full.
        get { return (EnergyLevel == MaxBatteryCharge); }
    }

    public override string ToString()
    {
        return string.Format("Charges max: {0}, current: {1}", MaxBatteryCharge, EnergyLevel);
    }

    /// <summary>
    /// Adds energy to this data set.
    /// </summary>
    /// <param name="amount">Amount of energy (number of free charges) that user should receive.</param>
    /// <param name="canExceed">
    ///  Determines whether the transaction can exceed the max possible amount of energy - which is personal
    ///  user's constant. The exceeding energy will be lost. This is used when user receives more charges
    ///  for e.g. watching a video vreklam, but already has max amount.
    ///  <remarks>Method currently does not support exceeding.</remarks></param>
    public void AddEnergy(int amount, bool canExceed = false)
    {
        // Caps the gain at the room left, e.g. max 10, level 8, amount 5 adds only 2.
        int energyToAdd = Mathf.Min(MaxBatteryCharge - EnergyLevel, amount);
        
        // No event is raised here; callers raise EnergyLevelChanged themselves.
        EnergyLevel += energyToAdd;
    }

    /// <summary>
    /// Immediately fills up the remaining charges (up to the limit) for the player.
    /// </summary>
    public void FullCharge()
    {
        EnergyLevel = MaxBatteryCharge;
    }

    /// <summary>
    /// Tries to spend the specified amount of energy (charges).
    /// This method modifies the energy balance for the player, if possible.
    /// </summary>
    /// <param name="amount">Amount of energy to spend.</param>
    /// <returns>
    /// True, if the transaction has been completed.
    /// False, if the player cannot afford to spend the specified amount of energy.
    /// </returns>
    public bool SpendEnergy(int amount)
    {
        // Spending the whole balance is allowed: level 3, amount 3 succeeds and leaves 0.
        if (CanAfford(amount))
        {
            EnergyLevel -= amount;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks whether the amount specified can be spend from current energy balance.
    /// </summary>
    /// <param name="amount">The amount to check for.</param>
    /// <returns>True, if energy balance permits the transaction; false otherwise.</returns>
    public bool CanAfford(int amount)
    {
        return amount <= EnergyLevel;
    }

    /// <summary>
    /// Sets the next time at which player shoud be able to replenish their energy, depending on both the
    /// business rules and current date and time.
    /// </summary>
    public void SetNextFullChargeTime()
    {
        // Entire charge time - 4:30 next day
        DateTime fullChargeTime = DateTime.Now;
        // Starts from today's local date at 4:30 and adds a day, so a call at 02:00 still targets
        // tomorrow's 4:30, not today's.
        DateTime nextFullChargeDateTime = new DateTime(fullChargeTime.Year, fullChargeTime.Month, fullChargeTime.Day, 4, 30, 0);
        nextFullChargeDateTime = nextFullChargeDateTime.AddDays(1);

        // The constructed DateTime is unspecified in kind, so ToUniversalTime treats it as local
        // time.
        NextFullChargeTime = nextFullChargeDateTime.ToUnixTimestamp();
    }

    /// <summary>
    /// Sets the last time when the 4 hour timer should be initiated. By design 4 hour timer starts in 1 hour after
    /// the user has refilled their battery charge.
    /// </summary>
    public void SetLastQuickChargeTimer()
    {
        // Stores the current moment as Unix seconds.
        StartQuickChargeTimerDateTime = DateTime.Now.ToUnixTimestamp();
    }

    /// <summary>
    /// Raises the event signifying that the player's energy level has changed.
    /// </summary>
    public void RaiseEnergyLevelChangedEvent()
    {
        // The delegate is null when nothing has subscribed, and always after loading from file.
        if (_energyLevelChanged != null)
        {
            _energyLevelChanged();
        }
    }

    /// <summary>
    /// Raises the event signifying that the maximum possible level of energy has changed.
    /// </summary>
    private void RaiseMaxEnergyLevelChanged()
    {
        if (_maxEnergyLevelChanged != null)
        {
            _maxEnergyLevelChanged();
        }
    }



}
