using System;
using System.Collections.Generic;
using System.Threading;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Material
{
    /// <summary>
    /// Class for Material Variables.
    /// </summary>
    [Serializable]
    public class MaterialVariableClass : EngineeringData.Core.Variable, IMaterialVariable
    {
        #region Public constructors

        public MaterialVariableClass()
        {          
        }

        public MaterialVariableClass(IDataVariable anotherVariable)
            : base(anotherVariable)
        {        
        }

        #endregion

        #region Protected methods overridden from base

        /// <summary>
        /// A static locking object to lock access to the <see cref="_idCounter"/>.
        /// </summary>
        protected static readonly object IdCounterLock = new object();

        /// <summary>
        /// A static variable used to provide unique IDs for all instances of this class.
        /// Class objects are assigned this value upon construction.
        /// </summary>
        private static uint _idCounter = 1;

        /// <summary>
        /// Class specific method used during construction.
        /// Provides unique IDs to all instances of this class. 
        /// </summary>
        protected override void CounterConstruct()
        {
            // lockTaken is set by Monitor.Enter, so Exit runs only when the lock was actually
            // acquired, even if Enter throws.
            bool lockTaken = false;
            try
            {
                Monitor.Enter(IdCounterLock, ref lockTaken);
                // When the counter reaches uint.MaxValue it restarts at 1, so ids are unique only
                // until the counter wraps. 0 is never handed out.
                if (_idCounter == uint.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n MaterialVariableClass ID reached MaxValue");
                }
                base.ID = _idCounter++;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(IdCounterLock);
                }
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Update the values of the "Index i" variables in the _table according to
        /// the given starting index.
        /// </summary>
        /// <param name="startIdx">Starting index</param>
        /// <remarks>
        /// Type test temperature is the primary independent variable in Elastic, Isotropic Secant, Tangent Coefficient
        /// of Thermal Expansion, Poisson's Ratio and Shear Modulus. If the type test temperatures don't match 
        /// between two coefficient tables, multilinear interpolation within that table is not possible.
        /// To maintain an under-the-hood index that matches coefficients between a normal and a lateral modulus, 
        /// and to provide a figure that represents the number of temperature dependent coefficients, we need a pass
        /// that updates the changes being made to the type test temperature. This pass should be the one and only
        /// way in which "Index i" is ever modified.
        /// </remarks>
        internal void UpdateCoefficientIndices(uint startIdx)
        {
            // If the coefficient table is incomplete, there is nothing to do
            if (_table == null || !_table.IsComplete) return;
            // This method and SetDatum call each other, because it writes "Index i" back through
            // SetDatum. The "Index i" check below ends that recursion when the index variable is
            // itself a MaterialVariableClass.
            IDataVariable indexVariable = _table.GetVariableByType("Index i");
            // If the index variable doesn't exist, there is nothing to do
            if (indexVariable == null) return;
            // If "Index i" itself is sent to this object, there is nothing to do
            if (TypeName == "Index i") return;

            // With no independents the index follows the row position directly. Example: startIdx
            // 2 gives index 3, or 2 for the two thermal expansion tables that start at 0.
            if (_table.Independents.Count == 0)
            {
                uint index = startIdx;
                // Glass Coefficient of Thermal Expansion and Liquid Coefficient of Thermal Expansion tables start index indexing at 0, while all others start at 1
                if (_table.TypeName != "Glass Coefficient of Thermal Expansion" && _table.TypeName != "Liquid Coefficient of Thermal Expansion")
                {
                    index++;
                }
                indexVariable.SetDatum(startIdx, index, "", false);
            }
            else
            {
                // Dictionary to hold the independent(s) of this parent called by temperature type and value
                System.Text.StringBuilder strb = new System.Text.StringBuilder();
                Dictionary<IDataVariable, IDatum> dictIndependent = new Dictionary<IDataVariable, IDatum>();
                foreach (IDataVariable independent in _table.Independents)
                {
                    strb.Append(independent.TypeName);
                    strb.Append("::");
                    dictIndependent[independent] = independent.GetDatum(startIdx, false);
                }

                // Compare the current temperature condition with ones preceding it,
                // if one is found, assign its index to the new one
                ISortedVariableTable sortedTable = _table.GetSortedRowSet(strb.ToString());
                // The unique set comes from a sorted row set keyed by the independents' type names
                // joined with "::", so the grouping depends on the order of _table.Independents.
                ISortedTableColl uniqueSet = sortedTable.UniqueSet;
                ISortedVariableTable match = null;
                foreach (ISortedVariableTable uniqueTable in uniqueSet)
                {
                    bool isMatch = true;
                    foreach (KeyValuePair<IDataVariable, IDatum> kvp in dictIndependent)
                    {
                        // The row datum is requested in the current row's unit, and both value and
                        // unit must then match exactly; one mismatch rejects this unique table.
                        IDatum rowIndepDatum = uniqueTable.GetDatum(0, kvp.Key.TypeName, kvp.Value.Unit);
                        if (rowIndepDatum.Value != kvp.Value.Value || rowIndepDatum.Unit != kvp.Value.Unit)
                        {
                            isMatch = false;
                            break;
                        }
                    }
                    if (isMatch)
                    {
                        match = uniqueTable;
                        break;
                    }
                }
                if (match != null)
                {
                    int minRow = 1;
                    Melviren.TabularData.IVariableDataIter indexI = match.GetIterator("Index i");
                    bool isNew = true;
                    List<int> indices = new List<int>();
                    while (indexI.MoveNext())
                    {
                        // An entry that is neither an IDatum nor a Quantity keeps index 0 and
                        // still counts toward minRow.
                        int curIdx = 0; // this only happens for empty rows, pad it to 0 if empty since those are always len 1
                        if ((indexI.Current as IDatum) != null)
                        {
                            // Undefined entries are skipped before minRow is incremented, so they
                            // never count toward the row number.
                            if (Util.IsUndefinedValue((indexI.Current as IDatum).Value)) continue;
                            curIdx = (int)(indexI.Current as IDatum).Value;

                        }
                        if ((indexI.Current as Melmedex.Core.Units.Quantity) != null)
                        {
                            if (Util.IsUndefinedValue((indexI.Current as Melmedex.Core.Units.Quantity).Value)) continue;
                            curIdx = (int)(indexI.Current as Melmedex.Core.Units.Quantity).Value;
                        }
                        // A repeated index clears isNew, so the early return below is only
                        // possible when every defined index in the set is distinct.
                        if (indices.Contains(curIdx))
                        {
                            isNew = false;
                        }
                        else
                        {
                            indices.Add(curIdx);
                        }
                        ++minRow;
                    }
                    if (Util.IsUndefinedValue(indexVariable.GetDatum(startIdx, false).Value))
                    {
                        // The row has no index yet, so it takes the next position after the
                        // defined entries of the matching set. Example: three rows already carry
                        // indices, minRow is 4.
                        indexVariable.SetDatum(startIdx, minRow, "", false);
                    }
                    else
                    {
                        indices.Sort();
                        // Keeps the row's current index when this row adds a new combination and
                        // the sorted distinct indices of the matching rows run exactly 1..n.
                        // Example: indices {2,1,3} sort to 1,2,3, the first is 1 and the last
                        // equals the count 3, so nothing changes.
                        if (isNew && indices[0] == 1 && indices[indices.Count - 1] == indices.Count)
                        {
                            // We're adding a new row, but the resulting table still conforms to our expectations
                            // anyway, so just change nothing. If we're editing an existing row, this case is unreachable
                            // because we can't move Independent Varables around. Adding a sequential column, while ugly,
                            // could produce a valid table (numbered 1 through n). We don't consider that either.
                            return;
                        }
                        // minRow starts at 1 and is incremented once per defined index read, so
                        // minRow - 1 is the number of defined "Index i" entries in the matching
                        // set.
                        indexVariable.SetDatum(startIdx, minRow - 1, "", false);
                    }
                }
            }
        }
        #endregion

        #region Implementation of IMaterialVariable

        /// <summary>
        /// Sets the datum value and unit, then updates the coefficient indices of the owning table.
        /// </summary>
        /// <param name="index">The index to set data at</param>
        /// <param name="value">The value to set</param>
        /// <param name="unit">The unit to set</param>
        /// <param name="sortedIndex">Whether the index is sorted</param>
        public override void SetDatum(uint index, double value, string unit, bool sortedIndex)
        {
            base.SetDatum(index, value, unit, sortedIndex);
            // The datum is stored first, so the index pass reads the row's new independent values.
            UpdateCoefficientIndices(index);
        }

        #endregion

    }

    /// <summary>
    /// Class for Field Variables.
    /// </summary>
    [Serializable]
    public class FieldVariableClass : MaterialVariableClass
    {
        #region Private members
        /// <summary>
        /// This sentinel marks an unset default or limit. It is stored as "Program Controlled"
        /// rather than as a number, and conversions pass it through unchanged.
        /// </summary>
        private const double EmptyValue = 7.888609052210118e-31;
        private IDatum _defaultData;
        private IDatum _upperLimit;
        private IDatum _lowerLimit;
        private string _standardUnit;
        private string _fieldUnit;
        #endregion

        #region Public constructors

        public FieldVariableClass()
        {
            InitializeFieldVariable();
        }

        public FieldVariableClass(IDataVariable anotherVariable) : base(anotherVariable)
        {
            FieldVariableClass anotherFieldVariable = anotherVariable as FieldVariableClass;
            if (anotherFieldVariable != null)
            {
                FieldUnit = anotherFieldVariable.FieldUnit;
                // The copies are cloned, so this instance never shares IDatum objects with the
                // source.
                DefaultData = anotherFieldVariable.DefaultData.Clone();
                LowerLimit = anotherFieldVariable.LowerLimit.Clone();
                UpperLimit = anotherFieldVariable.UpperLimit.Clone();
            }
            else
            {
                InitializeFieldVariable();
            }
        }

        #endregion

        #region Private methods

        private void InitializeFieldVariable()
        {
            _defaultData = null;
            _lowerLimit = null;
            _upperLimit = null;
            _fieldUnit = null;
            _standardUnit = null;
        }

        /// <summary>
        /// Compare two FieldVariables.
        /// </summary>
        /// <param name="other">Other FieldVariable to compare against.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public bool EqualTo(FieldVariableClass other)
        {
            if (!DefaultData.EqualsTo(other.DefaultData))
            {
                // Default data differs only when one side is the sentinel and the other is 0.
                // Example: 0 against the sentinel compares equal, while 5 against the sentinel
                // does not.
                if (!Util.DBL_Equal(DefaultDataValue, EmptyValue) && !Util.DBL_Equal(other.DefaultDataValue, EmptyValue))
                {
                    return false;
                }
                if (Util.DBL_Equal(DefaultDataValue, EmptyValue) && !Util.DBL_Equal(other.DefaultDataValue, 0d))
                {
                    return false;
                }
                if (Util.DBL_Equal(other.DefaultDataValue, EmptyValue) && !Util.DBL_Equal(DefaultDataValue, 0d))
                {
                    return false;
                }
            }
            // A limit that is unset on either side does not take part in the comparison.
            if (!LowerLimit.EqualsTo(other.LowerLimit) && !Util.DBL_Equal(LowerLimitValue, EmptyValue))
            {
                if (!Util.DBL_Equal(other.LowerLimitValue, EmptyValue)) return false;
            }

            if (!UpperLimit.EqualsTo(other.UpperLimit) && !Util.DBL_Equal(UpperLimitValue, EmptyValue))
            {
                if (!Util.DBL_Equal(other.UpperLimitValue, EmptyValue)) return false;
            }
            return true;
        }

        /// <summary>
        /// Syncs current field variable with provided one by copying its qualifiers.
        /// </summary>
        /// <param name="other">Other <see cref="FieldVariableClass"/> whose qualifiers are copied</param>
        public void SyncData(FieldVariableClass other)
        {
            // The existing qualifiers are replaced rather than merged, and each one is cloned. The
            // cached fields are reset, so values are read again from the new qualifiers.
            QualifierColl = new QualifierCollClass();
            InitializeFieldVariable();
            foreach (Melviren.TabularData.IQualifier qualifier in other.QualifierColl)
            {
                QualifierClass newQualifier = QualifierColl.AddNew() as QualifierClass;
                newQualifier.Clone(qualifier);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Unit (if any) in which this field variable's data (defaults, limits) were specified.
        /// </summary>
        public string FieldUnit
        {
            get
            {
                if (_fieldUnit != null) return _fieldUnit;
                // When no "Field Units" qualifier exists, one is added with the standard unit, so
                // later reads find it.
                _fieldUnit = GetQualifierActiveOptionByName("Field Units");
                if (_fieldUnit == null)
                {
                    QualifierClass qualifier = QualifierColl.AddNew() as QualifierClass;
                    qualifier.Name = "Field Units";
                    // Not every field variable can be initialized with field units. For these
                    // we set the qualificaiton to standard units.
                    qualifier.Qualification = _fieldUnit = StandardUnit;
                }
                return _fieldUnit;
            }
            set
            {
                if (_fieldUnit == value) return;
                // The old values are read in the old unit before _fieldUnit changes, and then
                // converted to the new unit. Sentinel values are left as they are.
                IDatum oldDefaultData = DefaultData;
                IDatum oldLowerLimit = LowerLimit;
                IDatum oldUpperLimit = UpperLimit;
                
                _fieldUnit = value;
                QualifierClass qualifier = GetQualifierByName("Field Units") as QualifierClass;
                if (qualifier == null)
                {
                    qualifier = QualifierColl.AddNew() as QualifierClass;
                    qualifier.Name = "Field Units";
                }
                qualifier.Qualification = _fieldUnit;
                if (!Util.DBL_Equal(oldDefaultData.Value, EmptyValue)) DefaultData = oldDefaultData.GetConvertedDatum(_fieldUnit, QuantityType);
                if (!Util.DBL_Equal(oldLowerLimit.Value, EmptyValue)) LowerLimit = oldLowerLimit.GetConvertedDatum(_fieldUnit, QuantityType);
                if (!Util.DBL_Equal(oldUpperLimit.Value, EmptyValue)) UpperLimit = oldUpperLimit.GetConvertedDatum(_fieldUnit, QuantityType);
            }
        }

        /// <summary>
        /// The default datum for this field.
        /// </summary>
        public IDatum DefaultData
        {
            get { return GetQuantity(ref _defaultData, "Default Data"); } 
            set { SetQuantity(value, ref _defaultData, "Default Data"); }
        }

        /// <summary>
        /// The highest allowable value for this field.
        /// </summary>
        public IDatum UpperLimit
        {
            get { return GetQuantity(ref _upperLimit, "Upper Limit"); }
            set { SetQuantity(value, ref _upperLimit, "Upper Limit"); }
        }

        /// <summary>
        /// The lowest allowable value for this field.
        /// </summary>
        public IDatum LowerLimit
        {
            get { return GetQuantity(ref _lowerLimit, "Lower Limit"); }
            set { SetQuantity(value, ref _lowerLimit, "Lower Limit"); }
        }

        /// <summary>
        /// Gets the <c>IDatum</c> property value, reading it from its qualifier if not yet cached.
        /// </summary>
        /// <param name="value">Cached <c>IDatum</c> of the property, filled in as required.</param>
        /// <param name="qualifierName">Corresponding Qualifier Name of the property</param>

        private IDatum GetQuantity(ref IDatum value, string qualifierName)
        {
            if (value != null)
            {
                return value;
            }
            try
            {
                string qualifierValue = GetQualifierActiveOptionByName(qualifierName);
                // Error may be thrown from cast of qualifer if it's not a number
                value = new DatumClass(double.Parse(qualifierValue, System.Globalization.CultureInfo.InvariantCulture), StandardUnit);
                // An infinite value is replaced by the sentinel, just like text that cannot be
                // parsed.
                if (double.IsInfinity(value.Value))
                {
                    DatumClass datum = new DatumClass(EmptyValue, StandardUnit);
                    SetQuantity(datum, ref value, qualifierName);
                }
            }
            catch (Exception)
            {
                DatumClass datum = new DatumClass(EmptyValue, StandardUnit);
                SetQuantity(datum, ref value, qualifierName);
            }
            return value;
        }

        private void SetQuantity(IDatum input, ref IDatum value, string qualifierName)
        {
            // Setting an equal value returns early, so the qualifier is not rewritten.
            if (value != null && value.EqualsTo(input))
            {
                return;
            }

            // This assumes the qualifier already exists. Unlike FieldUnit, this method never
            // creates it.
            QualifierClass qualifier = GetQualifierByName(qualifierName) as QualifierClass;
            
            if (Util.DBL_Equal(input.Value, EmptyValue))
            {
                qualifier.Qualification = "Program Controlled";   
                value = new DatumClass(EmptyValue, FieldUnit);
            }
            else
            {
                // Internally we want to use the user specified unit when storing values so
                // conversion is not lossy.
                value = input.Clone();
                // The cached datum keeps the caller's unit, while the qualifier always stores the
                // value converted to standard MKS units.
                qualifier.Qualification =
                    value.GetConvertedDatum(StandardUnit, _quantityType).Value.ToString(
                        System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        private string StandardUnit
        {
            get
            {
                // The standard unit is resolved once per instance for the MKS unit system and then
                // cached.
                return _standardUnit ??
                       (_standardUnit = Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem("DS_SOLV_MKS",
                           _quantityType));
            }
        }

        /// <summary>
        /// The default value of this field, in its field units.
        /// </summary>
        public double DefaultDataValue
        {
            get { return ProcessDatum(DefaultData); }
        }

        /// <summary>
        /// The lowest allowable value for this field.
        /// </summary>
        public double LowerLimitValue
        {
            get { return ProcessDatum(LowerLimit); }
        }

        /// <summary>
        /// The highest allowable value for this field.
        /// </summary>
        public double UpperLimitValue
        {
            get { return ProcessDatum(UpperLimit); }
        }

        private double ProcessDatum(IDatum datum)
        {
            // A field with no unit must hold unitless data. Any unit other than "[undefval]"
            // throws an exception.
            if (string.IsNullOrEmpty(FieldUnit))
            {
                if (!string.IsNullOrEmpty(datum.Unit) && datum.Unit != "[undefval]")
                {
                    throw new ArgumentException(string.Format("Invalid unit \"{0}\" for field variable \"{1}\"", datum.Unit, TypeName));
                }
                return datum.Value;
            }

            // The sentinel is returned unconverted, so callers can still compare it against
            // EmptyValue.
            if (Util.DBL_Equal(datum.Value, EmptyValue))
            {
                return EmptyValue;
            }

            return datum.GetConvertedDatum(FieldUnit, _quantityType).Value;
        }

        #endregion
    }
}
