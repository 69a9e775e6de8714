/*
 * Provides static equality helpers for layer lists and datum values. The list comparison walks
 * both lists in step and defers to each layer's own Equals, while the datum comparison requires
 * both value and unit to match.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.LayeredSection.Interfaces;

namespace Melmedex.EngineeringData.LayeredSection.Helper
{
    public static class Utilities
    {
        #region Compare

        public static bool Equals(List<ILayer> list1, List<ILayer> list2)
        {
            if (ReferenceEquals(list1, list2)) return true;

            if (ReferenceEquals(null, list1) || ReferenceEquals(null, list2))
                return false;

            if (list1.Count != list2.Count)
                return false;

            for (int i = 0, count = list1.Count; i < count; i++)
            {
                // Positional comparison, so [A, B] and [B, A] are unequal even though they hold
                // the same layers.
                if (!list1[i].Equals(list2[i]))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Compare two datum
        /// </summary>
        public static bool Equals(IDatum datum1, IDatum datum2)
        {
            if (ReferenceEquals(datum1, datum2)) return true;
            if (ReferenceEquals(null, datum1) || ReferenceEquals(null, datum2))
                return false;

            // No unit conversion is done, so the same quantity written in two different units
            // compares unequal.
            return datum1.Value == datum2.Value && datum1.Unit == datum2.Unit;
        }
        #endregion
    }
}
