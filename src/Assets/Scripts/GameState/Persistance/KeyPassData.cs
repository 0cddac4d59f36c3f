/*
 * Tracks a balance of key passes and how many station sections have been unlocked, and spends
 * passes to unlock sections one at a time. AddKeyPass and UnlockNextSection change the counts
 * without raising KeyPassAmountChanged, so callers must call RaiseKeyPassAmountChangedEvent
 * themselves afterwards.
 */
using System;

namespace Assets.Scripts.GameState.Persistance
{
	[Serializable]
	public class KeyPassData
	{
		/// <summary>
		/// Marked NonSerialized so subscribers are not written out with the saved counts.
		/// </summary>
		[NonSerialized] private Action<KeyPassData> _keyPassAmountChanged;

		public event Action<KeyPassData> KeyPassAmountChanged
		{
			add { _keyPassAmountChanged += value; }
			remove { _keyPassAmountChanged -= value; }
		}

		public int KeyPassesCount { get; private set; }

		public int UnlockedSectionsCount { get; private set; }

		public override string ToString()
		{
			return string.Format("Key passes count: {0}, unlocked sections: {1}", KeyPassesCount, UnlockedSectionsCount);
		}

		public void RaiseKeyPassAmountChangedEvent()
		{
			if (_keyPassAmountChanged != null)
			{
				_keyPassAmountChanged(this);
			}
		}

		public void AddKeyPass()
		{
			KeyPassesCount++;
		}

		/// <summary>
		/// Deducts cost only when the balance covers it. For example, 5 passes and cost 3 leave 2
		/// passes and one more section. Otherwise nothing changes and false is returned.
		/// </summary>
		public bool UnlockNextSection(int cost)
		{
			bool unlocked = false;

			if (KeyPassesCount >= cost)
			{
				KeyPassesCount -= cost;
				UnlockedSectionsCount++;
				unlocked = true;
			}

			return unlocked;
		}

		public bool CanUnlockSection(SpaceStationSectionLockBehaviour sectionLockBehaviour)
		{
			// A section with id N is reachable once N sections are unlocked, so id 0 always passes
			// this check.
			bool isBeginningOfStationUnlocked = UnlockedSectionsCount >= sectionLockBehaviour.SectionId;

			bool hasEnoughKeyPasses = KeyPassesCount >= sectionLockBehaviour.UnlockCost;

			return isBeginningOfStationUnlocked && hasEnoughKeyPasses;
		}

		public bool IsSectionUnlocked(int sectionId)
		{
			return sectionId <= UnlockedSectionsCount;
		}
	}
}
