/*
 * Turns pairs of IListCpp lists into tabular variables and wraps a parametric table sheet for
 * display. ListCppVariableBase holds the X and Y lists and builds a new iterator on each
 * GetValueIterator call. It seeds that iterator with the lists, the unit and a cache list that
 * every iterator from the same variable shares. The base iterator walks rows, recording each Y
 * value it reads in that cache, so rows beyond a shortened Y list replay the cached value for that
 * index. A two-value iterator variant yields only the first and last Y entries.
 * PresentationSheetInfo adds an update-order column and an image column around the wrapped sheet's
 * variables and forwards the other sheet properties.
 */
using Melmedex.Utilities.Table;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.DesignXplorer.ParameterManager;
using System;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Iter starts at -1, so the first MoveNext lands on row 0. The value accessors read the row at
    /// Iter and are meant for use after MoveNext has returned true.
    /// </summary>
    public class ListCppVariableIteratorBase : IListCppVariableDataIter
    {
        private string _unit = String.Empty;
        protected int Iter;
        protected Int32 _xcount;
        protected IListCpp _ylist;
        /// <summary>
        /// Supplied by the owning variable rather than created here, so it survives across
        /// iterators and across replacement of the Y list.
        /// </summary>
        private List<Object> _previous_ylist;

        public void SetData( IListCpp xlist, IListCpp ylist, List<Object> previous_ylist, String unit )
        {
            // With a null list only Iter is reset. On a fresh iterator _ylist stays null, so
            // Current and the GetAs methods return their defaults.
            if ( xlist == null || ylist == null )
            {
                Iter = -1;
                return;
            }
            Iter             = -1;
            _xcount          = xlist.Count;
            _ylist           = ylist;
            _previous_ylist  = previous_ylist;
            _unit            = unit;
        }

        // IVariableDataIter members
        /////////////////////////////
        public Object Current { get { return _ylist != null ? GetValue() : null; } }
        /// <summary>
        /// These casts unbox, so the stored object must be exactly the requested type; a boxed int
        /// read through GetAsDouble throws InvalidCastException.
        /// </summary>
        public bool GetAsBoolean() { return _ylist != null ? (bool)GetValue() : false; }
        public double GetAsDouble() { return _ylist != null ? (double)GetValue() : 0.0; }
        public float GetAsFloat() { return _ylist != null ? (float)GetValue() : 0.0f; }
        public Int32 GetAsInteger() { return _ylist != null ? (int)GetValue() : 0; }
        public void GetAsRowIter( out IVariableDataRowIter p_iter ) { p_iter = null; }
        public String GetAsString()
        {
            if ( _ylist == null )
                return Message.Format("No data");
            // Reads through GetValue, so a row past the end of a shortened list returns the
            // cached value.
            Object val = GetValue();
            // The "R" round-trip format gives a string that parses back to the same double.
            if ( val is Double )
                return ( ( Double ) val ).ToString( "R" );
            return Convert.ToString( val );
        }
        public UInt32 GetAsUnsignedInteger() { return _ylist != null ? (uint)GetValue() : 0; }
        public String GetUnit() { return _unit; }
        public bool IsUndefinedValue() { return false; }
        public virtual bool MoveNext()
        {
            ++Iter;
            // Row count is min(X count, max(Y count, cache count)). Example: X has 5 rows and Y
            // shrank from 5 to 3 while the cache still holds 5, so five rows are returned and rows
            // 3 and 4 come from the cache; with 4 X rows only four are returned.
            return Iter < Math.Min( _xcount , Math.Max( _ylist.Count, _previous_ylist.Count ) );
        }
        public void Reset() { Iter = -1; }

        // Internal methods
        ////////////////////
        protected virtual Object GetValue()
        {
            // Rows still inside Y are read live and written to the cache; rows past the end of Y
            // fall through to the cached value.
            if ( Iter < _ylist.Count )
            {
                Object val = _ylist[Iter];
                // Pads the cache up to index Iter with the current value. Example: empty cache and
                // Iter = 2 adds the value three times, so unfilled slots 0 and 1 also hold it
                // until those rows are read.
                while ( _previous_ylist.Count <= Iter )
                    _previous_ylist.Add( val );
                _previous_ylist[Iter] = val;
            }
            return _previous_ylist[Iter];
        }
    }

    /// <summary>
    /// The new() constraint lets GetValueIterator construct a TIterator and configure it through
    /// SetData.
    /// </summary>
    class ListCppVariableBase<T, TIterator> : IListCppVariable where TIterator : IListCppVariableDataIter, new()
    {

        // Variable IVariableInfo members
        /////////////////////////////////
        readonly List<Object> _previous_ylist = new List<Object>();

        private readonly String _name;
        private DatamType _datatype;

        /// <summary>
        /// Defaults are quantity "Dimensionless" and an empty unit.
        /// </summary>
        public ListCppVariableBase() : this( String.Empty, "Dimensionless", String.Empty ) { }
        public ListCppVariableBase( String name ) : this( name, "Dimensionless", String.Empty ) { }

        public ListCppVariableBase( String name, String quantity, String unit )
        {
            _name = name;
            _quantityType = quantity;
            _unit = unit;
        }

        private IListCpp _xlist;
        public IListCpp XData
        {
            get { return _xlist; }
            set { _xlist = value; }
        }

        private IListCpp _ylist;
        public IListCpp YData
        {
            get { return _ylist; }
            set 
            {
                // DataType is only recomputed here. A T other than int, float, double or string
                // leaves the previous value, which is initially the enum's default.
                _ylist = value;
                if ( typeof(T) == typeof(int) )
                    _datatype = DatamType.Integer;
                else if ( typeof(T) == typeof(float) )
                    _datatype = DatamType.Float32;
                else if ( typeof(T) == typeof(double) )
                    _datatype = DatamType.Float64;
                else if ( typeof(T) == typeof(string) )
                    _datatype = DatamType.String;
            }
        }
        /// <summary>
        /// The variable is read-only, has no DataSpec, is scalar and is not dependent, as these
        /// fixed getters show.
        /// </summary>
        public bool IsReadOnly {get { return true; }}

        public DataSpec DataSpec
        {
            get { return null; }
        }
        
        public int DataCount 
        { 
            // Row count comes from the X list, so XData must be assigned before this is read.
            get { return _xlist.Count; } 
        }

        public IVariableDataIter GetValueIterator()
        {
            // Each call yields an independent cursor before the first row. Because the cache list
            // is shared, values cached by one iterator are seen by later ones.
            TIterator iter = new TIterator();
            iter.SetData( _xlist, _ylist, _previous_ylist, _unit );
            return iter;
        }

        public string Name { get { return _name; } }

        public Dimensions DataDimension { get { return Dimensions.Scalar; } }

        public DatamType DataType { get { return _datatype; } }

        private readonly string _unit;
        public string Unit { get { return _unit; } }

        public bool Dependent { get { return false; } }

        private readonly string _quantityType;
        public string QuantityType { get { return _quantityType; } }

        public IQualifierIter QualifierList
        {
            get { return null; }
        }
    }


    /// <summary>
    /// Uses the caching base iterator, which steps through every row.
    /// </summary>
    class ListCppVariable<T> : ListCppVariableBase<T, ListCppVariableIteratorBase>
    {
        public ListCppVariable() : base( String.Empty, "Dimensionless", String.Empty ) { }
        public ListCppVariable( String name ) : base( name, "Dimensionless", String.Empty ) { }
        public ListCppVariable( String name, String quantity, String unit ) : base( name, quantity, unit ) { }
    }

    /// <summary>
    /// Limited to the first & the last elements only.
    /// </summary>
    public class ListCppVariable2ValuesIterator : ListCppVariableIteratorBase
    {
        protected override Object GetValue()
        {
            // Row 0 maps to the first Y element and row 1 to the last, so a one-element Y list
            // gives the same value twice. This override does not use the cache.
            switch ( Iter )
            {
                case 0:
                    return _ylist[0];
                case 1:
                    return _ylist[_ylist.Count - 1];
                default:
                    return null;
            }
        }

        public override bool MoveNext()
        {
            // Returns false without advancing when X or Y is empty. Otherwise it yields at most
            // two rows: X = 10 and Y = 7 gives Y[0] and Y[6], while X = 1 gives only Y[0].
            if ( _xcount <= 0 || _ylist.Count <= 0 )
                return false;
            ++Iter;
            return Iter < Math.Min( _xcount, 2 );
        }
    }
    public static class TabularDataHelper
    {       
        /// <summary>
        /// Predicates for selecting or excluding variables by their concrete type.
        /// </summary>
        public static bool FilterUpdateOrderVariable( IVariableInfo varInfo )
        {
            return varInfo is ParametricTableUpdateOrderVariable;
        }

        public static bool FilterNonParametricTableVariable( IVariableInfo varInfo )
        {
            return !( varInfo is ParametricTableVariable );
        }
    }
