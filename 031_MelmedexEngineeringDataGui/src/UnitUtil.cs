namespace Melmedex.EngineeringData.Gui
{
    using Melmedex.Core.Commands;
    using Melmedex.EngineeringData.Core;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Util class for unit handling in the data tables
    /// </summary>
    internal abstract class UnitUtil
    {
        /// <summary>
        /// a dictionary to speed up the compatible unit retrieval
        /// </summary>
        private static Dictionary<string, List<string>> _unitCandidates;

        /// <summary>
        /// a dictionary to store the units in view
        /// </summary>
        private static Dictionary<uint, string> _currentVarDisplayedUnits;

        /// <summary>
        /// Initializes static members of the <see cref="UnitUtil"/> class.
        /// </summary>
        static UnitUtil()
        {
            _unitCandidates = new Dictionary<string, List<string>>();
            // Seeds an empty candidate list for an empty unit, so an empty unit returns no
            // candidates instead of querying OptionsHelper.
            _unitCandidates.Add(string.Empty, new List<string>());
            _currentVarDisplayedUnits = new Dictionary<uint, string>();
        }

        /// <summary>
        /// Resets units.
        /// </summary>
        internal static void ResetUnitSystemCache()
        {
            Melmedex.EngineeringData.Core.Util.ResetUnitSystemCache();
        }

        /// <summary>
        /// Gets the unit candidates.
        /// </summary>
        /// <param name="context">Query context to access variable provider.</param>
        /// <param name="unit">Unit string.</param>
        /// <param name="quantityType">The type of the quantity.</param>
        /// <returns>List of unit candidates for the supplied unit and quantityType..</returns>
        internal static IEnumerable<string> GetUnitCandidates(IQueryContext context, string unit, string quantityType)
        {
            List<string> candidatesList = GetCandidatesList(unit, quantityType);
            if (candidatesList != null)
            {
                foreach (var u in candidatesList)
                {
                    yield return u;
                }
            }
        }

        /// <summary>
        /// Returns a list of candidate units for the specified unit and/or quantity type
        /// </summary>
        /// <param name="unit">Unit for which we need to return a list of candidate units</param>
        /// <param name="quantityType">Quantity type for which we need to find candidate units</param>
        /// <returns>List of candidate units</returns>
        internal static List<string> GetCandidatesList(string unit, string quantityType)
        {
            // Only lists built from a non-empty unit are cached. A call with an empty unit always
            // rebuilds from quantityType, because the empty-string entry added in the static
            // constructor is never matched by a null unit and a null unit would make ContainsKey
            // throw.
            if (_unitCandidates.ContainsKey(unit))
            {
                return _unitCandidates[unit];
            }

            return CreateCompatibleUnitList(unit, quantityType);
        }

        /// <summary>
        /// Creates a list of compatible units for the specified parameters.
        /// Updates _unitCandidates dictionary to make available for future lookups
        /// </summary>
        /// <param name="unit">Current unit for the variable.</param>
        /// <param name="quantityType">The type of the quantity.</param>
        /// <returns>list of compatible units</returns>
        private static List<string> CreateCompatibleUnitList(string unit, string quantityType)
        {
            ReadOnlyCollection<string> compatibleUnits = null;
            // The quantity type takes precedence. The unit is only used to look up its quantity
            // when no quantity type is given.
            if (!string.IsNullOrEmpty(quantityType))
            {
                compatibleUnits = Melmedex.UI.OptionsHelper.GetQuantityUnits(quantityType);
            }
            else if (!string.IsNullOrEmpty(unit) && !unit.Contains("[undefval]"))
            {
                try
                {
                    compatibleUnits = Melmedex.UI.OptionsHelper.GetQuantityUnits(unit);// when unit is erroneous, it throws exception.
                }
                catch (Exception)
                {// no need to handle since the candidates will be provided from table
                }
            }

            List<string> retval = new List<string>();
            if (compatibleUnits != null)
            {
                retval.AddRange(compatibleUnits);
            }

            // The list is cached even when the lookup failed or returned nothing. In that case the
            // list holds no units, so no cache entry is made and the next call repeats the lookup.
            if (!string.IsNullOrEmpty(unit) && unit != "[undefval]")
            {
                AddUnitCandidates(unit, retval);
            }

            return retval;
        }

        /// <summary>
        /// Adds the unit candidates to a dictionary for speeding up the unit candidate retrievals for subsequent calls.
        /// </summary>
        /// <param name="unit">Current unit for the variable.</param>
        /// <param name="compatibleUnitList">list of compatible units.</param>
        private static void AddUnitCandidates(string unit, List<string> compatibleUnitList)
        {
            // Every unit in the list is mapped to the same shared list instance, so a later lookup
            // by any member returns it without calling OptionsHelper again. Units already mapped
            // keep their first list.
            foreach (var u in compatibleUnitList)
            {
                if (!_unitCandidates.ContainsKey(u))
                {
                    _unitCandidates.Add(u, compatibleUnitList);
                }
            }
        }

        /// <summary>
        /// Gets the variable displayed unit.
        /// </summary>
        /// <param name="context">Query context to access variable provider.</param>
        /// <param name="var">The variable.</param>
        /// <returns>unit string</returns>
        internal static string GetVariableDisplayedUnit(IQueryContext context, IDataVariable var)
        {
            string unit = string.Empty;
            // With project units enabled, a non-empty project unit wins and nothing is remembered.
            // An empty project unit falls through to the remembered-unit path below, skipping the
            // persisted-unit branch.
            if (Melmedex.UI.OptionsHelper.UseProjectUnit)
            {
                string projUnit = Melmedex.UI.OptionsHelper.GetProjectUnit(var.QuantityType);
                if (projUnit != string.Empty)
                {
                    return projUnit;
                }
            }
            else if (Melmedex.EngineeringData.Core.Preference.Instance.PersistUnitChange)
            {
                // When unit changes are persisted, the unit is re-derived from the data every call
                // and overwrites any remembered unit, so user choices stored by
                // SetVariableDisplayedUnit do not survive here.
                if (Util.IsParameterized(context, var))
                {
                    unit = var.Offset.Unit;
                }
                else if (var.DatumColl.Count > 0)
                {
                    // Uses the datum at MinEntries - 1, clamped to 0. For example MinEntries 3
                    // reads the third datum and MinEntries 0 reads the first. This assumes
                    // DatumColl holds at least MinEntries entries.
                    int index = var.MinEntries - 1;
                    if (index < 0)
                    {
                        index = 0;
                    }

                    unit = var.DatumColl.Get(index).Unit;
                }
                else
                {
                    unit = var.Unit;
                }

                // Here an empty unit is still stored, unlike the check at the end of the method,
                // which skips empty units.
                if (unit != "[undefval]" && unit != null)
                {
                    SetVariableDisplayedUnit(var.ID, unit);
                }

                return unit;
            }

            // A remembered unit wins over the variable's own unit. This keeps a user's unit choice
            // across redraws until persisted mode or a parameterised offset replaces it.
            if (_currentVarDisplayedUnits.ContainsKey(var.ID))
            {
                // make sure the units still matched when switching back and forth with parameterization
                if (Util.IsParameterized(context, var) && var.Offset.Unit != _currentVarDisplayedUnits[var.ID])
                {
                    _currentVarDisplayedUnits[var.ID] = var.Offset.Unit;
                }

                return _currentVarDisplayedUnits[var.ID];
            }
            else if (Util.IsParameterized(context, var))
            {
                unit = var.Offset.Unit;
            }
            else
            {
                unit = var.Unit;
                // The undefined marker falls back to the first datum's unit, then to the project
                // unit for the quantity type, which may be empty.
                if (unit == "[undefval]")
                {
                    if (var.DatumColl.Count > 0)
                    {
                        unit = var.DatumColl.Get(0).Unit;
                    }
                    else
                    {
                        unit = Melmedex.UI.OptionsHelper.GetProjectUnit(var.QuantityType);
                    }
                }
            }

            // Undefined or empty units are returned but not remembered, so the next call tries to
            // resolve the unit again.
            if (unit != "[undefval]" && !string.IsNullOrEmpty(unit))
            {
                SetVariableDisplayedUnit(var.ID, unit);
            }

            return unit;
        }

        /// <summary>
        /// Sets the variable displayed unit.
        /// </summary>
        /// <param name="varID">The variable identifier.</param>
        /// <param name="unit">The unit.</param>
        internal static void SetVariableDisplayedUnit(uint varID, string unit)
        {
            // Adds or overwrites. This is equivalent to an indexer assignment.
            if (_currentVarDisplayedUnits.ContainsKey(varID))
            {
                _currentVarDisplayedUnits[varID] = unit;
            }
            else
            {
                _currentVarDisplayedUnits.Add(varID, unit);
            }
        }

        /// <summary>
        /// Creates the unit cell.
        /// </summary>
        /// <param name="context">Query context to access variable provider.</param>
        /// <param name="var">The variable.</param>
        /// <param name="isReadOnly">if set to <c>true</c> [is read only].</param>
        /// <returns>A model with cell information for unit cell for the variable</returns>
        internal static Melmedex.UI.Views.TableCellInfo CreateUnitCell(IQueryContext context, IDataVariable var, bool isReadOnly)
        {
            string unit = GetVariableDisplayedUnit(context, var);
            return Melmedex.UI.Views.TableModel.CreateUnitCell(var.QuantityType, unit, isReadOnly);
        }
    }
}
