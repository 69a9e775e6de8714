/*
 * Holds one numeric, unit-aware column of tabular data: a list of datums plus metadata such as
 * units, quantity type, bounds, offset, scale, qualifiers and entry and occurrence limits. Stored
 * datums are kept in raw form. GetConvertedDatum multiplies by the scale and then adds the offset
 * on the way out, and SetDatum subtracts the offset and then divides by the scale on the way in,
 * so the typed getters and both iterators see the converted values. When the variable has a
 * VariableTable owner, adding and inserting rows go through that table. Property changes raise
 * DataModified events, and static helpers compare and align two variables by type name, glossary
 * tags and qualifiers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Math;
using System.Globalization;
using Melmedex.Core.Units;

namespace Melmedex.EngineeringData.Core
{
	/// <summary>
	/// Abstract base for table variables. Subclasses can swap the concrete datum and collection
	/// types by overriding the CreateDatum and CreateDatumColl factories, which initialize and
	/// AddDatum use.
	/// </summary>
	[Serializable()]
	public abstract class Variable : EDBaseClass,
		IDataVariable, Melviren.TabularData.IVariable, Melviren.TabularData.IVariableIndexedInfo,
		Melviren.TabularData.IVariableInfo, Melviren.TabularData.IVariableDataColl, System.IComparable
	{

		#region Construct , Dispose

		/// <summary>
		/// Puts every field into the undefined starting state. It runs in both constructors and
		/// again when Clone gets null, and it overrides several field initializers below: for
		/// example, MaxEntries ends up as int.MaxValue rather than 1, and ParameterValue ends up as
		/// 0. The bounds take the widest double range in the undefined unit, so that DefaultUnits
		/// can later give them a real unit.
		/// </summary>
		protected void initialize()
		{
			_eType = 0;
			_typeName = string.Empty;
			_glossary = String.Empty;
			_quantityType = String.Empty;
			_defaultUnit = "[undefval]";
			_dependent = true;
			// These factory calls are virtual, so a subclass override runs here before the
			// subclass constructor body has run.
			_lowerBound = CreateDatum(double.MinValue, _defaultUnit);
			_upperBound = CreateDatum(double.MaxValue, _defaultUnit);            
			_offset = CreateDatum(0, "[undefval]"); // initialize offset to 0, undefval
			_scale = 1;                              // scale used to initialize to 1
			_parameterValue = 0;
			_table = null;
			_qualifierColl = new QualifierCollClass();
			_hiddenQualifierColl = new QualifierCollClass();
			_minEntries = 1;
			_maxEntries = int.MaxValue;
			_isOptional = true;
			_datumColl = CreateDatumColl();
		}

		/// <summary>
		/// Produces an empty, undefined variable with no owner table.
		/// </summary>
		public Variable() : base()
		{
			initialize();
		}

		/// <summary>
		/// A null source leaves the variable in the state set by initialize. Otherwise Clone copies
		/// everything except the owner.
		/// </summary>
		public Variable(IDataVariable anotherVariable) : base()
		{
			initialize();
			if (anotherVariable == null)
				return;
			Clone(anotherVariable);
		}

		#region IDisposable Members

		#region data

		/// <summary>
		/// The owning table, or null when the variable stands alone. Row operations branch on this:
		/// with a table they act on every variable's row, and without one only on this variable's
		/// datum collection.
		/// </summary>
		protected VariableTable _table;
		protected string _typeName = string.Empty;
		protected String _glossary = String.Empty;
		protected string _quantityType = String.Empty;
		/// <summary>
		/// The unit of the variable. The literal "[undefval]" marks it as undefined, and the Unit
		/// getter then falls back to a units qualifier.
		/// </summary>
		protected string _defaultUnit = "[undefval]";
		/// <summary>
		/// Multiplies stored values when they are read and divides incoming values when they are
		/// written. A scale of 0 or 1 leaves written values undivided.
		/// </summary>
		protected double _scale = 1;
		protected double _parameterValue = 7.888609052210118e-31;
		protected bool _dependent = true;
		/// <summary>
		/// Qualifiers that QualifierList and RemoveQualifier expose. GetQualifierByName also
		/// searches the hidden collection below.
		/// </summary>
		protected QualifierCollClass _qualifierColl;
		protected QualifierCollClass _hiddenQualifierColl;
		protected DatumClass _lowerBound;
		protected DatumClass _upperBound;
		/// <summary>
		/// Added to values when they are read and subtracted when they are written, in the unit
		/// requested by the caller.
		/// </summary>
		protected DatumClass _offset;
		protected DatumCollClass _datumColl;
		protected int _minEntries = 1;
		protected int _maxEntries = 1;
		protected bool _isOptional = true;
		/// <summary>
		/// Write-once: the AppendFormat setter only takes a value while this is still empty.
		/// </summary>
		protected string _appendFormat = string.Empty;
		private int _minOccurrences = 1;
		private int _maxOccurrences = 1;
		private int _initOccurrences = 0;
		private bool _disposed = false;
		protected uint _eType;
		/// <summary>
		/// Reference count for WatchChildren. Child watch registration happens only when the count
		/// goes from 0 to 1 or from 1 to 0.
		/// </summary>
		private uint _watchChildren = 0;

		#endregion data

		/// <summary>
		/// Releases the resources of this variable
		/// </summary>
		/// <param name="disposing">controls whether or not managed objects are destroyed</param>
		protected override void Dispose(bool disposing)
		{
			// The disposed flag makes a second call skip releasing the collections and
			// decrementing the watch count, but the base Dispose is still called each time.
			if (!_disposed)
			{
				if (disposing)
				{
					DisposeManagedObjects();
				}
				// Lowers the watch count by one. The children are unregistered only when the count
				// reaches zero.
				WatchChildren = false;
			}
			_disposed = true;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Dispose all managed objects
		/// </summary>
		private void DisposeManagedObjects()
		{
			// clean up child managed objects
			_datumColl.Dispose();
			_qualifierColl.Dispose();
			_hiddenQualifierColl.Dispose();
		}

		#endregion

		#region support for UI - some undocumented interfaces exposed here


		/// <summary>
		/// Reference-counted switch. Each true increments the count and each false decrements it,
		/// stopping at zero. For example, true, true, false leaves the count at 1 and the children
		/// still watched. The hidden qualifier collection is not among the watched children.
		/// </summary>
		public override bool WatchChildren
		{
			get
			{
				return _watchChildren != 0;
			}
			set
			{
				if (value)
				{
					_watchChildren++;
				}
				else
				{
					if (_watchChildren == 0)
						return;
					_watchChildren--;
				}

				// Registering only on the 0-to-1 step stops repeated true calls from adding the
				// same child to the watch list more than once.
				if (value && _watchChildren == 1)
				{
					AddChildDataMemberToWatch(_lowerBound);
					AddChildDataMemberToWatch(_upperBound);
					AddChildDataMemberToWatch(_offset);
					AddChildDataMemberToWatch(_qualifierColl);
					AddChildDataMemberToWatch(_datumColl);
				}
				if (_watchChildren == 0)
				{
					RemoveChildDataMemberFromWatchList(_lowerBound);
					RemoveChildDataMemberFromWatchList(_upperBound);
					RemoveChildDataMemberFromWatchList(_offset);
					RemoveChildDataMemberFromWatchList(_qualifierColl);
					RemoveChildDataMemberFromWatchList(_datumColl);
				}
			}
		}

		/// <summary>
		/// Turns a change event from a watched child into a property-level event on this variable.
		/// Offset, lower bound and upper bound are matched by reference. Any other sender, such as
		/// the datum or qualifier collection, goes to the base handling.
		/// </summary>
		protected override void ChildDataMemberModified(object sender, DataModifiedEventArgs args)
		{
			if (object.ReferenceEquals(sender, _offset))
			{
				DataModifiedEventArgs Data = new DataModifiedEventArgs("Offset", args, false);
				OnDataModified(Data);
				return;
			}

			if (object.ReferenceEquals(sender, _lowerBound))
			{
				DataModifiedEventArgs Data = new DataModifiedEventArgs("LowerBoundValue", args, false);
				OnDataModified(Data);
				return;
			}
			if (object.ReferenceEquals(sender, _upperBound))
			{
				DataModifiedEventArgs Data = new DataModifiedEventArgs("UpperBoundValue", args, false);
				OnDataModified(Data);
				return;
			}
			base.ChildDataMemberModified(sender, args);
		}

		/// <summary>
		/// Shared by every Variable instance so that two constructions on different threads cannot
		/// take the same ID.
		/// </summary>
		protected static readonly object IdCounterLock = new object();
		private static uint _idCounter = 0x00000001;
		/// <summary>
		/// Hands out sequential IDs starting at 1. When the counter reaches uint.MaxValue it goes
		/// back to 1 and writes a trace line. So uint.MaxValue and 0 are never assigned, and IDs
		/// can repeat after the wrap.
		/// </summary>
		protected override void CounterConstruct()
		{
			lock (IdCounterLock)
			{
				if (_idCounter == uint.MaxValue)
				{
					_idCounter = 0x00000001;
					TraceWrapper.WriteLine("\n Variable ID reached MaxValue");
				}

				ID = _idCounter++;
			}
		}
		#endregion support for UI - some undocumented interfaces exposed here


		/// <summary>
		/// Plain storage with no change event, unlike the entry-limit properties. Clone and
		/// SetExtraMetaData copy it.
		/// </summary>
		public int InitialOccurrences
		{
			get
			{
				return this._initOccurrences;
			}
			set
			{
				this._initOccurrences = value;
			}
		}
		public int MinOccurrences
		{
			get
			{
				return this._minOccurrences;
			}
			set
			{
				this._minOccurrences = value;
			}
		}
		public int MaxOccurrences
		{
			get
			{
				return this._maxOccurrences;
			}
			set
			{
				this._maxOccurrences = value;
			}
		}

		/// <summary>
		/// The value can be set only while the current one is null or empty. A later set is ignored
		/// without error, which also applies when Clone copies it onto a variable that already has
		/// one.
		/// </summary>
		public string AppendFormat
		{
			get
			{
				return this._appendFormat;
			}
			set
			{
				// Because of this guard, clearing the format by assigning empty has no effect once
				// a value is stored.
				if (String.IsNullOrEmpty(this._appendFormat))
				{
					this._appendFormat = value;
				}
			}
		}
        #region Variable Members

        /// <summary>
        /// The setter casts to VariableTable, so assigning any other IVariableTable implementation
        /// throws InvalidCastException. Assigning the same table again raises no event.
        /// </summary>
        public IVariableTable Owner
        {
            get
            {
                return _table;
            }
            set
            {
                if (_table != value)
                {
                    _table = (VariableTable)value;
                    OnDataModified(new DataModifiedEventArgs("Owner", null, false));
                }
            }
        }

        /// <summary>
        /// Null is stored as an empty string, so IsSameTypeName and the glossary merge can call
        /// Contains and Split on it without a null check.
        /// </summary>
        public String Glossary
        {
            get
            {
                return _glossary;
            }
            set
            {
                // Compares against the getter, so setting null on an already empty glossary still
                // counts as a change and raises an event.
                if (Glossary != value)
                {
                    if (value == null)
                        _glossary = string.Empty;
                    else
                        _glossary = value;
                    OnDataModified(new DataModifiedEventArgs("Glossary", null, false));
                }
            }
        }

        public bool IsOptional
        {
            get
            {
                return _isOptional;
            }
            set
            {
                if (IsOptional != value)
                {
                    _isOptional = value;
                    OnDataModified(new DataModifiedEventArgs("IsOptional", null, false));
                }
            }
        }

        /// <summary>
        /// The getter fills in a missing quantity type on demand and caches the result in the field
        /// without raising an event. It first asks the units manager about the default unit; only
        /// if that unit is empty or undefined does it use the first datum's unit. The first
        /// quantity name returned wins, and any lookup failure leaves the value empty.
        /// </summary>
        public string QuantityType
        {
            get
            {
                if (!String.IsNullOrEmpty(_quantityType))
                    return _quantityType;

                string unit = "";
                // Uses Contains rather than equality, so any unit string that includes the
                // undefined marker is passed over.
                if (!String.IsNullOrEmpty(_defaultUnit) && !_defaultUnit.Contains("[undefval]"))
                {
                    unit = _defaultUnit;
                    try
                    {
                        var qtypes = Util.UnitsManagerWrapper.GetQuantityNamesForUnit(unit);
                        if (qtypes.Count > 0)
                            _quantityType = qtypes[0];
                    }
                    catch { }
                }
                else if (_datumColl.Count > 0 &&
                    !string.IsNullOrEmpty(_datumColl.Get(0).Unit) &&
                    !_datumColl.Get(0).Unit.Contains("[undefval]"))
                {
                    // only use datum collection as last resort
                    unit = _datumColl.Get(0).Unit;
                    try
                    {
                        var qtypes = Util.UnitsManagerWrapper.GetQuantityNamesForUnit(unit);
                        if (qtypes.Count > 0)
                            _quantityType = qtypes[0];
                    }
                    catch { }
                }

                // An explicit value is returned as is. Otherwise, when neither unit gives a
                // result, this is the empty string and the lookup is tried again on the next read.
                return _quantityType;
            }
            set
            {
                if (_quantityType != value)
                {
                    _quantityType = value;
                    OnDataModified(new DataModifiedEventArgs("QuantityType", null, false));
                }
            }
        }

        /// <summary>
        /// Uses a tolerance comparison, so a value within DBL_Equal of the current scale is ignored
        /// without an event. GetConvertedDatum and SetDatum read this value on every access.
        /// </summary>
        public double Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                if (Util.DBL_Equal(this.Scale, value))
                    return;
                _scale = value;
                OnDataModified(new DataModifiedEventArgs("Scale", null, false));
            }
        }

        /// <summary>
        /// Never replaces the offset object itself, only its value and unit. This keeps the datum
        /// watched by WatchChildren, and changes arrive as "Offset" events through
        /// ChildDataMemberModified.
        /// </summary>
        public IDatum Offset
        {
            get
            {
                return _offset;
            }
            set
            {
                // Reading Unit here throws UndefinedUnitException when the variable has neither a
                // defined default unit nor a units qualifier.
                if (value == null)
                {
                    // reset the value to undef value of 0 with undefined units
                    _offset.SetValue(0, Unit);
                    return;
                }

                // set the offset datum from the source datum value 
                _offset.SetValue(value.Value, value.Unit);
            }
        }

        /// <summary>
        /// Stored and cloned only; this class does not use the value in any calculation.
        /// </summary>
        public double ParameterValue
        {
            get
            {
                return _parameterValue;
            }
            set
            {
                if (Util.DBL_Equal(this.ParameterValue, value))
                    return;
                _parameterValue = value;
                OnDataModified(new DataModifiedEventArgs("ParameterValue", null, false));
            }
        }

        /// <summary>
        /// The table is told before the flag changes, so ChangeVariableDependency still sees the
        /// old value through this variable.
        /// </summary>
        public bool Dependent
        {

            get
            {
                return _dependent;
            }
            set
            {
                if (_dependent == value)
                    return;
                if (_table != null)
                    _table.ChangeVariableDependency(this);
                _dependent = value;
                OnDataModified(new DataModifiedEventArgs("Dependent", null, false));
            }
        }




        /// <summary>
        /// Null resets the bound to double.MinValue in DefaultUnits. That getter can throw
        /// UndefinedUnitException when no unit resolves. Non-null values are copied into the
        /// existing datum without any unit conversion.
        /// </summary>
        public IDatum LowerBound
        {
            get
            {
                return _lowerBound;
            }
            set
            {
                if (value == null)
                {
                    _lowerBound.SetValue(double.MinValue, this.DefaultUnits);
                    return;
                }
                // set the lower bound datum from the source datum value 
                _lowerBound.SetValue(value.Value, value.Unit);
            }
        }

        /// <summary>
        /// Mirrors LowerBound: null resets the bound to double.MaxValue in DefaultUnits, and other
        /// values are copied into the existing datum unchanged.
        /// </summary>
        public IDatum UpperBound
        {
            get
            {
                return _upperBound;
            }
            set
            {
                if (value == null)
                {
                    _upperBound.SetValue(double.MaxValue, this.DefaultUnits);
                    return;
                }
                // set the Upper bound datum from the source datum value 
                _upperBound.SetValue(value.Value, value.Unit);
            }
        }

        /// <summary>
        /// The setter copies values into this variable's own collection and keeps the same
        /// collection object, so watchers stay attached. It works only on this variable, not on the
        /// other variables of an owning table.
        /// </summary>
        public IDatumColl DatumColl
        {
            get
            {
                return _datumColl;
            }
            set
            {
                // Clearing comes before the null check, so assigning null empties the collection.
                this._datumColl.RemoveAll();
                if (value == null)
                {
                    return;
                }
                // Each source datum is copied by value and unit into a newly added datum, so later
                // changes to the source do not reach this variable.
                for (int i = value.Count, j = 0; j < i; ++j)
                {
                    IDatum source = value.Get(j);
                    IDatum destination = _datumColl.AddNew();
                    destination.SetValue(source.Value, source.Unit);
                }
            }
        }

        /// <summary>
        /// Marked obsolete, and any read throws.
        /// </summary>
        [System.Obsolete("This method has no functional purpose in EngineeringData")]
        public bool IsValid
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Raises a "MinEntries" event only when the value actually changes. The class itself
        /// enforces no entry limit.
        /// </summary>
        public int MinEntries
        {
            get
            {
                return _minEntries;
            }
            set
            {
                if (MinEntries != value)
                {
                    _minEntries = value;
                    OnDataModified(new DataModifiedEventArgs("MinEntries", null, false));
                }
            }
        }

        public int MaxEntries
        {
            get
            {
                return _maxEntries;
            }
            set
            {
                if (MaxEntries != value)
                {
                    _maxEntries = value;
                    OnDataModified(new DataModifiedEventArgs("MaxEntries", null, false));
                }
            }
        }

        /// <summary>
        /// Overridable factory for the datum objects used for bounds, offset and returned copies.
        /// </summary>
        protected virtual DatumClass CreateDatum()
        {
            return new DatumClass();
        }

        /// <summary>
        /// Overridable factory used by initialize for the bounds and offset, and by GetDatum,
        /// InsertDatum and GetConvertedDatum for the datums they return or insert.
        /// </summary>
        protected virtual DatumClass CreateDatum(double val, string unit)
        {
            return new DatumClass(val, unit);
        }

        /// <summary>
        /// Overridable factory for the datum list; initialize calls it once per reset.
        /// </summary>
        protected virtual DatumCollClass CreateDatumColl()
        {
            return new DatumCollClass();
        }
        /// <summary>
        /// Appends one row and returns this variable's new datum set to its default unit. With an
        /// owner table it adds a datum to every variable in the table, so the row stays aligned
        /// across columns. It then takes this variable's last datum, which relies on this variable
        /// being one of the table's variables.
        /// </summary>
        public IDatum AddDatum()
        {
            IDatum nd = null;

            if (_table != null)
            {
                // Each new datum is given its own variable's unit. A variable with no resolvable
                // unit throws, the catch skips it, and its datum keeps whatever unit the
                // collection gave it.
                foreach (IDataVariable v in _table.Variables)
                {
                    IDatum tmp = v.DatumColl.AddNew();
                    try
                    {
                        // Set datum to it's over unit to ensure consistency.
                        // Undef datum with undef unit is an error. So wrapped
                        // with try-catch.
                        tmp.SetValue(tmp.Value, v.Unit);
                    }
                    catch{}
                }
                nd = _datumColl.Get(_datumColl.Count - 1);
            }
            else
            {
                // Without a table, only this variable's collection grows.
                nd = _datumColl.AddNew();
            }


            // Set datum to it's overall unit to ensure consistency
            if (nd.Unit != _defaultUnit)
                nd.SetValue(nd.Value, _defaultUnit);
            // The returned datum is the stored one, not a copy, so callers such as Clone can set
            // its value directly.
            return nd;
        }

        /// <summary>
        /// This method inserts the datum into the datum collection of all variables in the table.
        /// </summary>
        /// <param name="index">position to insert at, is equal to row</param>
        public void InsertDatum(int index, IDatum value)
        {
            // With a table, the table inserts the row into every variable and the value is then
            // written into this variable's datum at that index. The value is stored as given, with
            // no offset or scale applied.
            if (_table != null)
            {
                _table.InsertRow(index);
                _datumColl.Get(index).SetValue(value.Value, value.Unit);
            }
            else
            {
                IDatum datum = this.CreateDatum(value.Value, value.Unit);
                _datumColl.Add(index, datum);
            }
        }

        /// <summary>
        /// Returns a copy, so changing the result does not change the stored datum. The range check
        /// uses the raw count before any sorted-to-stored index mapping.
        /// </summary>
        public IDatum GetDatum(uint index, bool sortedIndex)
        {
            if (index < 0 || index >= _datumColl.Count)
                throw new System.ArgumentOutOfRangeException();

            // The owning table maps a sorted row position to the stored row. Without a table the
            // index is used as is.
            if (sortedIndex && _table != null)  //Get unsorted index
                index = _table.getrowIndexbySortedIndex(index);

            IDatum d = _datumColl.Get((int)index);
            return this.CreateDatum(d.Value, d.Unit);
        }

        /// <summary>
        /// Writes a value given in converted form. The value goes through unit resolution,
        /// unit-system mapping, offset removal and division by the scale before it is stored. An
        /// index equal to Count appends a new row first through AddDatum. The whole write runs
        /// inside batch updates on the table and all its variables, or on this variable alone.
        /// </summary>
        public virtual void SetDatum(uint index, double value, string unit, bool sortedIndex)
        {
            if (_datumColl == null || index < 0 || index > (long)_datumColl.Count)
                throw new System.ArgumentOutOfRangeException();

            try
            {
                // Every variable in the table enters a batch update so that the row added by
                // AddDatum and the value write can be signalled together when the batches end in
                // the finally block.
                if (_table != null)
                {
                    _table.BeginBatchUpdate();
                    foreach (Melviren.TabularData.IVariable v in _table.Variables)
                    {
                        if (v is EDBaseClass)
                        {
                            (v as EDBaseClass).BeginBatchUpdate();
                        }
                    }
                }
                else
                {
                    BeginBatchUpdate();
                }

                // Make a new datum if this one does not exist
                if (index == (uint)_datumColl.Count)
                {
                    // A null unit on an append takes the variable's own unit. If that throws, the
                    // empty string sends the code to the fallback below, which uses the new
                    // datum's unit.
                    if (unit == null)
                    {
                        try
                        {
                            unit = this.Unit;
                        } 
                        catch (Exception)
                        {
                            unit = "";
                        }
                    }
                    // AddDatum's return value is not needed: after it, the target index is the new
                    // last row.
                    this.AddDatum();
                }

                // A new item could have been created if we're sorting indexes,
                // so the index is translated only after that.
                if (sortedIndex && _table != null)
                    index = this._table.getrowIndexbySortedIndex(index);

                // If caller didn't specify a unit, we will use the SAME unit this datum
                // already has.
                if (string.IsNullOrEmpty(unit))
                {
                    // An empty unit keeps the datum's current unit, so the incoming number is read
                    // as being in that unit.
                    unit = _datumColl.Get((int)index).Unit;
                    // But if that datum has no unit (this is an error), use default unit.
                    if (unit == Constants.UndefUnitStr)
                    {
                        try
                        {
                            unit = this.DefaultUnits;
                        }
                        catch (System.Exception)
                        {
                            unit = "";
                        }
                    }
                }

                // Read once here because the unit-system mapping and the offset conversion below
                // both need it, and the getter may run a units-manager lookup.
                string qt = this.QuantityType;

                // If the unit is a unit system, then check if a quantity is defined
                // which can be converted to the given unit system
                // If this unit system can not convert from this quantity then return empty
                if (Util.IsUnitSystem(unit))
                {
                    // A unit system is turned into that system's unit for this quantity. If the
                    // quantity type is not valid, the unit becomes empty.
                    if (Util.UnitsManagerWrapper.IsValidQuantityName(qt))
                        unit = Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem(unit, qt);
                    else
                        unit = string.Empty;
                }

                // Apply offset if defined
                if (this.Offset != null)
                {
                    // The offset is converted into the incoming unit before it is subtracted.
                    // Worked example with scale 2 and offset 10: an incoming 30 becomes 30 − 10 =
                    // 20, then 20 / 2 = 10, and 10 is stored. GetConvertedDatum reverses this as
                    // 10 × 2 + 10 = 30.
                    double offsetVal = this.Offset.GetConvertedOffsetDatum(unit, qt).Value;
                    // A zero offset skips the subtraction, so a value is not changed by the
                    // tolerance of the conversion.
                    if (Util.DBL_Equal(offsetVal, 0.0) == false)
                        value = value - offsetVal;
                }

                // Apply scale if it is defined.
                // NOTE: Scale and Offset work together, we cannot take the converted
                // value, apply the inverse scaling factor to it, apply the inverse offset
                // factor, and have all this stuff come out correctly. In the statement
                // below, we account for both the scaling factor and the offset factor in
                // one fell swoop, regardless of the unit we are setting the incoming value
                // as
                if (this.Scale != 1.0 && this.Scale != 0.0) // Avoid denom 0
                    value = value / this.Scale;


                // The datum takes the resolved unit, so writing in a different unit changes the
                // unit of that stored datum.
                _datumColl.Get((int)index).SetValue(value, unit);
            }
            finally
            {
                // The batches always close, even when conversion or the index lookup throws, so
                // the table is not left in batch mode.
                if (_table != null)
                {
                    _table.EndBatchUpdate();
                    foreach (Melviren.TabularData.IVariable v in _table.Variables)
                    {
                        if (v is EDBaseClass)
                        {
                            (v as EDBaseClass).EndBatchUpdate();
                        }
                    }
                }
                else
                {
                    EndBatchUpdate();
                }
            }
        }

        /// <summary>
        /// Looks only at stored raw values, with no unit conversion, scale or offset. For an empty
        /// collection it returns double.MaxValue. For values 3, 7, 5 it returns 7.
        /// </summary>
        public double MaxValue
        {
            get
            {
                if (_datumColl == null || _datumColl.Count == 0)
                    return double.MaxValue;

                // Starting from the smallest double means any stored value, even double.MinValue
                // itself, can become the result.
                double max = double.MinValue;
                foreach (IDatum d in _datumColl)
                {
                    if (max < d.Value)
                        max = d.Value;
                }
                return max;
            }
        }
        /// <summary>
        /// The counterpart of MaxValue: raw values, and double.MinValue when empty. For values 3,
        /// 7, 5 it returns 3.
        /// </summary>
        public double MinValue
        {
            get
            {
                if (_datumColl == null || _datumColl.Count == 0)
                    return double.MinValue;

                double min = double.MaxValue;
                foreach (IDatum d in _datumColl)
                {
                    if (min > d.Value)
                        min = d.Value;
                }
                return min;
            }
        }

        /// <summary>
        /// Converts each stored datum into the caller's unit for the current quantity type and
        /// compares it with a tolerance. It stops at the first match. Scale and offset are not
        /// applied.
        /// </summary>
        public bool HasValue(double value, string unit)
        {
            if (_datumColl == null || _datumColl.Count == 0)
                return false;
            foreach (IDatum d in _datumColl)
            {
                // A datum that cannot be converted makes the whole call throw; it is not treated
                // as a mismatch.
                if (Util.DBL_Equal(d.GetConvertedDatum(unit, QuantityType).Value, value))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Any read throws.
        /// </summary>
        public IDatumColl UniqueData
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// The uniqueSet argument is ignored; the result is the same as HasValue.
        /// </summary>
        public bool DatumExists(double value, string unit, uint uniqueSet)
        {
            return HasValue(value, unit);
        }

        /// <summary>
        /// Returns true as soon as a second datum matches the value after conversion to the given
        /// unit. A single match returns false. For stored 2, 5, 2 and the value 2, the check
        /// returns true at the third datum. uniqueSet is ignored.
        /// </summary>
        public bool ValueDuplicated(double value, string unit, uint uniqueSet)
        {
            if (_datumColl == null || _datumColl.Count == 0)
                return false;
            bool found = false;
            foreach (IDatum d in _datumColl)
            {
                bool same = Util.DBL_Equal(d.GetConvertedDatum(unit, QuantityType).Value, value);
                if (same)
                {
                    if (found)
                        return true;
                    found = true;
                }
            }
            return false;
        }

        #region data operations

        /// <summary>
        /// Each datum is converted into the given unit, multiplied, and stored back in that unit,
        /// so afterward every datum carries that unit. For example, a datum that converts to 200 in
        /// that unit, with factor 3, is stored as 600 in that unit. Scale and offset are not
        /// involved.
        /// </summary>
        public void MultEqual(double value, string unit)
        {
            foreach (IDatum d in _datumColl)
            {
                // The QuantityType getter runs once per datum, and on the first read it may set
                // the cached quantity type.
                double val = d.GetConvertedDatum(unit, QuantityType).Value * value;
                d.SetValue(val, unit);
            }
        }

        /// <summary>
        /// Like MultEqual, but the given value is added after conversion: a datum converting to 200
        /// plus 50 is stored as 250 in the given unit.
        /// </summary>
        public void PlusEqual(double value, string unit)
        {
            foreach (IDatum d in _datumColl)
            {
                double val = d.GetConvertedDatum(unit, QuantityType).Value + value;
                d.SetValue(val, unit);
            }
        }

        #endregion data operations

        /// <summary>
        /// clone the variable object
        /// 
        /// clones everything EXCEPT the owner object
        /// </summary>
        /// <param name="anotherVariable"></param>
        /// <returns></returns>
        public virtual void Clone(IDataVariable anotherVariable)
        {
            // Compares references only; cloning onto itself does nothing.
            if (anotherVariable == this)
                return;

            // Child watching is turned off during the copy and restored afterward. When the count
            // falls to zero and rises again, the watch list is rebuilt from the current child
            // objects, including the qualifier collections created below.
            bool watchChildren = WatchChildren;
            WatchChildren = false;

            //allow cloning to undefined variable and reset the clone to an undefined variable state
            if (anotherVariable == null)
            {
                // Dispose old stuff to avoid memory leak
                DisposeManagedObjects();

                // A null source resets this variable to the undefined state with new, empty
                // collections. Row removal does not go through the owning table on this path.
                initialize();
                WatchChildren = watchChildren;
                return;
            }

            // Groups the property events raised below into one batch, which ends with
            // EndBatchUpdate at the end.
            BeginBatchUpdate();

            TypeName = anotherVariable.TypeName;
            Glossary = anotherVariable.Glossary;
            try
            {
                // An undefined unit on the source throws UndefinedUnitException. It is swallowed,
                // and the target keeps its current unit.
                DefaultUnits = anotherVariable.DefaultUnits;            // must be first since lru/ub default to the deafult units
            }
            catch(UndefinedUnitException){}
            // Reading the source's QuantityType may first work out and cache the source's quantity
            // type from its units.
            QuantityType = anotherVariable.QuantityType;
            Dependent = anotherVariable.Dependent;
            // a Lru Ub might not be cloned if the DefaultUnit was Undefined
            this._lowerBound.Clone(anotherVariable.LowerBound);
            this._upperBound.Clone(anotherVariable.UpperBound);
            // Scale and parameter value are written to the fields directly, so they raise no event
            // of their own.
            this._scale = anotherVariable.Scale;
            this._offset.Clone(anotherVariable.Offset);         // save after Default units are set, otherwise this gets reset to default offset 
            this._parameterValue = anotherVariable.ParameterValue;
            MinEntries = anotherVariable.MinEntries;
            MaxEntries = anotherVariable.MaxEntries;
            this.InitialOccurrences = anotherVariable.InitialOccurrences;
            this.MinOccurrences = anotherVariable.MinOccurrences;
            this.MaxOccurrences = anotherVariable.MaxOccurrences;
            this.AppendFormat = anotherVariable.AppendFormat;
            this.IsOptional = anotherVariable.IsOptional;
            // The number of rows this variable had before the copy. The loop reuses that many
            // existing datums and appends the rest.
            int source_i = _datumColl.Count;
            IDatumColl source_datumColl = anotherVariable.DatumColl;
            for (int i = 0; i < source_datumColl.Count; i++)
            {
                // Existing rows are overwritten in place. Extra rows are appended through
                // AddDatum, which adds a row to every variable of an owning table.
                if (i < source_i)
                {
                    _datumColl[i].SetValue(source_datumColl.Get(i).Value,
                                               source_datumColl.Get(i).Unit);
                }
                else
                {
                    this.AddDatum().SetValue(source_datumColl.Get(i).Value,
                                                   source_datumColl.Get(i).Unit);
                }
            }
            // When the source has fewer rows, the surplus is removed. For example, 5 rows here and
            // 3 in the source removes rows 3 through 4.
            if (source_i > source_datumColl.Count)
            {
                if (this.Owner != null)
                {
                    // With an owner, the rows are removed through the table so that every variable
                    // loses them.
                    this.Owner.RemoveRows((uint)source_datumColl.Count, (uint)(source_i - 1), false);
                }
                else
                {
                    // Without an owner, removal runs from the last index backward so that each
                    // index is still valid after the removals before it.
                    for (int i = source_i - 1; i > source_datumColl.Count - 1; --i)
                    {
                        this._datumColl.RemoveAt(i);
                    }
                }
                
                if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPEMENT")))
                    throw new NotImplementedException("epc x2917 - determine why this is being used");
            }

            // clone all the qualifiers
            _qualifierColl = new QualifierCollClass();
            // Each source qualifier is copied into a new QualifierClass, so this variable does not
            // share qualifier objects with the source.
            foreach (IQualifier source_q in anotherVariable.QualifierColl)
            {
                QualifierClass q = this._qualifierColl.AddNew() as QualifierClass;
                q.Clone(source_q);
            }

            //clone all the hidden qualifiers
            _hiddenQualifierColl = new QualifierCollClass();
            // The hidden qualifiers are read through the Variable type, so the source is expected
            // to derive from Variable.
            System.Diagnostics.Debug.Assert(anotherVariable is Variable);
            Variable variable = anotherVariable as Variable;


            foreach (IQualifier source_hq in variable.HiddenQualifierColl)
            {
                QualifierClass q = this._hiddenQualifierColl.AddNew() as QualifierClass;
                q.Clone(source_hq);
            }

            // Resets the element type on the copy rather than copying it from the source.
            this._eType = 0;

            // The watch is restored before the batch ends, so child watching is back in place when
            // the batched events are signalled.
            WatchChildren = watchChildren;
            EndBatchUpdate();
        }

        /// <summary>
        /// False for an index outside the collection instead of an exception, which makes it usable
        /// as a bounds-and-value check.
        /// </summary>
        public bool IsDatumValid(uint index)
        {
            if (_datumColl == null)
                return false;

            if (index >= (long)_datumColl.Count)
                return false;

            // Tests the raw stored value, before any scale or offset.
            return !Util.IsUndefinedValue(_datumColl.Get((int)index).Value);
        }

        /// <summary>
        /// Each variable is one-dimensional data: one scalar per row.
        /// </summary>
        public Melviren.TabularData.Dimensions DataDimension
        {
            get { return Melviren.TabularData.Dimensions.Dimension_0D; }
        }

        /// <summary>
        /// Always reports a quantity type. GetItem branches on this value, so it always takes the
        /// Quantity branch.
        /// </summary>
        public Melviren.TabularData.DatamType DataType
        {
            get { return Melviren.TabularData.DatamType.QuantityType; }
        }

        /// <summary>
        /// Shares its field with TypeName. Name raises a "Name" event; TypeName does not.
        /// </summary>
        public string Name
        {
            get { return this._typeName; }
            set
            {
                if (Name != value)
                {
                    this._typeName = value;
                    OnDataModified(new DataModifiedEventArgs("Name", null, false));
                }
            }
        }

        /// <summary>
        /// Goes through the QualifierColl getter, which creates an empty collection if the field is
        /// null.
        /// </summary>
        public Melviren.TabularData.IQualifierIter QualifierList
        {
            get { return QualifierColl.Iterator; }
        }

        /// <summary>
        /// Any read throws.
        /// </summary>
        public string Quantity
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// The getter resolves the unit in order: a defined default unit; otherwise the units
        /// qualifier, searched in the visible and then the hidden collection; otherwise it throws.
        /// The setter changes the unit and gives it to the offset and to any datum that has no unit
        /// yet, without converting values.
        /// </summary>
        public string Unit
        {
            get
            {

                // Compares against the shared undefined-unit constant, not the literal
                // "[undefval]" used in initialize.
                if (_defaultUnit != null && _defaultUnit != Melviren.TabularData.Constants.UndefUnitStr)
                    return _defaultUnit;

                IQualifier q = this.GetQualifierByName(Melviren.TabularData.Constants.FieldUnitsName);
                if (q != null)
                {
                    // Storing the qualifier's unit through the setter means the next read returns
                    // it directly. As a side effect, reading the property can raise a "Unit" event
                    // and change the units of the offset and of datums with no unit.
                    this.Unit = q.Qualification;
                    return _defaultUnit;
                }

                // Callers such as SetDatum, AddDatum and Clone catch this exception to carry on
                // when the unit is undefined.
                throw new UndefinedUnitException(
                    "Undefined unit on variable: " + this.TypeName);
            }
            // The setter changes units but not values: a datum with no unit keeps its number and
            // simply gets the new unit. The bounds are handled by the DefaultUnits setter.
            set
            {
                // Setting the same unit again raises no event and makes no changes.
                if (_defaultUnit == value)
                    return;

                _defaultUnit = value;

                // If the DefaultUnit changes the lowerBound/UpperBound and Offset
                // are not converted, so there's no need to signal such.
                SuspendUpdateSignal = true;
                try
                {
                    // An offset whose value is zero within relative tolerance is treated as not
                    // set by a user and moves to the new unit. A non-zero offset keeps its own
                    // unit.
                    if (_offset != null && Melmedex.Math.Compare.EqualRelative(0, _offset.Value))    // check the offset is not redefined by user
                        this._offset.SetValue(0, value);

                    // Only datums with the undefined unit are changed. Datums that already have a
                    // unit keep it.
                    foreach (IDatum d in _datumColl)
                        if (d.Unit == Constants.UndefUnitStr)
                            d.SetValue(d.Value, _defaultUnit);
                }
                finally
                {
                    SuspendUpdateSignal = false;
                }


                // Raised after the signals are resumed, so listeners get a single "Unit" event.
                OnDataModified(new DataModifiedEventArgs("Unit", null, false));
            }
        }

        /// <summary>
        /// Each read returns a new iterator over all rows, positioned before the first one.
        /// </summary>
        public Melviren.TabularData.IVariableDataIter Iterator
        {
            get { return new Variable.VariableDataIterator(this); }
        }

        /// <summary>
        /// Created on demand when the field is null, so this getter never returns null.
        /// </summary>
        public IQualifierColl QualifierColl
        {
            get
            {
                if (_qualifierColl == null)
                    _qualifierColl = new QualifierCollClass();
                return _qualifierColl;
            }
            set
            {
                // A collection of any other type turns into null through the 'as' cast, and the
                // getter then replaces it with an empty collection.
                _qualifierColl = value as QualifierCollClass;
                OnDataModified(new DataModifiedEventArgs("QualifierColl", null, false));
            }
        }

        /// <summary>
        /// Created on demand like QualifierColl. Its setter raises no event.
        /// </summary>
        public IQualifierColl HiddenQualifierColl
        {
            get
            {
                if (_hiddenQualifierColl == null)
                    _hiddenQualifierColl = new QualifierCollClass();
                return _hiddenQualifierColl;
            }
            set
            {
                // Any other collection type is stored as null and replaced with an empty one on
                // the next read.
                this._hiddenQualifierColl = value as QualifierCollClass;
            }
        }

        /// <summary>
        /// Builds one string from all visible qualifiers in iterator order. For example, two
        /// qualifiers give "A:x&amp;&amp;B:y". With no qualifiers it returns the empty string.
        /// </summary>
        public static string GetQualifierCollString(IVariableInfo variable)
        {
            StringBuilder res = new StringBuilder();
            Melviren.TabularData.IQualifierIter iter = variable.QualifierList;
            while (iter.MoveNext())
            {
                // The separator goes before every pair except the first, so the string has no
                // leading or trailing "&&".
                if (res.Length > 0) res.Append("&&");
                res.AppendFormat("{0}:{1}", iter.Current.Name, iter.Current.Qualification);
            }

            return res.ToString();
        }

        /// <summary>
        /// Converts a datum, whose index is the specified one,
        /// from unit system of this variable to the specified one.
        /// Returns a copy.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="unitOrSystem"></param>
        /// <returns></returns>
        public IDatum GetConvertedDatum(uint index,
                                        string unitOrSystem,
                                        bool useOffsetAndScale)
        {
            // This is also the read path behind the typed getters and both iterators: it
            // multiplies by the scale, converts the unit, and then adds the offset converted to
            // the target unit. Only the second argument being empty or null keeps the datum's own
            // unit.
            if (index < 0 || index >= _datumColl.Count)
                throw new ArgumentOutOfRangeException();

            // Make a copy to make conversion, otherwise the original
            // unit will be broken.
            double scale = 1;
            // When useOffsetAndScale is false, neither the scale nor the offset is applied and
            // only the unit is converted.
            if (useOffsetAndScale)
                scale = Scale;

            // The scale is applied to a clone, so the stored datum keeps its raw value.
            IDatum originalDatum = _datumColl.Get((int)index).Clone();
            if (scale != 1.0)
                originalDatum.SetValue(originalDatum.Value * scale, originalDatum.Unit);

            // An empty target keeps the datum's unit, so GetAsDouble and the iterators return the
            // value in the unit it is stored in.
            if (String.IsNullOrEmpty(unitOrSystem))
                unitOrSystem = originalDatum.Unit;

            double value = 0.0;
            // The quantity type lets the units layer turn a unit-system name into a concrete unit.
            // The returned datum's Unit is the resolved unit.
            IDatum convertedDatum = originalDatum.GetConvertedDatum(
                unitOrSystem, QuantityType);
            value = convertedDatum.Value;

            // An offset with an undefined value or unit is skipped, so a variable with an unset
            // offset reads with the scale only.
            if (useOffsetAndScale
                && Offset != null
                && !Util.IsUndefinedValue(Offset.Value)
                && Offset.Unit != Constants.UndefUnitStr)
            {
                IDatum offset = Offset.GetConvertedOffsetDatum(unitOrSystem, QuantityType);
                value = value + offset.Value;
            }

            // A new datum is returned, so callers can change it without touching this variable.
            return CreateDatum(value, convertedDatum.Unit);
        }

        /// <summary>
        /// Null on either side gives false. Two variables match when their type names are equal, or
        /// when one's glossary contains the other's name wrapped in &lt;&lt; and &gt;&gt;. They
        /// also match when the two glossaries share such a tag.
        /// </summary>
        public static bool IsSameTypeName(IDataVariable left, IDataVariable right)
        {
            if (left == null || right == null)
            {
                return false;
            }
            if (left.TypeName == right.TypeName ||
                    left.Glossary.Contains("<<" + right.TypeName + ">>") ||
                    right.Glossary.Contains("<<" + left.TypeName + ">>"))
            {
                return true;
            }

            // Compare glossaries
            foreach (string type in left.Glossary.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Splitting "x<<A>><<B>>" on "<<" gives "x", "A>>" and "B>>". Each segment ending
                // in ">>" is looked up as "<<A>>" or "<<B>>" in the right glossary. A segment such
                // as "A>>y", where text follows the tag, is not tested.
                if (type.EndsWith(">>") && right.Glossary.Contains("<<" + type))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Two nulls match, and exactly one null does not. After that, the type names must agree
        /// through IsSameTypeName and the qualifier collections must agree through the collection's
        /// Equals. A null left collection skips the qualifier check.
        /// </summary>
        public static bool IsLayoutMatched(IDataVariable left, IDataVariable right)
        {
            if (left == null && right == null)
            {
                return true;
            }
            if ((left == null && right != null) || (left != null && right == null))
            {
                return false;
            }
            if (IsSameTypeName(left, right) == false)
            {
                return false;
            }
            if (left.QualifierColl != null && left.QualifierColl.Equals(right.QualifierColl) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Merges qualifiers by name. For a qualifier found in both, it adds the source's options
        /// the target lacks, in source order, without duplicates. For a qualifier missing from the
        /// target, it adds a copy. Nothing is removed from the target.
        /// </summary>
        private static void SetQualifierExtraMetaData(IQualifierColl sourceQualifierColl, IQualifierColl targetQualifierColl)
        {
            for (int i = 0; i < sourceQualifierColl.Count; i++)
            {
                IQualifier sourqfr = sourceQualifierColl.Get(i);
                IQualifier qfr = targetQualifierColl.GetByName(sourqfr.Name);
                if (qfr != null)
                {
                    foreach (object qfrOpt in sourqfr.QualificationOptions)
                    {
                        // The Contains check means repeating the merge leaves the option lists
                        // unchanged.
                        if (!qfr.QualificationOptions.Contains(qfrOpt))
                            qfr.QualificationOptions.Add(qfrOpt);
                    }
                }
                else
                    (targetQualifierColl as QualifierCollClass).Add(new QualifierClass(sourqfr));
            }
        }

        /// <summary>
        /// Changes target variable to be aligned with Source variable, but only with
        /// information that is not an essential information, for example qualifier options
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static bool SetExtraMetaData(IDataVariable source, IDataVariable target)
        {
            // Returns false and changes nothing when either side is null. Otherwise both arguments
            // are expected to be Variable instances, because several steps cast them.
            if ((source == null) || (target == null))
                return false;

            (target as Variable).QuantityType = source.QuantityType;
            // Setting DefaultUnits also gives the target's bounds this unit if theirs was
            // undefined, before the bounds are overwritten below.
            target.DefaultUnits = source.DefaultUnits;
            // Target datums with no unit take the new default unit; their values are not
            // converted.
            for (int i = 0; i < target.DatumColl.Count; ++i)
            {
                IDatum dtm = target.DatumColl.Get(i);
                if (dtm.Unit == Constants.UndefUnitStr)
                    dtm.SetValue(dtm.Value, target.DefaultUnits);
            }
            // Both qualifier collections are merged when either one on the source is present.
            if (source.QualifierColl != null || (source as Variable).HiddenQualifierColl != null)
            {
                SetQualifierExtraMetaData(source.QualifierColl, target.QualifierColl);
                SetQualifierExtraMetaData((source as Variable).HiddenQualifierColl, (target as Variable).HiddenQualifierColl);
            }
            (target as Melviren.TabularData.IVariable).SetDependent(source.Dependent);
            // TypeName is copied after the qualifier merge and raises no event.
            target.TypeName = source.TypeName;
            target.MinEntries = source.MinEntries;
            target.MaxEntries = source.MaxEntries;
            target.MinOccurrences = source.MinOccurrences;
            target.MaxOccurrences = source.MaxOccurrences;
            target.InitialOccurrences = source.InitialOccurrences;
            // Assign BUT DO NOT convert, this is up to the SI.  We just want
            // to set the right target-unit and value
            target.LowerBound.SetValue(source.LowerBound.Value, source.LowerBound.Unit);
            target.UpperBound.SetValue(source.UpperBound.Value, source.UpperBound.Unit);

            // The glossaries are merged rather than replaced, so tags used by IsSameTypeName in
            // the target's glossary can remain.
            target.Glossary = Util.MergeSourceGlossaryIntoTarget(source.Glossary, target.Glossary);
            return true;
        }

        /// <summary>
        /// Acts only when the append format is exactly "#". The "#" becomes "{0}", which is
        /// appended to the type name and filled with "1". For example, TypeName "Stage" becomes
        /// "Stage1". Any other non-empty format does nothing.
        /// </summary>
        public static void ReplaceNumericFormat(IDataVariable updateVariable)
        {
            if (!String.IsNullOrEmpty(updateVariable.AppendFormat))
            {
                string appendToName = String.Empty;
                // CompareTo returning 0 means the strings are equal, so a format like "##" or "#x"
                // does not qualify.
                if (updateVariable.AppendFormat.CompareTo("#") == 0)
                {
                    appendToName = updateVariable.AppendFormat.Replace("#", "{0}");
                    updateVariable.TypeName = String.Format(updateVariable.TypeName + appendToName, "1");
                }
            }
        }

        /// <summary>
        /// The number of stored rows, the same as Size but as an unsigned value.
        /// </summary>
        public uint Count()
        {
            return (uint)_datumColl.Count;
        }

        /// <summary>
        /// Searches the visible qualifiers first and then the hidden ones, so a visible qualifier
        /// wins over a hidden one with the same name.
        /// </summary>
        public IQualifier GetQualifierByName(string nameOfQualifier)
        {
            IQualifier qfr = _qualifierColl.GetByName(nameOfQualifier);
            if (qfr == null)
                return _hiddenQualifierColl.GetByName(nameOfQualifier);
            return qfr;
        }
        /// <summary>
        /// Returns null when no qualifier has that name. Otherwise it returns the qualifier's
        /// current qualification.
        /// </summary>
        public string GetQualifierActiveOptionByName(string nameOfQualifier)
        {
            IQualifier qfr = this.GetQualifierByName(nameOfQualifier);
            if (qfr == null)
                return null;
            return qfr.Qualification;
        }
        #endregion

        #region authoring tools

        /// <summary>
        /// Set by EqualsTo and read back by GetLastState, so GetLastState reports the most recent
        /// EqualsTo call.
        /// </summary>
        protected EnumEDChangedType EDChangedType;
        /// <summary>
        /// Names the variable that differed. For a datum difference it also carries the text from
        /// the datum collection after "::".
        /// </summary>
        protected string EDChangedTypeName;
        /// <summary>
        /// Checks, in order, that the other object is a Variable, then type name, dependency and
        /// datum collection, and stops at the first difference. The reason goes into the change
        /// fields for GetLastState. Qualifiers, units, bounds, scale and offset are not compared.
        /// </summary>
        public bool EqualsTo(IDataVariable DataVariableObj)
        {
            EDChangedType = EnumEDChangedType.NO_CHANGE;
            EDChangedTypeName = string.Empty;
            if (DataVariableObj == null || !(DataVariableObj is Variable))
            {
                EDChangedType = EnumEDChangedType.PROJECT;
                EDChangedTypeName = string.Empty;
                return false;
            }
            // The is-check above has already ruled out null and non-Variable arguments, so this
            // cast succeeds.
            Variable variable = DataVariableObj as Variable;
            if (variable == null || variable == null)
            {
                EDChangedType = EnumEDChangedType.PROJECT;
                EDChangedTypeName = string.Empty;
                return false;
            }

            bool ret = true;

            // The type name is compared with ordinal string equality.
            if (this._typeName != variable._typeName)
            {
                EDChangedType = EnumEDChangedType.TYPE_NAME_CHANGED;
                EDChangedTypeName = this._typeName;
                return false;
            }
            if (this._dependent != variable._dependent)
            {
                EDChangedTypeName = this._typeName;
                EDChangedType = EnumEDChangedType.DPENDENT_CHANGED;
                return false;
            }

            // For a datum difference, the return value and change type come from the datum
            // collection's own GetLastState, not from a fixed false.
            if (!this._datumColl.EqualsTo(variable._datumColl))
            {
                string tmpStr;
                ret = _datumColl.GetLastState(out EDChangedType, out tmpStr);
                EDChangedTypeName = this._typeName + "::" + tmpStr;
                return ret;
            }
           
            return ret;
        }


        /// <summary>
        /// Reports the outcome stored by the last EqualsTo. It returns true when the change type's
        /// numeric value is a multiple of 100, for example 0, 100 or 200.
        /// </summary>
        public bool GetLastState(out EnumEDChangedType Status, out string StatusText)
        {
            Status = this.EDChangedType;
            StatusText = this.EDChangedTypeName;
            return ((int)EDChangedType) % 100 == 0;
        }

        /// <summary>
        /// Keeps the base hash code and ignores EqualsTo, so hashing stays based on the instance.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Orders variables by type name using the culture-sensitive string CompareTo. Null sorts
        /// before this instance (returns 1), and a non-Variable argument throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            if (!(obj is Variable))
                throw new System.ArgumentException("Object is not a Variable.");
            if (object.ReferenceEquals(this, obj))
                return 0;
            Variable variable = obj as Variable;
            // A null _typeName here throws NullReferenceException.
            return _typeName.CompareTo(variable._typeName);
        }


        #endregion authoring tools

        #region IDataVariable Members

        /// <summary>
        /// Shares its field with Name but skips the change check and event. Clone and
        /// SetExtraMetaData rely on that for quiet renames.
        /// </summary>
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// The getter reads Unit, so it can throw UndefinedUnitException or set the unit from a
        /// units qualifier.
        /// </summary>
        public string DefaultUnits
        {
            get
            {
                return this.Unit;
            }
            set
            {
                // The Unit setter handles the offset and datums with no unit. The bounds are given
                // the unit here only if theirs is undefined, and their values stay unchanged.
                this.Unit = value;
                if (this._upperBound.Unit == Melviren.TabularData.Constants.UndefUnitStr)
                    this._upperBound.SetValue(this._upperBound.Value, value);
                if (this._lowerBound.Unit == Melviren.TabularData.Constants.UndefUnitStr)
                    this._lowerBound.SetValue(this._lowerBound.Value, value);
            }
        }

        /// <summary>
        /// Calls always throw.
        /// </summary>
        public void SetBooleanData(uint index, bool data)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Keeps the datum's current unit and writes through SetDatum, so the value is treated as
        /// converted and has the offset and scale removed. GetDatum requires an existing row, so
        /// these typed setters cannot append.
        /// </summary>
        public void SetDoubleData(uint index, double data)
        {
            IDatum d = GetDatum(index, false);
            SetDatum(index, data, d.Unit, false);
        }


        /// <summary>
        /// Same path as SetDoubleData after widening the float to double.
        /// </summary>
        public void SetFloatData(uint index, float data)
        {
            IDatum d = GetDatum(index, false);
            SetDatum(index, data, d.Unit, false);
        }

        /// <summary>
        /// Same path as SetDoubleData after converting the integer to double.
        /// </summary>
        public void SetIntegerData(uint index, int data)
        {
            IDatum d = GetDatum(index, false);
            SetDatum(index, data, d.Unit, false);
        }

        /// <summary>
        /// Calls always throw.
        /// </summary>
        public void SetQuantityType(uint index, string quantity)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Parses with the invariant culture and then writes through SetDatum in the datum's
        /// current unit. For example, "-1,234.5" parses to -1234.5 and "2.5e3" to 2500. Text that
        /// does not parse throws, and the datum is left unchanged.
        /// </summary>
        public void SetStringData(uint index, string data)
        {
            double value = 0;
            IDatum d = GetDatum(index, false);
            // The datum is fetched before parsing, so an index out of range throws
            // ArgumentOutOfRangeException before the text is checked.
            if (double.TryParse(data,
                                NumberStyles.AllowLeadingWhite |
                                NumberStyles.AllowTrailingWhite |
                                NumberStyles.AllowLeadingSign |
                                NumberStyles.AllowTrailingSign |
                                NumberStyles.AllowDecimalPoint |
                                NumberStyles.AllowThousands |
                                NumberStyles.AllowExponent,
                                CultureInfo.InvariantCulture,
                                out value))
            {
                SetDatum(index, value, d.Unit, false);
            }
            else
            {
                throw new System.Exception("Failed to parse " + data + " to double.");
            }
        }

        /// <summary>
        /// Changes one datum's unit while keeping its value. The converted value in the new unit
        /// goes back through SetDatum, so the datum then carries the new unit.
        /// </summary>
        public void SetUnit(uint index, string unit)
        {
            // This unit is equivalent to the unit set for the given row, so there's no point
            // in converting to the specified (new) unit, as that would be unit conversion to yourself
            // which just converts a number by itself and possibly introduce rounding error.
            if (String.IsNullOrEmpty(unit) || unit == this._datumColl.Get((int)index).Unit)
                return;
            SuspendUpdateSignal = true;
            // Signals are suspended during the read and rewrite and resumed in the finally block
            // even if conversion fails.
            try
            {
                // Make a copy to make conversion, otherwise the original
                // unit will be broken.
                // Unit needs to be re-applied to the datum everytime because
                // when retrieving it from list box and converting back, we use the
                // item unit and not the default unit of the variable.
                IDatum convertedDatum = GetConvertedDatum(index, unit, true);
                // convert this datum to the previous unit.
                SetDatum(index, convertedDatum.Value, unit, false);
            }
            finally
            {
                SuspendUpdateSignal = false;
            }
        }

        /// <summary>
        /// Same path as SetDoubleData after converting the unsigned integer to double.
        /// </summary>
        public void SetUnsignedIntegerData(uint index, uint data)
        {
            IDatum d = GetDatum(index, false);
            SetDatum(index, data, d.Unit, false);
        }

        #endregion

        #region IVariableInfo Members

        /// <summary>
        /// Calls always throw.
        /// </summary>
        public void SetDataList(uint index, Melviren.ComponentSystem.IListCpp dataList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Adds to the visible collection only. Duplicate names are not checked here.
        /// </summary>
        public void AddQualifier(Melviren.TabularData.IQualifier qualifier)
        {
            this._qualifierColl.Add(qualifier);
        }

        /// <summary>
        /// Removes only the first visible qualifier with that name. Hidden qualifiers are never
        /// touched.
        /// </summary>
        public void RemoveQualifier(String p_qname)
        {
            foreach (IQualifier q in this._qualifierColl)
            {
                if (q.Name == p_qname)
                {
                    this._qualifierColl.Remove(q);
                    // Leaving the loop right after Remove keeps the enumeration from going on over
                    // a collection that was just changed.
                    break;
                }
            }
        }

        /// <summary>
        /// Changes the qualification only for a visible qualifier of that name whose object is a
        /// QualifierClass. Otherwise it does nothing.
        /// </summary>
        public void ChangeQualifier(string p_qname, string p_newQualification)
        {
            QualifierClass q = _qualifierColl.GetByName(p_qname) as QualifierClass;
            if (q != null)
                q.Qualification = p_newQualification;

        }

        /// <summary>
        /// Goes through the Dependent property, so the owning table is told and an event is raised
        /// when the value changes.
        /// </summary>
        public void SetDependent(bool dependent)
        {
            this.Dependent = dependent;
        }

        #endregion

        #region IVariableDataColl Members

        /// <summary>
        /// The number of stored rows as an int.
        /// </summary>
        public int Size
        {
            get { return _datumColl.Count; }
        }

        /// <summary>
        /// Calls always throw.
        /// </summary>
        public bool GetAsBoolean(uint index)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns the value with scale and offset applied, in the datum's own unit.
        /// </summary>
        public double GetAsDouble(uint index)
        {
            IDatum d = GetConvertedDatum(index, null, true);
            return d.Value;
        }

        /// <summary>
        /// Calls always throw.
        /// </summary>
        public float GetAsFloat(uint index)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Truncates the converted value toward zero: 3.9 gives 3 and -3.9 gives -3. Any failure,
        /// including an index out of range, becomes InvalidOperationException.
        /// </summary>
        public int GetAsInteger(uint index)
        {
            int intVal;
            try
            {
                double temp = GetConvertedDatum(index, null, true).Value;
                intVal = (int)temp;
            }
            catch (System.Exception)
            {
                // The original exception is not attached, so callers only see that the read
                // failed.
                throw new System.InvalidOperationException();
            }

            return intVal;
        }

        public void GetAsRowIter(uint index, out Melviren.TabularData.IVariableDataRowIter p_iter)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Formats the converted value with the invariant culture, for example 1234.5 as "1234.5".
        /// The unit is not included.
        /// </summary>
        public string GetAsString(uint index)
        {
            string val;
            try
            {
                val = GetConvertedDatum(index, null, true).Value.ToString(CultureInfo.InvariantCulture);
            }
            catch (System.Exception)
            {
                throw new System.InvalidOperationException();
            }

            return val;
        }

        /// <summary>
        /// The converted value is cast to uint; any exception on the way becomes
        /// InvalidOperationException.
        /// </summary>
        public uint GetAsUnsignedInteger(uint index)
        {
            uint intVal;
            try
            {
                double temp = GetConvertedDatum(index, null, true).Value;
                intVal = (uint)temp;
            }
            catch (System.Exception)
            {
                throw new System.InvalidOperationException();
            }

            return intVal;
        }

        /// <summary>
        /// Gets the converted datum first, so a bad index throws before the switch. Because
        /// DataType always returns QuantityType, the result is a Quantity holding the converted
        /// value and its unit.
        /// </summary>
        public void GetItem(uint index, out object p_item)
        {
            // Values need to be accessed according to current unit relative to the
            // referenced unit (i.e. SI). This is done by GetConvertedDatum
            IDatum converted = GetConvertedDatum(index, null, true);
            switch (DataType)
            {
                case Melviren.TabularData.DatamType.Void:
                    p_item = null;
                    break;
                case Melviren.TabularData.DatamType.Integer:
                case Melviren.TabularData.DatamType.UnsignedInteger:
                    p_item = converted.Value;
                    break;
                case Melviren.TabularData.DatamType.Boolean:
                    p_item = converted.Value;
                    break;
                case Melviren.TabularData.DatamType.QuantityType:
                    p_item = new Melmedex.Core.Units.Quantity(converted.Value, converted.Unit);
                    break;
                case Melviren.TabularData.DatamType.String:
                    p_item = converted.Value.ToString(CultureInfo.InvariantCulture);
                    break;
                case Melviren.TabularData.DatamType.Double:
                    p_item = converted.Value;
                    break;
                default:
                    p_item = null;
                    break;
            }
        }

        /// <summary>
        /// Returns the stored datum's unit, read through a copy. An index out of range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GetUnit(uint index)
        {
            return GetDatum(index, false).Unit;
        }

        #endregion

        #region IVariableDataColl Members

        /// <summary>
        /// Forward-only cursor over one variable's datums. With no range it covers every row. With
        /// start and end it covers start through end inclusive. Every value read goes through
        /// GetConvertedDatum with scale and offset applied.
        /// </summary>
        public class VariableDataIterator : Melviren.TabularData.IVariableDataIter
        {
            /// <summary>
            /// The iterator reads the live variable, so rows added or removed during iteration
            /// change what MoveNext and the getters see.
            /// </summary>
            IDataVariable _variable;
            /// <summary>
            /// A value of -1 means no limit: -1 for start begins at row 0, and -1 for end runs to
            /// the current count.
            /// </summary>
            int _start, _end;

            public VariableDataIterator(IDataVariable variable)
                : this(variable, -1, -1)
            {
            }

            /// <summary>
            /// Places the position one before the first row, so the first MoveNext lands on start.
            /// For example, start 4 and end 4 give exactly row 4.
            /// </summary>
            public VariableDataIterator(IDataVariable variable, int start, int end)
            {
                _variable = variable;
                _start = start;
                _end = end;
                // A negative start sets the position to -1, so iteration begins at row 0.
                position = (_start >= 0) ? _start - 1 : -1;
            }
            /// <summary>
            /// This initializer runs before the constructor body, which then sets the actual
            /// starting position.
            /// </summary>
            int position = -1;

            #region IEnumeratorCpp Members

            /// <summary>
            /// Builds a new Quantity from the converted datum on each read. Reading before the
            /// first MoveNext or past the end throws InvalidOperationException.
            /// </summary>
            public object Current
            {
                get
                {
                    try
                    {
                        const bool useOffsetAndScale = true;
                        // Casting position to uint before the first MoveNext turns -1 into
                        // uint.MaxValue, which fails the range check in GetConvertedDatum.
                        IDatum d = _variable.GetConvertedDatum((uint)position, null, useOffsetAndScale);
                        return new Melmedex.Core.Units.Quantity(d.Value, d.Unit);
                    }
                    catch (System.Exception)
                    {
                        throw new System.InvalidOperationException();
                    }
                }
            }
            #endregion
            /// <summary>
            /// return true if the current datum's Value is equal to the undefined value
            /// even in cases of offset's and scales this will still return true
            /// as it is converted to the correct unit system
            /// </summary>
            /// <returns></returns>
            public bool IsUndefinedValue()
            {
                // Any failure, including an out-of-range position, becomes
                // InvalidOperationException.
                try
                {
                    // datafiles (fdb) which never had an update to Dependent will
                    // normally not a have a count, and the dependent flag will be false
                    // even though this is indpendent, this scheme incorrectly checks for undefined
                    // see test 'Equivalent0FDB.EquivalentAcceptCaseConversionTest'
                    if (_variable.DatumColl.Count == 1 && !_variable.Dependent)
                        return false;

                    // Otherwise the converted value at the current position is compared with a
                    // fixed constant using relative tolerance.
                    const bool useOffsetAndScale = true;
                    IDatum d = _variable.GetConvertedDatum((uint)position, null, useOffsetAndScale);
                    if (Compare.EqualRelative(d.Value, 7.888609052210118e-31))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (System.Exception)
                {
                    throw new System.InvalidOperationException();
                }                
            }
            /// <summary>
            /// Returns the datum Value
            /// </summary>
            /// <returns></returns>
            public double GetAsDouble()
            {
                // The value with scale and offset applied, in the datum's own unit.
                try
                {
                    const bool useOffsetAndScale = true;
                    return _variable.GetConvertedDatum((uint)position, null, useOffsetAndScale).Value;
                }
                catch (System.Exception)
                {
                    throw new System.InvalidOperationException();
                }

            }

            /// <summary>
            /// Narrows the converted double to float, so large values lose precision.
            /// </summary>
            public float GetAsFloat()
            {
                try
                {
                    const bool useOffsetAndScale = true;
                    return (float)_variable.GetConvertedDatum((uint)position, null, useOffsetAndScale).Value;
                }
                catch (System.Exception)
                {
                    throw new System.InvalidOperationException();
                }

            }

            /// <summary>
            /// Returns the current datum's value as a string, along with it's unit so that it is a QuantityType
            /// </summary>
            /// <returns></returns>
            public string GetAsString()
            {
                // Formats the same Quantity that Current builds, so the text carries both the
                // value and the unit.
                try
                {
                    return ((Melmedex.Core.Units.Quantity)Current).ToString();
                }
                catch (System.Exception)
                {
                    throw new System.InvalidOperationException();
                }

            }
            /// <summary>
            /// Invalid Operation Exception
            /// </summary>
            /// <returns></returns>
            public bool GetAsBoolean()
                {
                // Calls always throw.
                throw new InvalidOperationException();
            }

            /// <summary>
            /// Truncates the converted value toward zero, for example 2.7 gives 2.
            /// </summary>
            public int GetAsInteger()
            {
                try
                {
                    const bool useOffsetAndScale = true;
                    double temp = _variable.GetConvertedDatum((uint)position, null, useOffsetAndScale).Value;
                    return (int)temp;
                }
                catch (System.Exception)
                {
                    throw new System.InvalidOperationException();
                }

            }

            /// <summary>
            /// Casts the converted value to uint; any exception on the way becomes
            /// InvalidOperationException.
            /// </summary>
            public uint GetAsUnsignedInteger()
            {
                try
                {
                    const bool useOffsetAndScale = true;
                    double temp = _variable.GetConvertedDatum((uint)position, null, useOffsetAndScale).Value;
                    return (uint)temp;
                }
                catch (System.Exception)
                {
                    throw new System.InvalidOperationException();
                }
            }

            /// <summary>
            /// The raw stored unit at the current position. No conversion is involved.
            /// </summary>
            public string GetUnit()
            {
                return _variable.GetDatum((uint)position, false).Unit;
            }

            /// <summary>
            /// Moves forward first and then checks the position. With an end bound the last valid
            /// position is end. Without one, the count is read again on every call.
            /// </summary>
            public bool MoveNext()
            {
                position++;
                if (_end >= 0)
                    return (position <= _end);
                else
                    return (position < _variable.DatumColl.Count);
            }

            /// <summary>
            /// Resets to start itself, not one before it, so with a start of 0 or more, the next
            /// MoveNext lands on the row after start.
            /// </summary>
            public void Reset()
            {
                position = _start;
            }
            #endregion

            #region IVariableDataIter Members

            /// <summary>
            /// The row iterator always covers every row of the variable, whatever this iterator's
            /// range is.
            /// </summary>
            public void GetAsRowIter(out Melviren.TabularData.IVariableDataRowIter p_iter)
            {
                p_iter = new Variable.VariableDataRowIterator(_variable, 0, -1);
            }
            #endregion
        }
        /// <summary>
        /// Walks the rows of one variable, handing out a single-row data iterator for each. It
        /// starts at row start, and an end of -1 means it runs to the current datum count.
        /// </summary>
        internal class VariableDataRowIterator : Melviren.TabularData.IVariableDataRowIter
        {
            /// <summary>
            /// The variable is read live, so MoveNext sees rows added or removed during iteration.
            /// </summary>
            protected IDataVariable _variable;
            protected int _start, _end;
            protected int _position = -1;

            /// <summary>
            /// Sets the position to start − 1, so the first MoveNext lands on start.
            /// VariableDataIterator passes 0 and -1, giving the whole variable.
            /// </summary>
            public VariableDataRowIterator(IDataVariable variable, int start, int end)
            {
                _variable = variable;
                _start = start;
                // Both branches store the end as given.
                if (end != -1)
                    _end = end;
                else
                    _end = -1;
                _position = _start - 1;
            }

            #region IVariableDataRowIter Members

            /// <summary>
            /// Each read returns a new iterator fixed to the current row. For row 2 its position
            /// starts at 1, its first MoveNext gives 2 ≤ 2 (true) and its second gives 3 (false).
            /// </summary>
            public virtual Melviren.TabularData.IVariableDataIter Current
            {
                get
                {
                    // _start and _end are the same when iterating on a datum/point/scalar.
                    // If _start != _end and they're not default default values, then they can be thought
                    // of as a range (step (stride) needs to be introduced later on).
                    return new VariableDataIterator(_variable, this._position, this._position);
                }
            }
            #endregion

            #region IEnumeratorCpp Members

            /// <summary>
            /// Moves forward and then checks the position against the inclusive end, or against the
            /// live count when no end is set.
            /// </summary>
            public virtual bool MoveNext()
            {
                _position++;
                if (_end >= 0)
                    return (_position <= _end);
                else
                    return (_position < _variable.DatumColl.Count);
            }

            /// <summary>
            /// Always goes back to before row 0, whatever start was, so after a Reset the iteration
            /// begins at row 0.
            /// </summary>
            public virtual void Reset()
            {
                _position = -1;
            }
            #endregion
        }
        #endregion
    }
}
