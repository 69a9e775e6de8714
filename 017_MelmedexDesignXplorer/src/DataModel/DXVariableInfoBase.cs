/*
 * Supplies the shared behaviour of a one-dimensional variable backed by a parametric table. Its
 * value count is the table's row count, or 0 when no table was given; it has no qualifiers, and
 * quantity type and unit default to empty. Each instance starts read-only and dependent.
 * Subclasses provide the value iterator and data type, and may override name, spec, read-only
 * flag, quantity type and unit.
 */
using Melviren.TabularData;
using Melviren.ComponentSystem.Interop;

using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    #region Abstract Classes

    public abstract class DXVariableInfoBase : IDXVariableInfo, IVariableInfo
    {
        protected string _name = string.Empty;
        /// <summary>
        /// Never assigned here, so DataSpec returns null unless a subclass sets it.
        /// </summary>
        protected DataSpec _spec;
        protected bool _isReadOnly = true;

        protected DXVariableInfoBase(ParametricTableDataObject table)
        {
            Dependent = true;
            ParametricTable = table;
        }

        public ParametricTableDataObject ParametricTable { get; private set; }

        public virtual bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        public virtual DataSpec DataSpec
        {
            get { return _spec; }
        }

        public int DataCount
        {
            get
            {
                if (ParametricTable != null)
                    return ParametricTable.RowCount;
                return 0;
            }
        }

        public Dimensions DataDimension
        {
            get { return Dimensions.DimOne; }
        }

        public bool Dependent { get; set; }

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public abstract IVariableDataIter GetValueIterator();

        public abstract DatamType DataType { get; }

        public IQualifierIter QualifierList
        {
            get { return null; }
        }

        public virtual string QuantityType
        {
            get { return string.Empty; }
        }

        public virtual string Unit
        {
            get { return string.Empty; }
        }
    }

    #endregion
}