/// <summary>
    /// Presentation layer of sheet data. Adds specific column(s), like update order, image, etc.
    /// </summary>
    public class PresentationSheetInfo : IDXSheetInfo
    {
        private readonly IDXSheetInfo _sheet;
        private readonly System.Collections.Generic.List<IVariableInfo> _variables = new System.Collections.Generic.List<IVariableInfo>();

        public PresentationSheetInfo( IDXTabularData model, ParametricTableDataObject table )
        {
            // Throws ArgumentNullException, without a parameter name, if either argument is null.
            if ( model == null || table == null )
                throw new ArgumentNullException();
            _sheet = table;
            var variableInfoIter = model.GetVariableInfoIter( _sheet );
            // The variable order becomes: first model variable, update-order column, remaining
            // model variables, image column. Example: A, B, C becomes A, update order, B, C,
            // image. If the model yields no variables the list stays empty and neither extra
            // column is added.
            if ( variableInfoIter.MoveNext() )
            {
                _variables.Add( variableInfoIter.Current );
                _variables.Add( new ParametricTableUpdateOrderVariable( null ) );
                while ( variableInfoIter.MoveNext() )
                    _variables.Add( variableInfoIter.Current );
                _variables.Add( new ParametricTableReportImageVariable( null ) );
            }
        }

        #region IDXSheetInfo members

        public IDXSheetInfo WrappedSheetInfo { get { return _sheet; } }

        public System.Collections.Generic.IEnumerable<IVariableInfo> Variables
        {
            get { return _variables; }
        }

        #endregion

        #region ISheetInfo members

        /// <summary>
        /// These casts require the wrapped table to also implement ISheetIndexedInfo, otherwise
        /// they throw InvalidCastException.
        /// </summary>
        public string Description { get { return ( ( ISheetIndexedInfo ) _sheet ).Description; } }
        public string Name { get { return ( ( ISheetIndexedInfo ) _sheet ).Name; } }
        public IQualifierIter QualifierList { get { return ( ( ISheetIndexedInfo ) _sheet ).QualifierList; } }

        #endregion

        #region IDXSheetInfo members

        public Melmedex.Core.DataModel.DataReference Entity { get { return _sheet.Entity; } }
        public bool IsReadOnly { get { return _sheet.IsReadOnly; } }
        public bool AllowAddNewRow { get { return _sheet.AllowAddNewRow; } }
        public bool AllowRemoveRow { get { return _sheet.AllowRemoveRow; } }
        public bool AllowPromoteRow { get { return _sheet.AllowPromoteRow; } }
        public string AllowAddNewRowLabel { get { return _sheet.AllowAddNewRowLabel; } }
        public int RowCount { get { return _sheet.RowCount; } }
        public Melmedex.Utilities.Table.Column.ColumnSortingMethod SortingType { get { return _sheet.SortingType; } }

        public Melmedex.Core.DataModel.DataReference Provider
        {
            get
            {
                return _sheet.Provider;
            }
            // Assignments are ignored, so Provider always reflects the wrapped sheet.
            set
            {
            }
        }

        public int Height
        {
            get
            {
                // Height is passed through unchanged because the extra columns add no rows.
                return ( ( ISheetIndexedInfo ) _sheet ).Height;
            }
        }

        public int Width
        {
            get
            {
                return ( ( ISheetIndexedInfo ) _sheet ).Width + 1; // add the update order column
            }
        }
        #endregion
    }
}
