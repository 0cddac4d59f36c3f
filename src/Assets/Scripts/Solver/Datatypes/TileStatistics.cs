/*
 * Counts how often a tile's special features were used, both per feature type and in two totals.
 * Each call to Aggregate takes one snapshot. Snapshots whose previous feature is None are skipped,
 * so they add to no counter.
 */
using System.Collections.Generic;
using Assets.Scripts.GameState;

namespace Assets.Scripts.Solver.Datatypes
{
    public class TileStatistics
    {
        public int NumberOfUsages;
        public int NumberOfUsagesForCommonFeatures;

        public int NumberOfUsagesForSpecialFeatures;

        public Dictionary<SpecialFeatureType, int> UsagesOfSpecialFeatures;

        public TileStatistics()
        {
            NumberOfUsages = 0;
            NumberOfUsagesForCommonFeatures = 0;
            NumberOfUsagesForSpecialFeatures = 0;
            UsagesOfSpecialFeatures = new Dictionary<SpecialFeatureType, int>();
        }

        public void Aggregate(TileStateSnapshot tileStateSnapshot)
        {
            // Returning early on None keeps NumberOfUsages equal to the sum of all dictionary
            // values.
            SpecialFeatureType featureType = tileStateSnapshot.PreviousSpecialFeatureUsed;
            if (featureType == SpecialFeatureType.None)
            {
                return;
            }

            // The first use of a type seeds its entry with 0, so the increment below cannot throw
            // KeyNotFoundException.
            if (!UsagesOfSpecialFeatures.ContainsKey(featureType))
            {
                UsagesOfSpecialFeatures[featureType] = 0;
            }
            UsagesOfSpecialFeatures[featureType]++;

            NumberOfUsages++;
            // Only the three pull types count as common, so PulledTo adds to the common total. Any
            // other non-None type adds to the special total, which keeps NumberOfUsages equal to
            // common plus special.
            if (featureType == SpecialFeatureType.PulledByPlayer || featureType == SpecialFeatureType.PulledTo || featureType == SpecialFeatureType.PulledByMagnes)
            {
                NumberOfUsagesForCommonFeatures++;
            }
            else
            {
                NumberOfUsagesForSpecialFeatures++;
            }
        }
    }
}
