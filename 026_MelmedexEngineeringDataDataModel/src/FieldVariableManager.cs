using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.UI;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Manages a full list of field variables. When data is removed or added the listeners are informed.
    /// </summary>
    public sealed class FieldVariableManager : EDBaseClass, IFieldVariableDataManager
    {
        /// <summary>
        /// The value marking program controlled data.
        /// </summary>
        private const double DefaultDataValue = 7.888609052210118e-31;

        /// <summary>
        /// Ids are shared by every manager instance, so the counter is static and updated under
        /// this lock.
        /// </summary>
        private static readonly object IdCounterLock = new object();

        /// <summary>
        /// The unique id counter.
        /// </summary>
        private static uint _idCounter = 1;

        /// <summary>
        /// The collection of variables.
        /// </summary>
        /// <remarks>
        /// The variables are the <see cref="FieldVariableClass"/> information defined in a <see cref="MaterialClass"/>.
        /// </remarks>
        private readonly List<FieldVariableClass> _fieldVariables;

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldVariableManager"/> class.
        /// </summary>
        public FieldVariableManager()
        {
            _fieldVariables = new List<FieldVariableClass>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldVariableManager"/> class.
        /// </summary>
        /// <param name="other">The field variable manager to copy.</param>
        public FieldVariableManager(IFieldVariableDataManager other)
        {
            // Copies only the list of references. The FieldVariableClass objects are shared with
            // the source manager. An empty source list throws at the index below.
            _fieldVariables = other.FieldVariables.ToList();
            VariableName = _fieldVariables[0].TypeName;
            QuantityType = _fieldVariables[0].QuantityType;
        }

        /// <inheritdoc cref="IFieldVariableDataManager.FieldVariables"/>
        public List<FieldVariableClass> FieldVariables
        {
            get { return _fieldVariables; }
        }

        /// <inheritdoc cref="IFieldVariableDataManager.AddData"/>
        public void AddData(FieldVariableClass usage)
        {
            // Contains uses the element type's equality, so a variable already in the group is
            // ignored and raises no event.
            if (_fieldVariables.Contains(usage))
            {
                return;
            }

            // The first variable added sets the group's name and quantity type. Every later one
            // must match both exactly.
            if (_fieldVariables.Count == 0)
            {
                VariableName = usage.TypeName;
                QuantityType = usage.QuantityType;
            }

            // A mismatch throws before anything is added, so the list stays consistent.
            if (VariableName != usage.TypeName)
            {
                throw new ArgumentException(string.Format("Added variable name {0} conflicts with group name {1}", usage.TypeName, VariableName));
            }

            if (QuantityType != usage.QuantityType)
            {
                throw new ArgumentException(string.Format("Added variable quantity type {0} conflicts with group quantity type {1}", usage.QuantityType, QuantityType));
            }

            _fieldVariables.Add(usage);
            OnDataModified(new DataModifiedEventArgs("UsageAdded", null, false));
        }

        /// <inheritdoc cref="IFieldVariableDataManager.RemoveData(FieldVariableClass)"/>
        public bool RemoveData(FieldVariableClass usage)
        {
            // Raises UsageRemoved even when the variable was not in the list.
            _fieldVariables.Remove(usage);
            OnDataModified(new DataModifiedEventArgs("UsageRemoved", null, false));
            // True tells the caller that the group is now empty.
            return _fieldVariables.Count == 0;
        }

        #region IFieldVariableData_rw

        /// <inheritdoc cref="IFieldVariableDataManager.VariableName"/>
        public string VariableName { get; private set; }

        /// <inheritdoc cref="IFieldVariableData.QuantityType"/>
        public string QuantityType { get; private set; }

        /// <inheritdoc cref="IFieldVariableData.Unit"/>
        public string Unit
        {
            get
            {
                // All members share one unit because the setter writes it to every variable. The
                // first member is representative.
                return !_fieldVariables.Any() ? string.Empty : _fieldVariables[0].FieldUnit;
            }

            set
            {
                foreach (var fieldVariableClass in _fieldVariables)
                {
                    // Writing the unit changes every member of the group. The data, limit and
                    // DatumClass values set later take their unit from here.
                    fieldVariableClass.FieldUnit = value;
                }

                OnDataModified(new DataModifiedEventArgs("Unit", null, false));
            }
        }

        /// <inheritdoc cref="IFieldVariableDataManager.Data"/>
        public double Data
        {
            get
            {
                // An empty group reports the program-controlled marker, not zero.
                return !_fieldVariables.Any() ? DefaultDataValue : _fieldVariables[0].DefaultDataValue;
            }

            set
            {
                // Intentionally no setter, as data types are fixed
            }
        }

        /// <inheritdoc cref="IFieldVariableDataManager.LowerLimit"/>
        public double LowerLimit
        {
            get
            {
                return !_fieldVariables.Any() ? DefaultDataValue : _fieldVariables[0].LowerLimitValue;
            }

            set
            {
                // Intentionally no setter, as data types are fixed
            }
        }

        /// <inheritdoc cref="IFieldVariableDataManager.UpperLimit"/>
        public double UpperLimit
        {
            get
            {
                return !_fieldVariables.Any() ? DefaultDataValue : _fieldVariables[0].UpperLimitValue;
            }

            set
            {
                // Intentionally no setter, as data types are fixed
            }
        }

        #endregion IFieldVariableData_rw

        #region IFieldVariableData

        /// <summary>
        /// Gets or sets a string representation of the data value.
        /// </summary>
        /// <value>
        /// A string representing the data value.
        /// </value>
        public string DataString
        {
            get
            {
                return GetQuantity(@class => @class.DefaultDataValue);
            }

            set
            {
                SetQuantity(
                    (@class, datumClass) =>
                    {
                        @class.DefaultData = datumClass;
                    },
                    value,
                    "Data");
            }
        }

        /// <summary>
        /// Gets or sets a string representation of the lower limit value.
        /// </summary>
        /// <value>
        /// A string representing the data value.
        /// </value>
        public string LowerLimitString
        {
            get
            {
                return GetQuantity(@class => @class.LowerLimitValue);
            }

            set
            {
                SetQuantity(
                    (@class, datumClass) =>
                    {
                        @class.LowerLimit = datumClass;
                    },
                    value,
                    "LowerLimit");
            }
        }

        /// <summary>
        /// Gets or sets a string representation of the upper limit value.
        /// </summary>
        /// <value>
        /// A string representing the data value.
        /// </value>
        public string UpperLimitString
        {
            get
            {
                return GetQuantity(@class => @class.UpperLimitValue);
            }

            set
            {
                SetQuantity(
                    (@class, datumClass) =>
                    {
                        @class.UpperLimit = datumClass;
                    },
                    value,
                    "UpperLimit");
            }
        }

        #endregion IFieldVariableData

        #region Private Methods

        private string GetQuantity(Func<FieldVariableClass, double> getterValue)
        {
            if (!_fieldVariables.Any())
            {
                return string.Empty;
            }

            double data = getterValue(_fieldVariables[0]);

            // Returns an empty string when the members disagree. The display then shows a blank
            // instead of a value that is true for only some of them.
            if (_fieldVariables.Any(fieldVariableUsage => !Util.DBL_Equal(data, getterValue(fieldVariableUsage))))
            {
                return string.Empty;
            }

            // The marker is displayed as "Program Controlled", not as the tiny number it holds.
            return Util.DBL_Equal(getterValue(_fieldVariables[0]), DefaultDataValue) ? "Program Controlled" : OptionsHelper.GetDisplayString(getterValue(_fieldVariables[0]));
        }

        private void SetQuantity(Action<FieldVariableClass, DatumClass> setter, string value, string name)
        {
            double doubleValue;
            // Any text that cannot be parsed in the current culture, including "Program
            // Controlled" or an empty string, resets every member to the program-controlled
            // marker.
            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out doubleValue))
            {
                doubleValue = DefaultDataValue;
            }

            foreach (var variable in _fieldVariables)
            {
                // A new DatumClass is built per member with the group's current unit, so members
                // never share one datum object.
                setter(variable, new DatumClass(doubleValue, Unit));
            }

            OnDataModified(new DataModifiedEventArgs(name, null, false));
        }

        #endregion Private Methods

        #region Base Class Overrides

        /// <summary>
        /// Overrides the counterConstruct function in order to implement EngineeringData framework requirements. Manually serialized objects
        /// are created using ED's own counter.
        /// </summary>
        protected override void CounterConstruct()
        {
            lock (IdCounterLock)
            {
                // The counter wraps at uint.MaxValue back to 1, which skips 0. After a wrap, ids
                // can repeat ones already issued.
                if (_idCounter == uint.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n MaterialClass ID reached MaxValue");
                }

                ID = _idCounter++;
            }
        }

        #endregion Base Class Overrides
    }
}
