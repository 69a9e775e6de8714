/*
 * Holds an abstract engineering data table whose columns are variables, each owning a column of
 * datums, with a row being the datums at one index across all columns. Columns sit in one main
 * collection and are also split into dependent columns, one primary independent and the other
 * independents, and every add, remove or dependency change keeps these in step. Row edits and
 * property setters funnel into DataChanged, which clears the cached row limit, marks the sort
 * index stale and raises a modification event unless a batch update is open. Sorting builds a row
 * permutation over named columns that GetRow, RemoveRows and interpolation read through, while
 * EqualsTo, IsLayoutMatched and SetExtraMetaData work across two tables. Subclasses supply the
 * variable factory and the collection type used for every internal collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core.Locale;

namespace Melmedex.EngineeringData.Core
{
    [Serializable]
    public abstract class VariableTable : EDBaseClass, IVariableTable, ISheet, ISheetIndexedInfo, ISheetInfo, IComparable
    {
        #region Fields
        //---------------------------------------------------
        // Fields
        //---------------------------------------------------
        #region ID Counter
        // ID Counter.
        //---------------------------------------------------
        protected static readonly object IdCounterLock = new object();
        /// <summary>
        /// Starts at 1, and the reset below also goes back to 1, so this counter never hands out
        /// zero.
        /// </summary>
        private static uint _idCounter = 1;
        /// <summary>
        /// Gives each new table the next number from a counter shared by all instances, under
        /// IdCounterLock so tables built at the same time on different threads never draw the same
        /// value.
        /// </summary>
        protected override void CounterConstruct()
        {
            lock (IdCounterLock)
            {
                // Checked before the increment, so UInt32.MaxValue itself is never assigned; the
                // counter restarts at 1 instead of overflowing, which means IDs can repeat after a
                // full cycle.
                if (_idCounter == UInt32.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n VariableTable ID reached MaxValue");
                }
                ID = _idCounter++;
            }
        }
        #endregion

        #region QualifierName
        /// <summary>
        /// Names of the two qualifiers behind DefinitionMethod and Behavior; QualifierColl seeds a
        /// newly created collection with one qualifier of each name.
        /// </summary>
        public const string DEFINITION_NAME = "Definition";
        public const string BEHAVIOR_NAME = "Behavior";
        #endregion

        #region Event Handlers
        protected delegate void VariableTableDetachedHandler(object sender);
        #endregion

        #region Data Members

        protected string _glossary;
        protected string _typeName;
        protected string _description;
        protected string _appendFormat;
        protected string _definitionAffix;
        /// <summary>
        /// Bounds on how often this table may occur; initialize sets 0 and 1, and Clone and
        /// SetExtraMetaData copy them from another table.
        /// </summary>
        protected int _minOccurrences;
        protected int _maxOccurrences;
        protected bool _canParameterize;
        protected bool _isValid;
        /// <summary>
        /// Written by the IsUnderDefined getter, which recomputes it on every read rather than
        /// trusting a stored value.
        /// </summary>
        protected bool _isUnderDefined;
        /// <summary>
        /// Reset to false by DataChanged whenever columns, rows or table properties change.
        /// </summary>
        protected bool _dataChecked;
        protected bool _suppressed;

        // Collection of variables associated with this type.
        //---------------------------------------------------
        protected VariableColl _optionsVariables;
        /// <summary>
        /// _variables holds every data column in insertion order and defines the row count;
        /// _dependentColl, _independentColl and _primaryIndependent divide its members, with the
        /// primary kept out of _independentColl.
        /// </summary>
        protected VariableColl _variables;
        protected VariableColl _independentColl;
        protected VariableColl _dependentColl;
        /// <summary>
        /// The column that interpolation and the row limit are built around; null while the table
        /// has no independent column.
        /// </summary>
        protected IDataVariable _primaryIndependent;
        //---------------------------------------------------
        private int maxRows = Int32.MaxValue;
        /// <summary>
        /// Maps sorted position to stored row index; built by SortData from the names in
        /// _SortedCols, flagged stale by _sortInvalid after data changes and rebuilt on demand by
        /// getrowIndexbySortedIndex.
        /// </summary>
        protected List<uint> _sortedIndex;
        protected bool _sortInvalid;
        /// <summary>
        /// Saved and restored alongside _sortedIndex by GetInterpolatedDatum.
        /// </summary>
        protected List<uint> _uniqueSet;

        /// <summary>
        /// Column type names of the current sort, in key priority order; DataChanged drops a name
        /// when that column is removed or one of its datums changes.
        /// </summary>
        private List<string> _SortedCols = new List<string>();

        /// <summary>
        /// The visible qualifiers are created lazily by QualifierColl; the hidden ones are a second
        /// source that GetQualifierByName consults only when the visible collection has no match.
        /// </summary>
        protected QualifierCollClass _qualifierColl;
        protected QualifierCollClass _hiddenQualifierColl;
        /// <summary>
        /// Outcome of the last EqualsTo call, read back through GetLastState together with the
        /// table or value text that located the difference.
        /// </summary>
        protected EnumEDChangedType EDChangedType;    
        protected string EDChangedTypeName;

        private bool _disposed = false;
        /// <summary>
        /// Reference count of WatchChildren requests; the child collections stay registered while
        /// it is above zero.
        /// </summary>
        private uint _watchChildren;
        #endregion

        #region Construction and Destruction
        //---------------------------------------------------
        // Construction and Destruction
        //---------------------------------------------------
        public VariableTable()
        {
            // Runs initialize so every collection exists before any property is used; initialize
            // calls the abstract CreateVariableColl, so the subclass override runs before the
            // subclass constructor body.
            initialize();
        }

        /// <summary>
        /// A null source leaves a freshly initialized empty table; otherwise Clone copies
        /// everything, resetting the collections a second time before filling them.
        /// </summary>
        public VariableTable(VariableTable obj)
        {
            initialize();

            if (obj == null)
            {
                return;
            }

            // Set before Clone, which resets the table and then copies the type name again from
            // the source.
            this._typeName = obj.TypeName;
            Clone(obj);
        }
        #endregion
        #region Helper Functions
        //---------------------------------------------------
        // Factory
        //---------------------------------------------------
        public abstract IDataVariable CreateVariable(string name = null, IEnumerable<string> qualifiers = null, Type type = null);

        //---------------------------------------------------
        // Collection Creators
        //---------------------------------------------------        
        protected abstract VariableColl CreateVariableColl();

        #endregion

        #region IVariableTable implementation

        /// <summary>
        /// Compares this table with another as definition plus data, stopping at the first
        /// difference and recording its kind and location for GetLastState. The checks go from
        /// cheap to costly: identity, type name, Definition qualifier, AppendFormat,
        /// DefinitionAffix, column count, column names and dependency, the primary independent,
        /// then every value row by row.
        /// </summary>
        public bool EqualsTo(IVariableTable VariableTableObj)
        {
            // Reset first so the status from an earlier comparison never survives into this one.
            EDChangedType = EnumEDChangedType.EDChangedTreeBase;
            EDChangedTypeName = string.Empty;
            // A null argument counts as a difference rather than an exception; the status names
            // this table.
            if(ReferenceEquals(VariableTableObj,null))
            {
                EDChangedType = EnumEDChangedType.DefTBNull;
                EDChangedTypeName = this._typeName;
                return false;
            }
            if (ReferenceEquals(this, VariableTableObj))
            {
                EDChangedType = EnumEDChangedType.EDChangedTreeBase;
                EDChangedTypeName = string.Empty;
                return true;
            }

            // Other IVariableTable implementations cannot be compared field by field here, so they
            // are reported the same way as null.
            VariableTable vt = VariableTableObj as VariableTable;
            if (ReferenceEquals(vt, null))
            {
                EDChangedType = EnumEDChangedType.DefTBNull;
                EDChangedTypeName = this._typeName;
                return false;
            }


            // Type names must match exactly; glossary aliases, which IsSameTypeName accepts, do
            // not count here.
            if (this._typeName != vt._typeName)
            {
                EDChangedType = EnumEDChangedType.DefTableNameDiff;
                EDChangedTypeName = this._typeName;
                return false;
            }

            // Definition, AppendFormat and DefinitionAffix differences all report
            // DefTableQualifierDiff, so the status alone does not tell which of the three
            // differed.
            if (this.DefinitionMethod != vt.DefinitionMethod)
            {
                EDChangedType = EnumEDChangedType.DefTableQualifierDiff;
                EDChangedTypeName = this._typeName;
                return false;
            }

            if (this.AppendFormat != vt.AppendFormat)
            {
                EDChangedType = EnumEDChangedType.DefTableQualifierDiff;
                EDChangedTypeName = this._typeName;
                return false;
            }

            if (this.DefinitionAffix != vt.DefinitionAffix)
            {
                EDChangedType = EnumEDChangedType.DefTableQualifierDiff;
                EDChangedTypeName = this._typeName;
                return false;
            }
            // Equal counts are required before the sorted lists below are paired by index.
            if(this.Variables.Count != vt.Variables.Count)
            {
                EDChangedType = EnumEDChangedType.DefVarsDiff;
                EDChangedTypeName = this._typeName;
                return false;
            }

            // order independent check.
            List<IDataVariable> vLst1 = new List<IDataVariable>(this.Variables as VariableColl);
            // Both column lists are copied and sorted with the variables' default comparison, so
            // tables that declare the same columns in a different order still pair up position by
            // position.
            List<IDataVariable> vLst2 = new List<IDataVariable>(vt.Variables as VariableColl);
            vLst1.Sort();
            vLst2.Sort();

            int i = 0;
            IDataVariable sVar;
            IDataVariable tVar;
            for (; i < vLst1.Count; ++i)
            {
                sVar = vLst1[i];
                tVar = vLst2[i];
                // Any paired column differing in type name or in dependency ends the comparison.
                if (sVar.TypeName != tVar.TypeName || sVar.Dependent != tVar.Dependent)
                {
                    EDChangedType = EnumEDChangedType.DefVarsNameDependentDiff;
                    EDChangedTypeName = this._typeName;
                    return false;
                }
            }

            // Compares name and dependency of the two primaries when this table has one.
            if (!ReferenceEquals(_primaryIndependent, null))
            {
                if (this._primaryIndependent.TypeName != vt._primaryIndependent.TypeName ||
                        this._primaryIndependent.Dependent != vt._primaryIndependent.Dependent)
                {
                    EDChangedType = EnumEDChangedType.DefVarsNameDependentDiff;
                    // The status text adds the primary's name after '::' to point at the differing
                    // column.
                    EDChangedTypeName = this._typeName+"::"+this._primaryIndependent.TypeName;
                    return false;
                }
            }
           

            // Joins every column type name with '::' in this table's storage order, e.g. columns
            // A, B and C give "A::B::C"; the same key string is handed to GetSortedRowSet on both
            // tables so both row sets are ordered by one key.
            String sortString = String.Empty;
            bool isFirst= true;
            foreach (IDataVariable var in this.Variables)
            {
                if (isFirst)
                {
                    isFirst = false;
                    sortString += var.TypeName;
                    continue;
                }
                sortString += "::" + var.TypeName;
            }


            ISortedVariableTable thisSortedTB = this.GetSortedRowSet(sortString);
            ISortedVariableTable vtSortedTB = vt.GetSortedRowSet(sortString);

            // A difference in row count ends the comparison before any values are read.
            if (thisSortedTB.Count != vtSortedTB.Count)
            {
                EDChangedType = EnumEDChangedType.DefVarsDiff;
                EDChangedTypeName = this._typeName;
                return false;
            }


            // Values are compared column by column, each through its own iterator over the sorted
            // row sets.
            foreach (IDataVariable var in this.Variables)
            {
                IVariableDataIter thisIterator = thisSortedTB.GetIterator(var.TypeName);
                IVariableDataIter vtIterator = vtSortedTB.GetIterator(var.TypeName);

                // Both iterators advance together and the loop stops when either runs out; the row
                // counts were already found equal.
                while (thisIterator.MoveNext() && vtIterator.MoveNext())
                {

                    // Values are first compared with Util.DBL_Equal and units as plain strings;
                    // only on a mismatch is the other value converted into this row's unit for the
                    // column's quantity type, so 1 against 1000 in a unit a thousand times smaller
                    // can still count as equal.
                    if (!Util.DBL_Equal(thisIterator.GetAsDouble(), vtIterator.GetAsDouble()) ||
                            thisIterator.GetUnit() != vtIterator.GetUnit())
                    {

                        try
                        {
                            if (!Util.DBL_Equal(thisIterator.GetAsDouble(),
                                    Util.UnitsManagerWrapper.ConvertUnit(vtIterator.GetAsDouble(),
                                    vtIterator.GetUnit(), thisIterator.GetUnit(), var.QuantityType)))
                            {
                                EDChangedType = EnumEDChangedType.DefTableChanged;
                                // The status text is the table name followed by both values as
                                // strings, for example "Name::1.5|2".
                                EDChangedTypeName = this._typeName + "::" + thisIterator.GetAsString() + "|" +
                                                                 vtIterator.GetAsString();
                                return false;
                            }
                        }
                        catch (Exception)
                        {
                            // A failed conversion, such as between units that cannot convert, is
                            // reported as a data difference instead of propagating the exception.
                            EDChangedType = EnumEDChangedType.DefTableChanged;
                            EDChangedTypeName = this._typeName + "::" + thisIterator.GetAsString() + "|" +
                                                             vtIterator.GetAsString();
                            return false;
                        }
                    }
                }
            }
            // Reaching here leaves the status as set at the start, EDChangedTreeBase with an empty
            // name.
            return true;
        }

        /// <summary>
        /// Hands back the status and text left by the last EqualsTo call, whichever table it
        /// compared.
        /// </summary>
        public bool GetLastState(out EnumEDChangedType Status, out string StatusText)
        {
            Status = EDChangedType;
            StatusText = EDChangedTypeName;

            // Success means the integer value of the status is a multiple of 100; for example 300
            // gives true and 301 gives false.
            if ((int)(EDChangedType) % 100 == 0)
                return true;
            else
                return false;
        }
        #endregion
   

        /// <summary>
        /// Defers to EDBaseClass; EqualsTo is a separate method and plays no part in hashing.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Writes a tab-separated dump: a line of name and default unit per column, a line of
        /// dependency flag and ID, a line of Value/Unit labels, then one line per row; every field,
        /// including the last on a line, is followed by a tab.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Headers for variables.
            foreach (IDataVariable var in Variables)
            {
                sb.Append(var.TypeName);
                sb.Append("\t");
                sb.Append(var.DefaultUnits);
                sb.Append("\t");
            }
            sb.AppendLine();

            // Independent/Dependent, and unique id.
            foreach (IDataVariable var in Variables)
            {
                sb.Append(var.Dependent);
                sb.Append("\t");
                sb.Append(var.ID);
                sb.Append("\t");
            }
            sb.AppendLine();
            
            // Headers for value and unit.
            foreach (IDataVariable var in Variables)
            {
                sb.Append("Value");
                sb.Append("\t");
                sb.Append("Unit");
                sb.Append("\t");
            }
            sb.AppendLine();

            // Write out data.
            int i;
            IDatumColl row;
            for (i = 0; i < RowsCount; ++i)
            {
                // false selects storage order, so the dump ignores any current sort.
                row = this.GetRow((uint)i, false);
                
                foreach (IDatum var in row)
                {
                    sb.Append(var.Value);
                    sb.Append("\t");
                    sb.Append(var.Unit);
                    sb.Append("\t");
                }
                
                sb.AppendLine();
                
            }

            return sb.ToString();
        }
        #region Event Handling

        /// <summary>
        /// Every child change clears the cached MaxRows before anything else.
        /// </summary>
        protected override void ChildDataMemberModified(object sender, DataModifiedEventArgs args)
        {
            maxRows = Int32.MaxValue;
            
            //Detect the event is caused by variables or options variables modification
            if (ReferenceEquals(sender, _variables) || ReferenceEquals(sender, _optionsVariables))
            {
                // A change raised by the variable or options collection itself, not relayed from a
                // deeper child, is re-raised as this table's own modification with the
                // collection's text as the source; relayed changes go to the base handler.
                if(!args.CausedByChildModification)
                {
                    DataModifiedEventArgs newArgs = new DataModifiedEventArgs(sender.ToString(), args, false);
                    OnDataModified(newArgs);
                    return;
                }
            }
            
            base.ChildDataMemberModified(sender,args);
        }   

        #endregion

        #region Initialization and Destruction
        //---------------------------------------------------
        // Initialization and Destruction
        //---------------------------------------------------

        protected virtual void initialize()
        {
            // Resets every field to its empty-table state and builds fresh collections owned by
            // this table; it does not dispose the previous collections, which is why Clone
            // disposes them before calling it.
            _typeName = String.Empty;
            _glossary = String.Empty;
            _description = String.Empty;
            _appendFormat = "";
            // Default affix; EqualsTo reports a different affix as a qualifier difference.
            _definitionAffix = "postfix";
            _minOccurrences = 0;
            _maxOccurrences = 1;
            _canParameterize = true;
            _isValid = true;
            // Starts true, but the IsUnderDefined getter recomputes it on each read.
            _isUnderDefined = true;
            _dataChecked = false;
            _sortInvalid = true;

            // Sort state starts empty and marked stale with no sort columns; until Sort names
            // columns, sorted access falls back to storage order.
            _sortedIndex = new List<uint>();
            _SortedCols = new List<string>();
            _uniqueSet = new List<uint>();

            // Each collection gets this table as owner so its changes can reach
            // ChildDataMemberModified.
            _variables = CreateVariableColl();
            _variables.Owner = this;

            _optionsVariables = CreateVariableColl();
            _optionsVariables.Owner = this;

            _dependentColl = CreateVariableColl();
            _dependentColl.Owner = this;

            _independentColl = CreateVariableColl();
            _independentColl.Owner = this;

            _primaryIndependent = null;
        }

        /// <summary>
        /// Disposes the owned collections only when called explicitly and only on the first call;
        /// either path lowers the watch count by one through the WatchChildren setter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The _disposed check makes repeated calls skip the collection cleanup, while
            // base.Dispose below still runs each time.
            if (!_disposed)
            {
                // Explicit call requires that managed resources are cleaned up.
                if (disposing)
                {
                    //Dispose managed objects holded by the Table
                    DisposeManagedObjects();
                }
                // Cleanup unmanaged resources last (primitive data members, etc).
                WatchChildren = false;
            }
            _disposed = true;
            // Call the Base Class implementation.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dispose all Managed objects.
        /// </summary>
        private void DisposeManagedObjects()
        {
            // Disposes the four variable collections unconditionally and the two qualifier
            // collections only if they were ever created; the fields keep their references, so
            // initialize must run before the table is used again, as Clone does.
            _independentColl.Dispose();
            _variables.Dispose();
            _dependentColl.Dispose();
            _optionsVariables.Dispose();

            if (_qualifierColl != null)
            {
                _qualifierColl.Dispose();
            }

            if (_hiddenQualifierColl != null)
            {
                _hiddenQualifierColl.Dispose();
            }
        }

        /// <summary>
        /// Add/Remove the child data member to/from the watch list.
        /// </summary>
        public override bool WatchChildren
        {
            // Reference-counted: each true adds one and each false removes one. The children are
            // registered only on the 0-to-1 step and unregistered only when the count returns to
            // 0, so true, true, false leaves the count at 1 and watching on.
            get {return this._watchChildren != 0;}
            set 
            {
                //Increasement the reference count of AddChildToWatch
                if (value)
                {
                    ++_watchChildren;
                }
                else
                {
                    // A false with nothing to undo is ignored, so an extra false cannot drive the
                    // count below zero or unregister twice.
                    if (this._watchChildren == 0)
                    {
                        return;
                    }
                    --_watchChildren;
                }

                // Only the variables, the visible qualifiers and the options variables are
                // watched; the independent, dependent and hidden qualifier collections are not.
                if (value && _watchChildren == 1)
                {
                    AddChildDataMemberToWatch(_variables);

                    if (_qualifierColl != null)
                    {
                        AddChildDataMemberToWatch(_qualifierColl);
                    }

                    if (_optionsVariables != null)
                    {
                        AddChildDataMemberToWatch(_optionsVariables);
                    }
                }
                else if (_watchChildren == 0)
                {
                    // Reached only by a false that brought the count to exactly zero.
                    RemoveChildDataMemberFromWatchList(_variables);
                    
                    if (_qualifierColl != null)
                    {
                        RemoveChildDataMemberFromWatchList(_qualifierColl);
                    }

                    if (_optionsVariables != null)
                    {
                        RemoveChildDataMemberFromWatchList(_optionsVariables);
                    }
                }
            }
        }
        #endregion

       
        #region Initial Data
        //---------------------------------------------------
        // Initial Data
        //---------------------------------------------------
        private int _initOccurrences;

        /// <summary>
        /// This setter and those for MinOccurrences, MaxOccurrences, Description, TypeName,
        /// AppendFormat and DefinitionAffix report ctTableChanged only when the value actually
        /// differs, which clears the cached row limit and marks the sort stale.
        /// </summary>
        public int InitialOccurrences
        {
            get { return _initOccurrences; }
            set
            {
                if (_initOccurrences != value)
                {
                    _initOccurrences = value;
                    DataChanged(DataChangedType.ctTableChanged, String.Empty);
                }
            }
        }

        public int MinOccurrences
        {
            get { return _minOccurrences; }
            set
            {
                if (_minOccurrences != value)
                {
                    _minOccurrences = value;
                    DataChanged(DataChangedType.ctTableChanged, String.Empty);
                }
            }
        }

        public int MaxOccurrences
        {
            get { return _maxOccurrences; }
            set
            {
                if (_maxOccurrences != value)
                {
                    _maxOccurrences = value;
                    DataChanged(DataChangedType.ctTableChanged, String.Empty);
                }
            }
        }

        public int MaxRows
        {
            // With no independent column at all the limit is one row. Otherwise the smallest
            // MaxEntries of the secondary independents (1 if there are none) times the primary's
            // MaxEntries gives the limit; for example secondary limits 4 and 10 and a primary
            // limit of 50 give 4 × 50 = 200.
            get {
                if(_independentColl.Count == 0 && _primaryIndependent == null)
                {
                    return 1;
                }
                else if(maxRows != Int32.MaxValue)
                {
                    return maxRows;
                }
                // Int32.MaxValue in maxRows means no cached value, so a genuine unbounded result
                // is recomputed on every read.
                int thisRow = Int32.MaxValue;
                if (_independentColl.Count > 0)
                {
                    foreach(Variable iVar in _independentColl)
                    {
                        if(iVar.MaxEntries < thisRow)
                        {
                            thisRow = iVar.MaxEntries;
                        }
                    }
                }
                else
                {
                    thisRow = 1;
                }

                int primaryRow = _primaryIndependent.MaxEntries;

                // An unbounded primary keeps the whole result unbounded, whatever the secondary
                // limits are.
                if (primaryRow != Int32.MaxValue)
                {
                    // Multiplied as long and clamped, so large limits such as 100000 × 100000 give
                    // Int32.MaxValue instead of wrapping to a negative count.
                    long product = (long)thisRow*primaryRow;
                    maxRows = product > Int32.MaxValue ? Int32.MaxValue : (int)product;
                }
                else
                {
                    maxRows = primaryRow;
                }
                return maxRows;
            }
        }
        #endregion
        

        #region Validation
        //---------------------------------------------------
        // Validation
        //---------------------------------------------------
        public bool IsValid
        {
            get { return _isValid; ; }
        }

        #endregion

        #region Description
        //---------------------------------------------------
        // Description
        //---------------------------------------------------
        public string Description
        {
            get { return _description; }
            set
            {
                if (Description != value)
                {
                    _description = value;
                    DataChanged(DataChangedType.ctTableChanged, String.Empty);
                }
            }
        }
        #endregion

        #region Parameterize 
        //---------------------------------------------------
        // Parameterize 
        //---------------------------------------------------
        public bool CanParameterize
        {
            // Unlike the other setters, changing this flag raises no change notification.
            get { return _canParameterize; }
            set { this._canParameterize = value; }
        }
        #endregion

        #region Table Type
        //---------------------------------------------------
        // Table Type
        //---------------------------------------------------
        public string TypeName
        {
            // The type name doubles as the sheet Name and DisplayName and is the first key in
            // EqualsTo, CompareTo and IsSameTypeName.
            get { return _typeName; }
            set
            {
                if (TypeName != value)
                {
                    _typeName = value;
                    DataChanged(DataChangedType.ctTableChanged, String.Empty);
                }
            }
        }
        #endregion

        #region Qualifiers
        //---------------------------------------------------
        // Qualifiers
        //---------------------------------------------------
       
        /// <summary>
        /// Provides direct access to definition method information.
        /// </summary>
        public string DefinitionMethod
        {
            // Reads the Qualification of the qualifier named Definition, looking in the visible
            // qualifiers and then the hidden ones; a missing qualifier reads as an empty string.
            get
            {
                IQualifier fm = GetQualifierByName(DEFINITION_NAME);
                if (fm != null)
                {
                    return fm.Qualification;
                }
                return String.Empty;
            }
            set
            {
                // GetQualifierByName goes through the QualifierColl getter, which creates
                // _qualifierColl if needed, so the Add below always has a collection.
                IQualifier fm = GetQualifierByName(DEFINITION_NAME);

                QualifierClass qClass = fm as QualifierClass;
                if (qClass != null)
                {
                    if (qClass.Qualification != value)
                    {
                        qClass.Qualification = value == null ? string.Empty : value;
                    }
                }
                else
                {
                    qClass = new QualifierClass();
                    qClass.Name = DEFINITION_NAME;
                    qClass.Qualification = value == null ? String.Empty : value;
                    // Reached when the qualifier is missing or is not a QualifierClass; the new
                    // one is added to the visible qualifiers with null stored as an empty string.
                    // Writes here go to the qualifier object, and this class raises no DataChanged
                    // for them.
                    _qualifierColl.Add(qClass);
                }
            }
        }

         /// <summary>
        /// Provides direct access to definition behavoir information.
        /// </summary>
        public string Behavior
        {
            get
            {
                IQualifier fm = GetQualifierByName(BEHAVIOR_NAME);
                if (fm != null)
                {
                    return fm.Qualification;
                }
                return String.Empty;
            }
            set
            {
                // Same scheme as DefinitionMethod, keyed on the Behavior qualifier.
                IQualifier fm = GetQualifierByName(BEHAVIOR_NAME);

                QualifierClass qClass = fm as QualifierClass;
                if (qClass != null)
                {
                    if (qClass.Qualification != value)
                    {
                        // An existing qualifier receives an empty string for both null and empty
                        // input.
                        qClass.Qualification = string.IsNullOrEmpty(value) ? string.Empty : value;
                    }
                }
                else
                {
                    qClass = new QualifierClass();
                    qClass.Name = BEHAVIOR_NAME;
                    qClass.Qualification = value == null ? String.Empty : value;
                    _qualifierColl.Add(qClass);
                }
            }
        }

        public string AppendFormat
        {
            get { return _appendFormat; }
            set
            {
                if (_appendFormat != value)
                {                
                    _appendFormat = value;
                    DataChanged(DataChangedType.ctTableChanged, String.Empty);
                }
            }
        }

        public string DefinitionAffix
        {
            get { return _definitionAffix; }
            set
            {
                if (_definitionAffix != value)
                {
                    _definitionAffix = value;
                    DataChanged(DataChangedType.ctTableChanged, String.Empty);
                }
            }
        }

        // Glossary
        // Used for difference engine to match keywords 
        // since qualifiers does not have persistence ids
        public String Glossary
        {
            // Matched by IsSameTypeName, where a text such as "<<Steel>>" lets this table be
            // treated as the type named Steel.
            get { return _glossary; }
            set
            {
                if (_glossary != value)
                {
                    // Null is stored as an empty string so IsSameTypeName can call Contains and
                    // Split on the glossary without a null check.
                    if (value == null)
                    {
                        _glossary = String.Empty;
                    }
                    else
                    {
                        _glossary = value;
                    }
                    DataChanged(DataChangedType.ctTableChanged, String.Empty);
                }
            }
        }


        #endregion

        #region Validation status

        //---------------------------------------------------
        // Validation Status
        //---------------------------------------------------
        
            /// <summary>
        /// True if a checked variable has undefined entries;
        /// false otherwise.
        /// </summary>
        public bool IsUnderDefined
        {
            // Recomputed on every read; an empty table always reports false. Each data column is
            // scanned unless excluded by the rules below, and the first column with a positive
            // count of undefined cells past its minimum makes the result true at once.
            get
            {
                #region Initialize
                _isUnderDefined = false;
                int numRows = RowsCount;
                #endregion

                #region Check if incomplete
                if (numRows == 0) return _isUnderDefined;
                #endregion

                #region if they're debonding tables allow mode II rows not to have the row value filled
                // Null when the table has no qualifier with this name, in which case neither
                // debonding rule below applies.
                string debondingMode = this.GetQualifierActiveOptionByName("Debonding Interface Mode");
                #endregion

                #region Check for underdefined variable
                foreach (IDataVariable var in this._variables)
                {
                    #region Omit variables not used by the debonding mode

                    if (debondingMode != null && debondingMode == "Mode I"    &&  var.TypeName.Contains("Tangential") && var.TypeName != "Tangential Slip Under Normal Compression") continue;
                    if (debondingMode != null && debondingMode == "Mode II" &&  (var.TypeName == "Tangential Slip Under Normal Compression" ||
                                                                                         var.TypeName == "Maximum Normal Contact Stress" ||
                                                                                         var.TypeName == "Critical Fracture Energy for Normal Separation" ||
                                                                                         var.TypeName == "Contact Gap at the Completion of Debonding")) continue;
                    #endregion

                    #region Omit scalar Di for mat type response function
                    // Response Function tables do not check the Incompressibility Parameter Di
                    // column.
                    if(this.TypeName=="Response Function" && var.TypeName == "Incompressibility Parameter Di") continue;
                    #endregion

                    #region Omit the primary independent variable in a single row table
                    // A one-row table never checks its primary independent column.
                    if (numRows == 1 && var == this._primaryIndependent) continue;
                    #endregion

                    // numDefinedCells counts the undefined cells that reach or pass MinEntries;
                    // for example MinEntries 2 with three undefined cells gives 2, while
                    // MinEntries 4 with three gives 0.
                    int numDefinedCells = 0;
                    int numEmptyCells = 0;
                    foreach (IDatum datum in var.DatumColl)
                    {
                        if (Util.IsUndefinedValue( datum.Value ))
                        {
                            if (++numEmptyCells >= var.MinEntries)
                            {
                                numDefinedCells++;
                            }
                        }
                    }
                    // With MinEntries 0 every undefined cell is counted, so a column that is
                    // entirely undefined is skipped, while one with only some cells undefined
                    // makes the table under-defined.
                    if (var.MinEntries == 0 && numDefinedCells == var.DatumColl.Count) continue;
                    if (numDefinedCells > 0)
                    {
                        this._isUnderDefined = true;
                        return true;
                    }
                }
                #endregion

                #region Return
                return _isUnderDefined;
                #endregion
            }

        }   

        public bool Suppressed
        {
            get { return _suppressed; }
            set
            {
                this._suppressed = value;
            }
        }
        #endregion    

        public void GetGraphInformation(out double begin, out double end, out ushort points)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetGraphInformation(double begin, double end, ushort points)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns the named column's value at a given primary independent value by linear
        /// interpolation over the rows sorted by the primary. Below the first sorted row or above
        /// the last it returns that end row's value, and any sort on other columns is saved before
        /// and restored after.
        /// </summary>
        public IDatum GetInterpolatedDatum(double primaryValue, string primaryUnitOrSystem, string variableType, string variableUnitOrSystem)
        {

            // Only data columns are searched, not options variables; a missing name throws
            // ArgumentNullException with the name in the message.
            IDataVariable targetVar = _variables.GetByType(variableType);

            if (targetVar == null)
            {
                throw new ArgumentNullException(variableType + " does not exist.");
            }

            // An empty table gives a new DatumClass made with its default constructor.
            if (RowsCount == 0)
            {
                return new DatumClass();
            }

            // Without a primary independent there is nothing to interpolate over, so row 0 of the
            // column is returned in the requested unit.
            if (_primaryIndependent == null)
            {
                return targetVar.GetConvertedDatum(0, variableUnitOrSystem, false);
            }

            // Backups of the caller's sort, used only when this method has to re-sort on a
            // different column.
            bool bRestore = false;
            bool bRestoreSortInvalid = _sortInvalid;
            var bakSortedName = new List<string>();
            var bakSortedIndex = new List<uint>();
            var bakUniqueSet = new List<uint>();


            // We will work with the independent value, it's unit and index defined from _primaryIndependent
            // so we don't want to sort the table by the generated independent variable.  
            
            if (_SortedCols.Count==1 &&_SortedCols[0] == _primaryIndependent.TypeName)
            {
                // The table is already sorted on the primary alone, so that order is reused,
                // rebuilt only if stale, and bRestore stays false because nothing needs putting
                // back.
                if (_sortInvalid)
                {
                    Sort(_primaryIndependent.TypeName);
                }                
            }
            else
            {
                bRestore = true;
                // When the previous sort was already invalid, only the column names are backed
                // up; only the invalid flag and the column names are restored afterwards.
                bakSortedName.AddRange(_SortedCols);
                if (!bRestoreSortInvalid)
                {
                    bakSortedIndex.AddRange(_sortedIndex);
                    bakUniqueSet.AddRange(_uniqueSet);
                }
                // now find index by the independent table
                Sort(_primaryIndependent.TypeName);
            }
            

            // find row indices to interpolate
            IDatum prevDatum = null;
            double prevValue = 0.0;
            // Initial current is RowsCount - 1, so a request above every row falls through to the
            // last sorted row.
            int current = this.RowsCount - 1;   // value to store first > which is the same as the last when nothing is > the provided value.
            int i;
            // Scans in sorted order, converting each primary value into primaryUnitOrSystem;
            // prevValue ends as the primary value of the row at current.
            for (i = 0; i < this.RowsCount; ++i)
            {
                prevDatum = _primaryIndependent.GetConvertedDatum(_sortedIndex[i], primaryUnitOrSystem, false);
                prevValue = prevDatum.Value;
                if (primaryValue < prevValue || Util.DBL_Equal(prevValue, primaryValue))
                {
                    // this row is what we want
                    current = i;
                    break;
                }
            }

            // perform interpolation
            double newDatumVal = 0.0;
            string newDatumUnit = null;

            // Strictly between rows current - 1 at x0 giving y0 and current at x1 giving y1, the
            // result is y0 + (x - x0) / (x1 - x0) × (y1 - y0); for x0 = 10, y0 = 100, x1 = 20, y1
            // = 200 and a request of 15 this gives 150.
            if (primaryValue < prevValue && (current != 0))
            {
                // primary variable value is between rows
                prevDatum = _primaryIndependent.GetConvertedDatum(_sortedIndex[current - 1], primaryUnitOrSystem, false);

                // Requires current > 0, checked above, so row current - 1 exists; the result takes
                // the unit of that earlier row.
                IDatum baseDatum = prevDatum;
                IDatum prevVarDatum = targetVar.GetConvertedDatum(_sortedIndex[current], variableUnitOrSystem, false);
                IDatum curVarDatum = targetVar.GetConvertedDatum(_sortedIndex[current - 1], variableUnitOrSystem, false);

                newDatumUnit = curVarDatum.Unit;

                newDatumVal = primaryValue - baseDatum.Value;
                newDatumVal /= prevValue - baseDatum.Value;
                newDatumVal *= prevVarDatum.Value - curVarDatum.Value;
                newDatumVal += curVarDatum.Value;
            }
            else
            {
                // either out-of-range of primary variable or an exact match
                IDatum prevVarDatum = targetVar.GetConvertedDatum(_sortedIndex[current], variableUnitOrSystem, false);
                // Should the last row with empty is skipped in MPA, the current might be "undef". 
                for (int tmpIdx = current - 1; Util.IsUndefinedValue(prevVarDatum.Value) && tmpIdx >= 0; --tmpIdx )
                {
                    prevVarDatum = targetVar.GetConvertedDatum(_sortedIndex[tmpIdx], variableUnitOrSystem, false);
                }
                // prevVarDatum is now the nearest defined value at or before current in sorted
                // order, or row 0's value when every one of those was undefined.
                newDatumVal = prevVarDatum.Value;
                newDatumUnit = prevVarDatum.Unit;

            }

            // restore sort state                
            if (bRestore)
            {
                // Puts back the caller's sort columns and stale flag; the index and unique set are
                // copied back only if they were valid, otherwise the primary-based index stays but
                // is marked stale by the restored flag.
                _sortInvalid = bRestoreSortInvalid;
                _SortedCols.Clear();
                _SortedCols.AddRange(bakSortedName);

                if (!bRestoreSortInvalid)
                {
                    _sortedIndex.Clear();
                    _sortedIndex.AddRange(bakSortedIndex);
                    _uniqueSet.Clear();
                    _uniqueSet.AddRange(bakUniqueSet);
                }

            }

            return new DatumClass(newDatumVal, newDatumUnit);
        }

        #endregion

        #region Owner interface interaction
        //---------------------------------------------------
        // Owner interface interaction
        //---------------------------------------------------
        #region Collections
        //---------------------------------------------------
        // Collections
        //---------------------------------------------------
        public int RowsCount
        {
            // The first column's length stands for all columns because resizeTable pads every
            // added column to the table's length.
            get
            {
                if (_variables == null || _variables.Count == 0)
                {
                    return 0;
                }
                else
                {
                    return _variables[0].DatumColl.Count;
                }
            }
        }

        /// <summary>
        /// Returns a newly created collection holding the data columns followed by the options
        /// variables, not one of the table's own collections.
        /// </summary>
        public IVariableColl AllVariables
        {
            get
            {
                // Build data returning information.
                IVariableColl vClass = CreateVariableColl();

                foreach (IVariableInfo vData in Variables)
                {
                    vClass.Add((IDataVariable)vData);
                }
                foreach (IVariableInfo vData in OptionsVariables)
                {
                    vClass.Add((IDataVariable)vData);
                }
                return vClass;
            }
        }

        /// <summary>
        /// Returns the live collection, creating one if the field is null; a collection created
        /// here is not given this table as owner, unlike those from initialize.
        /// </summary>
        public IVariableColl Variables
        {
            get
            {
                if (this._variables == null)
                {
                    this._variables = CreateVariableColl();
                }
                return this._variables;
            }
        }

        public IVariableColl OptionsVariables
        {
            get { 
                if(this._optionsVariables==null)
                {
                    this._optionsVariables = CreateVariableColl();
                }
                return this._optionsVariables;
            }
        }

        /// <summary>
        /// A fresh collection with the secondary independents only; the primary independent is not
        /// included.
        /// </summary>
        public IVariableColl Independents
        {
            get
            {
                IVariableColl vClass = CreateVariableColl();

                foreach (IVariableInfo vData in this._independentColl)
                {
                    vClass.Add((IDataVariable)vData);
                }

                return vClass;
            }
        }

        /// <summary>
        /// A fresh collection, so adding to or removing from it leaves the table's dependent set as
        /// it is.
        /// </summary>
        public IVariableColl Dependents
        {
            get
            {
                // Build data returning information.
                IVariableColl vClass = CreateVariableColl();

                foreach (IVariableInfo vData in this._dependentColl)
                {
                    vClass.Add((IDataVariable)vData);
                }


                return vClass;
            }
        }

        public IDataVariable PrimaryIndependent
        {
            get
            {
                return _primaryIndependent;
            }
            // Assigning the current primary or a dependent column is ignored; the setter raises no
            // DataChanged, which SetPrimaryIndependent adds.
            internal set
            {
                // The eventcheck
                if (ReferenceEquals(this._primaryIndependent, value))
                {
                    return;
                }

                // Dependent variables cannot be independent.
                if (value.Dependent)
                {
                    return;
                }

                // The outgoing primary is reinserted at the front of the secondary independents so
                // the split still covers every independent column.
                if (this._primaryIndependent != null)
                {
                    _independentColl.Add(0, this._primaryIndependent);
                }

                _primaryIndependent = value;

                if (this._primaryIndependent == null)
                {
                    IVariableColl independProp = this.Independents;
                    if (independProp.Count > 0)
                    {
                        _primaryIndependent = independProp.Get(0);
                        _independentColl.Remove(_primaryIndependent);
                    }
                }
                else
                {
                    // The incoming primary is taken out of the secondary list so it is never held
                    // in both places.
                    _independentColl.Remove(_primaryIndependent);
                }
            }
        }

        /// <summary>
        /// Finds a data column by exact type name, rejects dependent columns and unknown names with
        /// exceptions, and leaves the primary unchanged in every failing case.
        /// </summary>
        public void SetPrimaryIndependent(string typeName)
        {
            if (_variables == null)
            {
                throw new Exception("No variables exist for this table.  " +
                        "The Primary Independent variable is unchanged.");
            }

            foreach (IDataVariable var in _variables)
            {
                if (var.TypeName == typeName)
                {
                    if (var.Dependent)
                    {
                        throw new ArgumentException("The variable: " + typeName +
                                " is a dependent variable");
                    }

                    // Goes through the PrimaryIndependent setter so the old primary moves back
                    // into the secondary list; ctTableReset then marks the sort stale.
                    PrimaryIndependent = var;
                    DataChanged(DataChangedType.ctTableReset, string.Empty);
                    return;
                }
            }

            // Didn't find the variable.  Declare and error.
            throw new ArgumentOutOfRangeException("The specified variable: " +
                    typeName + " doesn't exist.  The Primary Independent " +
                    "variable is unchanged.");
        }

        public void GetUniqueSets()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion


        #region Clone
        //---------------------------------------------------
        // Clone
        //---------------------------------------------------
        public virtual void Clone(IVariableTable anotherTable)
        {
            // Replaces this table's contents with a copy of anotherTable; cloning onto itself does
            // nothing, and a null source leaves an empty reinitialized table.
            if (anotherTable == this)
            {
                return;
            }

            // Watching is lowered while the old collections are disposed and rebuilt, and restored
            // to the saved state at the end.
            bool bakWatch = WatchChildren;
            // Dispose all managed objects  and reset all the members
            WatchChildren = false;
            DisposeManagedObjects();
            initialize();
            
            if (anotherTable == null)
            {
                this.WatchChildren = bakWatch;
                return;
            }

            // The batch keeps the many adds below from each raising a modification event; a single
            // ctTableReset covers them.
            BeginBatchUpdate();
         
            // Written straight into fields, bypassing the setters, so no per-property notification
            // fires.
            this._typeName = anotherTable.TypeName;
            this._glossary = anotherTable.Glossary;
            this._description = anotherTable.Description;
            this._appendFormat = anotherTable.AppendFormat;
            this._definitionAffix = anotherTable.DefinitionAffix;
            this._initOccurrences = anotherTable.InitialOccurrences;
            this._minOccurrences = anotherTable.MinOccurrences;
            this._maxOccurrences = anotherTable.MaxOccurrences;
            this._canParameterize = anotherTable.CanParameterize;

            //clone option variables
            _optionsVariables = this.CreateVariableColl();
            // The source is read through a VariableTable cast, so another IVariableTable
            // implementation throws InvalidCastException here.
            foreach (IDataVariable s in ((VariableTable)(anotherTable)).OptionsVariables)
            {

                IDataVariable t = this.CreateVariable("Options Variable");
                t.Clone(s);
                _optionsVariables.Add(t);
            }
            

            //clone qualifiers:
            QualifierColl.RemoveAll();
            // The visible qualifiers are emptied and refilled with new QualifierClass copies of
            // each source qualifier in order; hidden qualifiers are not copied.
            if (anotherTable.QualifierColl != null)
            {
                for (IQualifierIter fIter = anotherTable.QualifierList; fIter.MoveNext(); )
                {
                    (QualifierColl as QualifierCollClass).Add(new QualifierClass(fIter.Current));
                }
            }
            // Clone Variables.
            foreach (IDataVariable s in anotherTable.Variables)
            {
                // Each column is created with the source column's runtime type and added through
                // AddVariable, which pads rows and files it, making the first non-dependent column
                // the primary.
                IDataVariable t = CreateVariable(null, null,s.GetType());
                t.Clone(s);
                AddVariable(t);
            }

            // If that automatic choice differs by name from the source's primary, the source's
            // choice is looked up here and applied.
            if (this._primaryIndependent != null && anotherTable.PrimaryIndependent != null &&
                        this._primaryIndependent.TypeName != anotherTable.PrimaryIndependent.TypeName)
            {
                PrimaryIndependent = _variables.GetByType(anotherTable.PrimaryIndependent);
            }

            
            DataChanged(DataChangedType.ctTableReset, "");

            WatchChildren = bakWatch;
            EndBatchUpdate();

        }

        #endregion

        #region Row and Variable Access
        //---------------------------------------------------
        // Row and Variable Access
        //---------------------------------------------------
        public virtual void AddVariable(IDataVariable variable, bool isDependent)
        {
            // Rejects null and any column matching an existing one by TypeAndQualifierMatch, sets
            // the column's dependency flag, then adds it through the protected overload.
            if (variable == null)
            {
                throw new ArgumentNullException();
            }

            foreach (IDataVariable var in _variables)
            {
                if (TypeAndQualifierMatch(var, variable))
                {
                    throw new ArgumentException(variable.TypeName + " has already existed.");
                }
            }
            
            (variable as IVariable).SetDependent(isDependent);

            AddVariable(variable);
        }



        /// <summary>
        /// Data columns are searched first, then options variables by exact TypeName; null when
        /// neither holds the name.
        /// </summary>
        public IDataVariable GetVariableByType(string type)
        {
            return _variables.GetByType(type)
                ?? _optionsVariables.FirstOrDefault(@var => @var.TypeName == type);
        }

        /// <summary>
        /// Removes the data column at a storage index from every collection that holds it, and
        /// reports it by TypeName.
        /// </summary>
        public void Remove(uint index)
        {
            if (index < 0 || index >= _variables.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            IDataVariable temp = _variables[(int)index];
            if (temp == null)
            {
                return;
            }

            // A removed primary leaves the slot empty; the remaining independents are not
            // promoted.
            if (_primaryIndependent == temp)
            {
                _primaryIndependent = null;
            }

            _variables.Remove(temp);
            _dependentColl.Remove(temp);
            _independentColl.Remove(temp);
            DataChanged(DataChangedType.ctVariableRemoved, temp.TypeName);
        }
        /// <summary>
        /// Removes the variable from all four collections, whichever one holds it, so data columns
        /// and options variables can both be removed this way.
        /// </summary>
        public void RemoveVariable(IDataVariable variable)
        {
            if (variable == null)
            {
                throw new ArgumentNullException();
            }
            if (_primaryIndependent == variable)
            {
                _primaryIndependent = null;
            }
            _variables.Remove(variable);
            _dependentColl.Remove(variable);
            _independentColl.Remove(variable);
            _optionsVariables.Remove(variable);
            // Reported by Name, so DataChanged clears sort state only when that name appears among
            // the sort columns.
            DataChanged(DataChangedType.ctVariableRemoved, variable.Name);
        }

        /// <summary>
        /// Empties every column collection and the sort columns; qualifiers and table properties
        /// stay as they were.
        /// </summary>
        public void RemoveAll()
        {
            _variables.RemoveAll();
            _independentColl.RemoveAll();
            _dependentColl.RemoveAll();
            _optionsVariables.RemoveAll();
            _primaryIndependent = null;

            _SortedCols.Clear();
            DataChanged(DataChangedType.ctTableCleared, String.Empty);
        }

        /// <summary>
        /// Returns a new collection of copied value and unit pairs, one per data column in column
        /// order.
        /// </summary>
        public IDatumColl GetRow(uint index, bool sortedIndex)
        {
            if (index < 0 || index >= RowsCount)
            {
                throw new ArgumentOutOfRangeException();
            }

            // Sorted mode maps the position through the sort permutation first, so index 0 gives
            // the first row of the current sort.
            if (sortedIndex)
            {
                index = getrowIndexbySortedIndex(index);
            }

            IDatumColl retVal = new DatumCollClass();
            foreach (IDataVariable var in _variables)
            {
                IDatum temp = var.DatumColl.Get((int)index);
                IDatum newDatum = retVal.AddNew();
                newDatum.SetValue(temp.Value, temp.Unit);
            }
            return retVal;
        }

        /// <summary>
        /// Appends a row from a collection with exactly one datum per data column, in column order.
        /// </summary>
        public virtual void AddRow(IDatumColl datumColl)
        {
            if (datumColl == null)
            {
                throw new ArgumentNullException();
            }

            if (datumColl.Count != _variables.Count)
            {
                throw new ArgumentException("Column size does not match " + TypeName + "'s size.");
            }

            // An empty row is appended first; outside a batch this raises its own ctRowAdded
            // before the one below.
            AddRow( -1);
            // The appended row is now the last one, so its index is the row count minus one.
            uint rowIndex = (uint)(RowsCount - 1);
            for (int i = 0; i < _variables.Count; ++i)
            {
                IDataVariable temp = _variables[i];
                 temp.SetDatum(rowIndex, datumColl.Get(i).Value, datumColl.Get(i).Unit, false);
            }

            DataChanged(DataChangedType.ctRowAdded, "");
        }


        // The datumColl is expected to contain one row of data entries.
        public virtual void InsertRow(int index, IDatumColl datumColl)
        {
            if (datumColl == null)
            {
                throw new ArgumentNullException();
            }

            if (datumColl.Count != _variables.Count)
            {
                throw new ArgumentException("Column size does not match " + TypeName + "'s size.");
            }

            // index may equal RowsCount, which appends; anything outside 0 to RowsCount throws.
            if (index < 0 || index > RowsCount)
            {
                throw new ArgumentOutOfRangeException();
            }
            else if (index == RowsCount)
            {
                AddRow(datumColl); // Append the row
                return;
            }

            // The limit is based on the current row count, which grows by one with the insert.
            int maxIndex = RowsCount;
            // Throws before changing anything when any column's MaxEntries is not above the
            // current row count; for example MaxEntries 5 with 5 rows rejects the insert.
            foreach (Variable v in _variables)
            {
                if (v.MaxEntries <= maxIndex)
                {
                    throw new ArgumentOutOfRangeException(Message.Format("The provided data exceeds the allowable entries for {0}", v.TypeName));
                }
            }


            BeginBatchUpdate();

            int i;
            int count = _variables.Count;
            for (i = 0; i < count; ++i)
            {
                // The owner is cleared for the insert and restored after, the pattern also used by
                // AddRows and InsertRow(int), so the table reports the change once itself.
                _variables[i].Owner = null;
                _variables[i].InsertDatum(index, datumColl.Get(i));
                _variables[i].Owner = this;
            }
            DataChanged(DataChangedType.ctRowAdded, String.Empty);

            EndBatchUpdate();
        }



        /// <summary>
        /// For MPQ table, we may want to use this flag to see if an allowed by MPQ
        /// table is complete (ie, must be supplied by MPQ) or not complete (optional by MPQ).
        /// Usually, allowed tables (in MPQ) are not complete, while requried tables
        /// in MPQ are always complete. 
        /// </summary>
        public bool IsComplete
        {
            // A plain flag that defaults to true and raises no change notification.
            get
            {
                return _IsComplete;
            }
            set
            {
                _IsComplete = value;
            }
        }
        private bool _IsComplete = true;

        /// <summary>
        /// Inserts an empty row at a storage index for AddRow(int); unlike the public overload, a
        /// column already at its MaxEntries makes the call return without inserting or throwing.
        /// </summary>
        internal void InsertRow(int index)
        {
            if (index < 0 || index > RowsCount)
            {
                throw new ArgumentOutOfRangeException();
            }
            else if (index == RowsCount)
            {
                AddRow(-1); // Append the row
                return;
            }

            // Checked for every column before any is touched, so either all columns get the new
            // cell or none do.
            foreach (Variable v in _variables)
            {
                //Look if the whole table has enough rows.
                if (v.MaxEntries <= v.Size)
                {
                    return;
                }
            }

            BeginBatchUpdate();

            foreach (Variable v in _variables)
            {
                v.BeginBatchUpdate();
                v.Owner = null;

                IDatum newDatum = null;
                IQualifier displayQ = v.GetQualifierByName("Display");

                // Columns whose Display qualifier is "False" repeat their row 0 value, so their
                // content stays the same on every row.
                if ((displayQ != null) && (displayQ.Qualification == "False") 
                    && ( RowsCount > 0))
                {
                    newDatum = v.GetDatum(0, false);
                }
                else
                {
                    // Every other column starts the new row with this fixed value in its default
                    // units.
                    newDatum = new DatumClass(7.888609052210118E-31, v.DefaultUnits);
                }

                v.InsertDatum(index, newDatum);
                v.Owner = this;
                v.EndBatchUpdate();
            }

            DataChanged(DataChangedType.ctRowAdded, String.Empty);

            EndBatchUpdate();
        }

        /// <summary>
        /// Appends rowCount cells to every column inside one batch; zero returns at once without an
        /// event.
        /// </summary>
        public virtual void AddRows(uint rowCount)
        {
            if (rowCount == 0)
            {
                return;
            }

            BeginBatchUpdate();

            foreach (Variable v in _variables)
            {
                v.BeginBatchUpdate();
                v.Owner = null;

                IDatum newDatum = null;
                // Hidden columns (Display "False") copy row 0's value and unit into each new cell;
                // other columns keep whatever AddDatum creates.
                IQualifier displayQ = v.GetQualifierByName("Display");

                if ((displayQ != null) && (displayQ.Qualification == "False") && ( RowsCount > 0))
                {
                    newDatum = v.GetDatum(0, false);
                }

                for (int i = 0; i < rowCount; ++i)
                {
                    IDatum tempDatum = v.AddDatum();
                    if (newDatum != null)
                    {
                        tempDatum.SetValue(newDatum.Value, newDatum.Unit);
                    }
                }

                v.Owner = this;
                v.EndBatchUpdate();
            }

            DataChanged(DataChangedType.ctRowAdded, "");

            EndBatchUpdate();
        }

        /// <summary>
        /// Removes the inclusive range begin to end; begin may equal end to remove a single row.
        /// </summary>
        public virtual void RemoveRows(uint begin, uint end, bool sortedIndex)
        {
            if ((begin < 0) || (begin > end) || (begin >= RowsCount) || (end >= RowsCount))
            {
                throw new ArgumentOutOfRangeException();
            }

            BeginBatchUpdate();

         
            // In storage mode the cell at begin is removed end - begin + 1 times, each removal
            // shifting later cells down; for begin 2 and end 4, three cells are removed at index
            // 2.
            if (!sortedIndex)
            {
                // Remove entries for each variable.
                foreach (IDataVariable v in _variables)
                {
                    (v as Variable).BeginBatchUpdate();

                    for (uint i = begin; i <= end; ++i)
                    {
                        v.DatumColl.RemoveAt((int)begin);
                    }

                    (v as Variable).EndBatchUpdate();
                }
                // A valid sort index is patched for the removed range instead of rebuilt; a stale
                // one is left for the next sorted access to rebuild.
                if (!_sortInvalid)
                    Util.DeleteRowFromSortedIndex(_sortedIndex, begin, end);
            }
            else
            {
                // Sorted positions are first mapped to storage rows, which need not be contiguous.
                List<uint> rowlst = new List<uint>();
                for (uint i = begin; i <= end; ++i)
                {
                    rowlst.Add(this.getrowIndexbySortedIndex(i));
                }

                rowlst.Sort();

                // Reversing gives descending order, so removing higher rows first never shifts the
                // rows still to be removed.
                if (rowlst.Count > 0 && rowlst[rowlst.Count - 1] > rowlst[0])
                    rowlst.Reverse();

                // Remove entries for each variable.
                foreach (IDataVariable v in _variables)
                {
                    (v as Variable).BeginBatchUpdate();

                    for (int i = 0; i < rowlst.Count; ++i)
                    {
                        v.DatumColl.RemoveAt((int)rowlst[i]);
                    }

                    (v as Variable).EndBatchUpdate();
                }
                // Each removed storage row is taken out of a valid sort index one at a time, in
                // the same descending order.
                if (!_sortInvalid)
                {
                    for (int i = 0; i < rowlst.Count; i++)
                        Util.DeleteRowFromSortedIndex(_sortedIndex, rowlst[i], rowlst[i]);
                }
            }

            DataChanged(DataChangedType.ctRowRemoved, String.Empty);

            EndBatchUpdate();
        }

        /// <summary>
        /// Removes the first row whose independent values all match the given ones; no matching row
        /// leaves the table unchanged without error.
        /// </summary>
        public void RemoveRow(IDatumColl independentValues)
        {
            if (independentValues == null)
            {
                throw new ArgumentNullException();
            }

            // The expected order of values is the secondary independents followed by the primary,
            // since the primary is appended to this copy.
            IVariableColl nProp = this.Independents;

            if (this._primaryIndependent != null)
            {
                nProp.Add(this._primaryIndependent);
            }

            int numIVars = nProp.Count;

            if (independentValues.Count != numIVars)
            {
                throw new ArgumentException("The collection size for the independent values " +
                                       "does not match the number of independent variables.");
            }

            // Find the row that matches the subset of independent varialbes.            
            for (uint i = 0; i < RowsCount; ++i)
            {
                // Each value must pass Util.DBL_Equal and have an identical unit string; the inner
                // loop stops at the first column that differs, and with no independents found
                // stays false so nothing is removed.
                bool found = false;
                for (int j = 0; j < numIVars; ++j)
                {
                    IDatum rowDatum = nProp.Get(j).GetDatum(i, false);
                    found = Util.DBL_Equal(rowDatum.Value, independentValues.Get(j).Value) &&
                            rowDatum.Unit == independentValues.Get(j).Unit;

                    if(!found)
                    {
                        break;
                    }
                }

                if (found)
                {
                    this.RemoveRows(i, i, false);
                    return;
                }
            }
        }

        /// <summary>
        /// Provides the sort index so the data in the table can be output
        /// to other containers in a sorted order.
        /// </summary>
        public void Sort(string name)
        {
            // Takes semicolon-separated column type names such as "Temperature;Strain", the first
            // being the main key; null throws.
            if (name == null)
            {
                throw new ArgumentNullException();
            }

            // An empty name clears the sort and returns.
            if (name == String.Empty)
            {
                _sortedIndex.Clear();
                _SortedCols.Clear();
                _sortInvalid = false;
                return;
            }

            // No trimming is done, so a space after a semicolon becomes part of the next name.
            string[] vNames = name.Split(';');

            // A rebuild is skipped when the index is valid and the names match the current sort
            // columns in count and order.
            bool sort = false;
            if (_sortInvalid || vNames.Length != _SortedCols.Count)
            {
                sort = true;
            }
            else
            {
                for (int i = 0; i < vNames.Length; ++i)
                {
                    if (_SortedCols[i] != vNames[i])
                    {
                        sort = true;
                        break;
                    }
                }
            }

            if (sort)
            {
                _SortedCols.Clear();
                _SortedCols.AddRange(vNames);
                SortData(_SortedCols);
            }
        }

       

        public void BeingDetached()
        {
        }


        /// <summary>
        /// Returns an object that provides access to the current
        /// sorted rowdata.  
        /// </summary>
        /// <param name="orderBy">
        /// The semicolon separated variable names that defines 
        /// the order for the return set.</param>
        /// <returns></returns>
        public ISortedVariableTable GetSortedRowSet(string orderBy)
        {
            // A new SortedRowSet wrapper is built on each call; this table does not keep it.
            return new SortedRowSet(this) {OrderBy = orderBy};
        }

        #endregion

        #region Qualifier Access
        //---------------------------------------------------
        // Qualifier Access
        //---------------------------------------------------
        public IQualifierColl QualifierColl
        {
            get
            {
                // Seeding reads DefinitionMethod and Behavior while the new collection is already
                // assigned but empty, so those reads fall back to the hidden qualifiers or an
                // empty string instead of recursing into this getter.
                if (_qualifierColl == null)
                {
                    _qualifierColl = new QualifierCollClass();
                    _qualifierColl.Add(new QualifierClass
                        {
                            Name = DEFINITION_NAME,
                            Qualification = DefinitionMethod ?? string.Empty
                        });
                    _qualifierColl.Add(new QualifierClass
                        {
                            Name = BEHAVIOR_NAME,
                            Qualification = Behavior ?? string.Empty
                        });
                }
                return _qualifierColl;
            }
            set
            {
                // A value of another IQualifierColl type becomes null through the cast, and the
                // next read seeds a new default collection.
                _qualifierColl = value as QualifierCollClass;
            }
        }

        public IQualifierColl HiddenQualifierColl
        {
            get
            {
                // Created empty on first read; its setter likewise stores null for a collection of
                // another type.
                if (_hiddenQualifierColl == null)
                {
                    _hiddenQualifierColl = new QualifierCollClass();
                }
                return _hiddenQualifierColl;
            }
            set
            {
                _hiddenQualifierColl = value as QualifierCollClass;
            }
        }

        /// <summary>
        /// Returns the qualifier with the given name, looking in the hidden
        /// qualifiers when it is not found among the visible ones.
        /// </summary>
        /// <returns>The qualifier, or null if none has that name.</returns>
        public IQualifier GetQualifierByName(string nameOfQualifier)
        {
            // Both lookups go through the lazy getters, so calling this creates either collection
            // if it does not exist yet.
            IQualifier qClass = QualifierColl.GetByName(nameOfQualifier);
            if (qClass == null)
                qClass = HiddenQualifierColl.GetByName(nameOfQualifier);

            return qClass;
        }

        public IQualifierColl GetQualifierByRegex(Regex nameExpression)
        {
            // Returns the visible matches when there are any, otherwise the hidden ones; results
            // from the two sources are never combined.
            IQualifierColl qClass = (QualifierColl as QualifierCollClass).GetByRegex(nameExpression);
            if(qClass.Count == 0 || qClass == null)
                qClass = (HiddenQualifierColl as QualifierCollClass).GetByRegex(nameExpression);

            return qClass;
        }

        /// <summary>
        /// Returns null rather than an empty string when no qualifier has the name, which
        /// IsUnderDefined checks before reading the debonding mode.
        /// </summary>
        public string GetQualifierActiveOptionByName(string nameOfQualifier)
        {
            IQualifier qClass = GetQualifierByName(nameOfQualifier);
            return qClass == null ? null : qClass.Qualification;
        }
        #endregion

        /// <summary>
        /// Two columns match when Variable.IsSameTypeName accepts their names and both refer to the
        /// very same qualifier collection object; separate collections with equal content do not
        /// match.
        /// </summary>
        protected bool TypeAndQualifierMatch(IDataVariable sVar, IDataVariable tVar)
        {
            if (!Variable.IsSameTypeName(sVar, tVar))
            {
                return false;
            }

            return ReferenceEquals(sVar.QualifierColl, tVar.QualifierColl);
        }

        /// <summary>
        /// Options variables sit outside the row structure, so no resize, dependency filing or
        /// duplicate check happens here.
        /// </summary>
        protected void AddOptionsVariable(IDataVariable tableModel)
        {
            _optionsVariables.Add(tableModel);
            tableModel.Owner = this;
            DataChanged(DataChangedType.ctVariableAdded, tableModel.Name);
        }

        /// <summary>
        /// Pads the new column or the table so their lengths agree, then appends the column and
        /// files it as dependent, as primary when none exists yet, or as a secondary independent;
        /// no duplicate check is made at this level.
        /// </summary>
        protected virtual void AddVariable(IDataVariable variable)
        {
            resizeTable(variable);
            _variables.Add(variable);
            variable.Owner = this;

            if (variable.Dependent)
            {
                _dependentColl.Add(variable);
            }
            else if (_primaryIndependent == null)
            {
                _primaryIndependent = variable;
            }
            else
            {
                _independentColl.Add(variable);
            }
            
            DataChanged(DataChangedType.ctVariableAdded, variable.Name);
        }
        /// <summary>
        /// Makes a column and the table the same length: a 3-cell column on a 5-row table gains 2
        /// cells, while a 7-cell column makes AddRows add 2 rows to every existing column.
        /// </summary>
        public void resizeTable(IDataVariable var)
        {
            bool ownerIsMine = false;
            IVariableTable owner = var.Owner;
            if (var.Owner != null)
            {
                ownerIsMine = true;
                var.Owner = null;
            }
            // AddVariable calls this before the column joins _variables, so AddRows grows only the
            // existing columns and not the new one.
            int diff = var.DatumColl.Count;

            if (diff < this.RowsCount)
            {
                for (int i = 0; i < this.RowsCount - diff; ++i)
                {
                    var.AddDatum();
                }
            }
            else if (diff > this.RowsCount)
            {
                AddRows((uint)(diff - this.RowsCount));
            }

            if (ownerIsMine)
            {
                var.Owner = owner;
            }

            DataChanged(DataChangedType.ctTableResized, String.Empty);
        }

        /// <summary>
        /// Looks the name up as a type name among data and options columns and returns false when
        /// it is not found.
        /// </summary>
        protected bool RemoveVariable(string name)
        {
            IDataVariable var = GetVariableByType(name);
            if (var == null)
            {
                return false;
            }
            
            RemoveVariable(var);
            return true;
        }

        /// <summary>
        /// Central change hook: clears the cached MaxRows, updates sort and check state by kind of
        /// change, and raises DataModified with the affected name only outside a batch update.
        /// </summary>
        private void DataChanged(DataChangedType type, string affectedVariable)
        {
            maxRows = Int32.MaxValue;
            switch (type)
            {
                case DataChangedType.ctVariableAdded:
                    _dataChecked = false;
                    break;

                // Removing a column, or changing one of its datums below, marks the sort stale
                // only when that column is a sort key, and then also drops it from the sort
                // columns; adding a column touches neither.
                case DataChangedType.ctVariableRemoved:
                    if (!String.IsNullOrEmpty(affectedVariable) 
                        && _SortedCols.Contains(affectedVariable))
                    {
                        _SortedCols.Remove(affectedVariable);
                        _sortInvalid = true;
                        _dataChecked = false;
                    }
                    break;
                case DataChangedType.ctTableCleared:
                    _SortedCols.Clear();
                    _sortInvalid = true;
                    _dataChecked = false;
                    break;
                case DataChangedType.ctRowAdded:
                    _sortInvalid = true;
                    _dataChecked = false;
                    break;
                case DataChangedType.ctDatumChanged:
                    if (!String.IsNullOrEmpty(affectedVariable) 
                        && _SortedCols.Contains(affectedVariable))
                    {
                        _SortedCols.Remove(affectedVariable);
                        _sortInvalid = true;
                        _dataChecked = false;
                    }
                    break;
                case DataChangedType.ctTableResized:
                    _sortInvalid = true;
                    _dataChecked = false;
                    break;
                case DataChangedType.ctTableChanged:
                    _sortInvalid = true;
                    _dataChecked = false;
                    break;
                case DataChangedType.ctTableReset:
                    _sortInvalid = true;
                    _dataChecked = false;
                    break;
                default:
                    break;
            }

            if (!this.InBatchUpdateMode)
            {
                OnDataModified(new DataModifiedEventArgs(affectedVariable, null, false));
            }

            return;
        }

        /// <summary>
        /// Maps a sorted position to a storage row, rebuilding an empty or stale index first when
        /// sort columns are set; without sort columns the position comes back unchanged.
        /// </summary>
        internal uint getrowIndexbySortedIndex(uint index)
        {
            if (_sortedIndex.Count == 0 || _sortInvalid)
            {
                if (_SortedCols.Count > 0)
                    SortData(_SortedCols);
            }

            // The position is not range-checked here; GetRow and RemoveRows check it against
            // RowsCount first.
            if (_sortedIndex.Count > 0)
            {
                return _sortedIndex[(int)index];
            }
            return index;
        }

        /// <summary>
        /// Builds _sortedIndex for the named data columns, the first name being the main key; an
        /// unknown name throws ArgumentNullException naming it.
        /// </summary>
        protected void SortData(List<string> variableNames)
        {
            // This function will use QSort to use the variables specified as the index order 
            // for the dependent variables.
            if (_sortedIndex.Count > 0)
            {
                _sortedIndex.Clear();
                _sortInvalid = false;
                // List.Equals compares references, so _SortedCols is kept when it is itself the
                // list being sorted on, as it is for both callers in this class.
                if (!variableNames.Equals(_SortedCols))
                    _SortedCols.Clear();
            }

            int numSortVars = variableNames.Count;

            if (numSortVars == 0)
            {
                return;
            }

            // The identity permutation 0 to rows - 1 is stored first and kept as is for zero or
            // one row.
            int rows = RowsCount;
            for (uint i = 0; i < rows; ++i)
            {
                _sortedIndex.Add(i);
            }

            if (rows <= 1)
            {
                return;
            }

            #region Generate table's values for user specified independents variables.
            // Each SortItem carries the storage row number and that row's values for the sort
            // columns in key order, for Util.QSort to order.
            List<Util.SortItem> data = new List<Util.SortItem>();

            for (int i = 0; i < rows; ++i)
            {
                Util.SortItem item = new Util.SortItem(numSortVars, i);

                for (int j = 0; j < numSortVars; ++j)
                {
                    IDataVariable var = _variables.GetByType(variableNames[j]);

                    if (var == null)
                    {
                        throw new ArgumentNullException("Variable " + variableNames[j] + " does not exist.");
                    }

                    item.values[j] = var.GetDatum((uint)i,false).Value;
                }

                data.Add(item);
            }
            #endregion

           
            // Copies the names only when a different list was passed in.
            if (!ReferenceEquals(_SortedCols, variableNames))
            {
                _SortedCols.Clear();
                _SortedCols.AddRange(variableNames);
            }
            _sortedIndex.Clear();
            _sortedIndex.AddRange(Util.QSort(data));
            _sortInvalid = false;
        }

        /// <summary>
        /// Moves a column between the split collections based on its current Dependent flag; the
        /// flag itself is not changed here.
        /// </summary>
        internal void ChangeVariableDependency(IDataVariable var)
        {
            if (var == null)
            {
                throw new ArgumentNullException();
            }

            // A column flagged dependent leaves the dependents and becomes primary if the slot is
            // empty, otherwise a secondary independent.
            if (var.Dependent)
            {
                _dependentColl.Remove(var);
                if (_primaryIndependent == null)
                {
                    _primaryIndependent = var;
                }
                else
                {
                    _independentColl.Add(var);
                }
            }
            else
            {
                // A column not flagged dependent leaves the primary slot or the secondary list and
                // joins the dependents; a vacated primary slot is not refilled.
                if (_primaryIndependent == var)
                {
                    _primaryIndependent = null;
                }
                else
                {
                    _independentColl.Remove(var);
                }

                _dependentColl.Add(var);
            }

            DataChanged(DataChangedType.ctTableChanged, var.Name);
        }

        #region Helper

        /// <summary>
        /// Check table layout, variable name and dependence priproty are matched.
        /// </summary>        
        /// <param name="meta">meta could just have the names of qualifier and 
        /// variables which could be a subset of checkedObj.</param>
        /// <param name="checkedObj">need to be checked against meta</param>
        /// <returns></returns>
        public static bool IsLayoutMatched(IVariableTable meta, IVariableTable checkedObj)
        {
            // Two nulls match and exactly one null does not.
            if (meta == null && checkedObj == null)
            {
                return true;
            }

            if (meta == null || checkedObj == null)
            {
                return false;
            }

            if (!IsSameTypeName(meta, checkedObj))
            {
                return false;
            }

            // The visible qualifiers are compared with their collection's Equals unless meta has
            // none.
            if (meta.QualifierColl != null && !meta.QualifierColl.Equals(checkedObj.QualifierColl))
            {
                return false;
            }

            // The primary is checked unless meta's primary is absent or optional.
            if (meta.PrimaryIndependent != null && !meta.PrimaryIndependent.IsOptional && 
                        !Variable.IsLayoutMatched(meta.PrimaryIndependent, checkedObj.PrimaryIndependent))
            {
                return false;
            }

            // Only same-named pairs are compared, so a required meta column absent from checkedObj
            // does not fail the match, and checkedObj may carry extra columns.
            foreach (IDataVariable var in meta.Dependents)
            {
                if (!var.IsOptional)
                {
                    foreach (IDataVariable var1 in checkedObj.Dependents)
                    {
                        if (Variable.IsSameTypeName(var,var1))
                        {
                            if (!Variable.IsLayoutMatched(var, var1))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            foreach (IDataVariable var in meta.Independents)
            {
                if (!var.IsOptional)
                {
                    foreach (IDataVariable var1 in checkedObj.Independents)
                    {
                        if (Variable.IsSameTypeName(var,var1))
                        {
                            if (!Variable.IsLayoutMatched(var, var1))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Compare if two tables are same type.
        /// NOTE: in order to work correctly, the 'right' variable should be the sample pattern.
        /// </summary>     
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns>true: if left and right are the same type. The 'typename' or 
        /// 'cross-reference' is same. false: if left and right are not same type or one of them is null</returns>
        public static bool IsSameTypeName(IVariableTable left, IVariableTable right)
        {
            // Either table null means no match.
            if (left == null || right == null)
            {
                return false;
            }

            // Matches on equal type names or on either glossary containing the other's name in <<
            // >>, e.g. a glossary holding "<<Steel>>" matches a table named Steel.
            if(left.TypeName == right.TypeName
                    || left.Glossary.Contains("<<" + right.TypeName + ">>")
                    || right.Glossary.Contains("<<" + left.TypeName + ">>"))
            {
                return true;
            }

            // Splitting on ">>" turns "<<A>><<B>>" into "<<A" and "<<B"; any piece starting with
            // "<<" that also appears closed in right's glossary, such as "<<B>>", makes a match.
            foreach (string src in left.Glossary.Split(new string[] { ">>" }, StringSplitOptions.RemoveEmptyEntries))
                if (src.StartsWith("<<") && right.Glossary.Contains(src + ">>"))
                    return true;

            return false;
        }

        /// <summary>
        /// Compare if a table is same type of the given typename.        
        /// </summary>     
        /// <param name="table"></param>
        /// <param name="typeName"></param>
        /// <returns>true: if table and typename are the same type. The 'typename' or 
        /// 'cross-reference' is same. false: if two parameters they are not same type or one of them is null</returns>
        public static bool IsSameTypeName(IVariableTable table, string typeName)
        {
            // One-way check: only the table's own glossary is searched for the name.
            if (table == null)
            {
                return false;
            }

            if(table.TypeName == typeName 
                    || table.Glossary.Contains("<<" + typeName + ">>"))
            
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Qualifier's extra metadata can be defaulted to PLAS's custom metadata.
        /// </summary>
        /// <param name="sourceQualifierColl"></param>
        /// <param name="targetQualifierColl"></param>
        private static void SetQualifierExtraMetaData(IQualifierColl sourceQualifierColl, IQualifierColl targetQualifierColl)
        {
            // For each source qualifier, a same-named target keeps its Qualification and gains any
            // options it lacks in source order; a missing one is added as a copy.
            for (int i = 0; i < sourceQualifierColl.Count; i++)
            {
                IQualifier sourceQualifier = sourceQualifierColl.Get(i);
                IQualifier targetQualifier = targetQualifierColl.GetByName(sourceQualifier.Name);

                if(targetQualifier != null)
                {
                    foreach (string item in sourceQualifier.QualificationOptions)
                    {
                        if (!targetQualifier.QualificationOptions.Contains(item))
                        {
                            targetQualifier.QualificationOptions.Add(item);
                        }
                    }
                }
                else 
                {
                    (targetQualifierColl as QualifierCollClass).Add(new QualifierClass(sourceQualifier));
                }
            }
        }

        /// <summary>
        /// Use source to set target's extra metadata without modifying target table's layout.
        /// E.g. Qualifier collection and Variable collection will remain unchanged in target.
        /// Height(RowsCount) is also unchanged.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static bool SetExtraMetaData(IVariableTable source, IVariableTable target)
        {
            // Copies table properties and qualifier options from source to target, then rebuilds
            // the target's column set, keeping target columns that match source columns and
            // cloning missing required ones; either null returns false.
            if (source == null || target == null)
                return false;

            //set table level metadata except qualifiers.
            if (source.QualifierColl != null || ((VariableTable)source).HiddenQualifierColl != null)
            {
                // The cast to VariableTable applies to both tables, so other IVariableTable
                // implementations throw InvalidCastException here.
                SetQualifierExtraMetaData(source.QualifierColl, target.QualifierColl);  
                SetQualifierExtraMetaData(((VariableTable)source).HiddenQualifierColl, ((VariableTable)target).HiddenQualifierColl);  
            }

            // Set through the target's setters, so each differing value raises a change
            // notification there.
            target.TypeName = source.TypeName;
            target.InitialOccurrences = source.InitialOccurrences;
            target.MinOccurrences = source.MinOccurrences;
            target.MaxOccurrences = source.MaxOccurrences;
            target.AppendFormat = source.AppendFormat;
            target.DefinitionAffix = source.DefinitionAffix;
            // The glossaries are merged by Util.MergeSourceGlossaryIntoTarget rather than
            // overwritten.
            target.Glossary = Util.MergeSourceGlossaryIntoTarget(source.Glossary, target.Glossary);

            // merge variable layout if we should
            List<IDataVariable> varToKeep = new List<IDataVariable>();  //these are variables in the right layout
            // maxOccurrences grows while the loop runs, so indexes continue up to the largest
            // source MaxOccurrences; one column with MaxOccurrences 3 makes the loop run for 1, 2
            // and 3.
            int maxOccurrences = 1;
            int index = 1;
            for (; index <= maxOccurrences; index++)
            {
                foreach (IDataVariable sourceVar in source.Variables)
                {
                    // source specified max entries

                    int intialOccurrences = sourceVar.InitialOccurrences;
                    int minOccurrences = sourceVar.MinOccurrences;
                    int tmpMax = sourceVar.MaxOccurrences;
                    if (tmpMax > maxOccurrences)
                        maxOccurrences = tmpMax;

                    // A column with both minimum and maximum zero is treated as occurring exactly
                    // once.
                    if (minOccurrences == 0 && tmpMax == 0)
                        minOccurrences = tmpMax = 1;

                    // A column takes part at this index only while the index is within its own
                    // maximum.
                    if (index <= tmpMax)
                    {
                        IDataVariable targetvar = null;
                        // add/remove target variables to match
                        bool haveAppendFormat = false;
                        string appendFormat = Util.GetAppendFormat(sourceVar.AppendFormat, out haveAppendFormat);
                        string variableName = sourceVar.Name;
                        // The first occurrence keeps the plain source name when
                        // Util.GetAppendFormat reports a format; otherwise, and for every later
                        // index, the name is the source name plus the format filled with the
                        // index, e.g. " {0}" at index 2 gives "Name 2".
                        if (index > 1 || !haveAppendFormat)
                            variableName = string.Format(sourceVar.Name + appendFormat, index);

                        // Looks up data columns and then options variables by that occurrence
                        // name.
                        targetvar = target.GetVariableByType(variableName);

                        if (targetvar == null)
                        {
                            // Missing source columns carrying a Field Variable qualifier are never
                            // cloned into the target.
                            if (sourceVar.GetQualifierByName("Field Variable") != null)
                            {
                                // Oops, this is a generated variable, not needed                                
                            }
                            else
                            {
                                // clone constant datum
                                if (index <= minOccurrences || index <= intialOccurrences)
                                {
                                    // Created only for occurrences within the minimum or initial
                                    // count; the clone is renamed to the occurrence name and added
                                    // with its cloned dependency.
                                    IDataVariable targetbefolMeta = ((VariableTable)target).CreateVariable(null, null, sourceVar.GetType());
                                    targetbefolMeta.Clone(sourceVar);
                                    (targetbefolMeta as IVariable).Name = variableName;
                                    target.AddVariable(targetbefolMeta, targetbefolMeta.Dependent);
                                    varToKeep.Add(targetbefolMeta);
                                }
                            }
                        }
                        else
                        {
                            // set extra meta data.
                            Variable.SetExtraMetaData(sourceVar, targetvar);
                            (targetvar as IVariable).Name = variableName;
                            // An existing target column is kept, renamed to the occurrence name
                            // after taking the source metadata.
                            varToKeep.Add(targetvar);
                        }
                    }
                }
            }
            // Kept columns are taken out of the target here, so the loop below collects only the
            // target's other columns and appends them after the kept ones.
            foreach (IDataVariable var in varToKeep)
            {
                target.RemoveVariable(var);
            }
            if (target.Variables.Count > 0)
            {
                foreach (IDataVariable var in target.Variables)
                {
                    varToKeep.Add(var);
                }
            }
            // An options variable found in the target by type name takes the source metadata and
            // is removed from the target; a missing one is cloned from the source; either way it
            // joins the list to re-add.
            foreach (IDataVariable sourceOptionsVariable in ((VariableTable)(source)).OptionsVariables)
            {
                // merge the layout
                IDataVariable targetOptionsVariable = target.GetVariableByType(sourceOptionsVariable.TypeName);
                if (targetOptionsVariable == null)
                {
                    // clone options datum
                    targetOptionsVariable = ((VariableTable)target).CreateVariable("Options Variable");
                    targetOptionsVariable.Clone(sourceOptionsVariable);
                }
                else
                {
                    Variable.SetExtraMetaData(sourceOptionsVariable, targetOptionsVariable);
                    target.RemoveVariable(targetOptionsVariable);

                }
                varToKeep.Add(targetOptionsVariable);

            }

            // Clearing and re-adding rebuilds the target's split collections and fixes its column
            // order: matched source columns by occurrence, then the target's other columns, then
            // the options variables, all through AddVariable.
            target.RemoveAll();

            foreach (IDataVariable var in varToKeep)
            {
                target.AddVariable(var, var.Dependent);
            }

            return true;
        }

        /// <summary>
        /// Rewrites every visible table qualifier whose Qualification is exactly "int" to "1", then
        /// has Variable.ReplaceNumericFormat do the same for each data column; hidden qualifiers
        /// and options variables are not visited.
        /// </summary>
        public static void ReplaceNumericFormat(IVariableTable updateVariableTable)
        {
            IQualifierIter qfIter = updateVariableTable.QualifierColl.Iterator;

            
            while (qfIter.MoveNext())
            {
                String qualification = qfIter.Current.Qualification;

                if (qualification == "int")
                {
                    ((qfIter.Current as QualifierClass)).Qualification = "1"; // int format 
                }
            }

            foreach (IDataVariable var in updateVariableTable.Variables)
            {
                Variable.ReplaceNumericFormat(var);
            }
        }
        #endregion

        #region ISheet implementation

            /// <summary>
            /// The sheet name is the type name; setting it raises ctTableChanged just as TypeName
            /// does.
            /// </summary>
            public String Name
            {
                get
                {
                    return _typeName;
                }
                set
                {
                    if (Name != value)
                    {
                        this._typeName = value;
                        DataChanged(DataChangedType.ctTableChanged, String.Empty);
                    }
                }
            }

            /// <summary>
            /// Iterates the visible qualifiers only, creating the collection through the lazy
            /// getter if needed.
            /// </summary>
            public IQualifierIter QualifierList
            {
                get { return QualifierColl.Iterator; }
            }      

            // Description doesn't exist for VariableTable in PLAS unless it is owned by Section(RowContainer),
            // so we use name instead.
            public string DisplayName
            {
                // Reads and writes go through Name, so DisplayName is the type name.
                get { return Name; }
                set { Name = value; }
            }

            /// <summary>
            /// -1 appends one row through AddRows; any other index goes to the internal InsertRow,
            /// which returns without inserting when a column is already at its MaxEntries.
            /// </summary>
            public void AddRow(int index)
            {
                if (index == -1)
                    AddRows(1);
                else
                    InsertRow(index);
            }

            /// <summary>
            /// Add the variable with specifiq qualifier
            /// </summary>
            /// <param name="name">Variable's type name or "DisplayedName"</param>
            /// <param name="p_qualifiers"> qualifier used by data variable</param>
            /// <returns></returns>
            public IVariable AddVariable(string name, IQualifierIter p_qualifiers)
            {

                // Each passed qualifier is copied into a local collection, and only the qualifier
                // names go to CreateVariable.
                List<string> qnames = new List<string>();

                QualifierCollClass qualifiers = new QualifierCollClass();
                if (p_qualifiers != null)
                {
                    while (p_qualifiers.MoveNext())
                    {
                        QualifierClass newQualifier = qualifiers.AddNew() as QualifierClass;
                        IQualifier q = p_qualifiers.Current;
                        qnames.Add(q.Name);
                        newQualifier.Name = q.Name;
                        newQualifier.Qualification = q.Qualification;
                        foreach (var option in q.QualificationOptions)
                        {
                            newQualifier.QualificationOptions.Add(option);
                        }
                    }
                }
                IDataVariable newVariable = CreateVariable(name, qnames);
                // The new column is given the table's visible qualifier collection and added
                // without the duplicate check of the public AddVariable overload.
                newVariable.QualifierColl = this.QualifierColl;
                AddVariable(newVariable);
                return newVariable as IVariable;
            }


            // IVariableTable doesn't have this implemented.
            public IVariable GetVariable(IVariableInfo p_variableinfo)
            {
                // The info's Name is looked up as a type name; a result that is not a Variable
                // comes back as null.
                return GetVariableByType(p_variableinfo.Name) as Variable;
            }

            /// <summary>
            /// Removes one row by storage index, not by sorted position.
            /// </summary>
            public void RemoveRow(uint index)
            {
                RemoveRows(index, index, false);
            }

            /// <summary>
            /// The info's Name is treated as a type name; an unknown name is ignored.
            /// </summary>
            public void RemoveVariable(IVariableInfo p_variableinfo)
            {
                RemoveVariable(p_variableinfo.Name);
            }

            /// <summary>
            /// No duplicate-name check or change notification is made here.
            /// </summary>
            public void AddQualifier(IQualifier qualifier)
            {
                (QualifierColl as QualifierCollClass).Add(qualifier);
            }

            /// <summary>
            /// Removes only the first visible qualifier with the name, and the break stops
            /// enumeration right after the collection is modified.
            /// </summary>
            public void RemoveQualifier(string p_qname)
            {
                QualifierCollClass qc = (QualifierCollClass) this.QualifierColl;
                foreach (IQualifier iqf in qc)
                {
                    if (iqf.Name == p_qname)
                    {
                        ((QualifierCollClass)this.QualifierColl).Remove(iqf);
                        break;
                    }
                }
            }

            /// <summary>
            /// Changes only visible qualifiers; an unknown name or an entry that is not a
            /// QualifierClass is ignored.
            /// </summary>
            public void ChangeQualifier(string p_qname, string p_newQualification)
            {
                QualifierClass qc = ((QualifierCollClass)this.QualifierColl).GetByName(p_qname) as QualifierClass;
                if (qc != null) qc.Qualification = p_newQualification;
            }

            /// <summary>
            /// Sheet size is rows by data columns; options variables are not counted in Width.
            /// </summary>
            public int Height { get { return this.RowsCount; } }
            public int Width { get { return this.Variables.Count; } }

            #region IComparable Members

            /// <summary>
            /// Orders tables by type name, then by DefinitionMethod; null sorts before this table,
            /// a non-VariableTable argument throws, and the same instance gives 0.
            /// </summary>
            public int CompareTo(object obj)
            {
                //if obj is null return 1 for not equal
                if (obj == null)
                {
                    return 1;
                }
                //if types are not the same it is not comparable don't compare
                if (!(obj is VariableTable))
                {
                    throw new ArgumentException("Object is not a VariableTable.");
                }
                //if the reference is the same return 0 so equal
                if (this == obj)
                {
                    return 0;
                }


                VariableTable vt = obj as VariableTable;
                // string.CompareTo compares with the current culture, so the order of type names
                // can depend on the culture settings.
                int returnVal = this._typeName.CompareTo(vt._typeName);

                if (returnVal == 0)
                {
                    returnVal = DefinitionMethod.CompareTo(vt.DefinitionMethod);
                }

                return returnVal;
            }

            #endregion

        #endregion

        #endregion

    }
}
