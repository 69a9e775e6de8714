/*
 * Holds a list of T values as a read-only, scalar, independent variable for tabular data,
 * reporting its name, quantity type, unit and a data type derived from T. The constructor makes
 * the variable a Quantity only when both quantity type and unit are non-empty. The Data setter
 * then picks Int, String, Float or Double from T, keeping Quantity for floating-point types. Data
 * must be assigned before DataCount or GetValueIterator is used, since both read the stored list.
 */
using System;
using Melviren.TabularData;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.DataModel
{
    internal class InputParameterVariable<T> : IDXVariableInfo
    {
        System.Collections.Generic.List<T> _list;

        /// <summary>
        /// With the empty unit this overload passes, the constructor returns before setting
        /// Quantity, so DataType stays at its default until Data is set.
        /// </summary>
        public InputParameterVariable( string name ) : this( name, "Dimensionless", string.Empty ) { }

        public InputParameterVariable( string name, string quantityType, string units )
        {
            Name = name;
            QuantityType = quantityType;
            Unit = units;
            Dependent = false;
            DataDimension = Melviren.TabularData.Dimensions.Scalar;
            IsReadOnly = true;

            if( string.IsNullOrEmpty( Unit ) || string.IsNullOrEmpty( QuantityType ) )
                return;

            DataType = Melviren.TabularData.DatamType.Quantity;
        }
        
        public System.Collections.Generic.List<T> Data
        {
            get
            {
                return _list;
            }
            set
            {
                _list = value;
                // int and string always replace DataType, even Quantity. float and double set it
                // only when it is not Quantity, and any other T leaves it unchanged. For example,
                // a double variable built with a quantity type and unit stays Quantity.
                if( typeof( T ) == typeof( int ) )
                {
                    DataType = Melviren.TabularData.DatamType.Int;
                }
                else if( typeof( T ) == typeof( string ) )
                {
                    DataType = Melviren.TabularData.DatamType.String;
                }
                else if( DataType != Melviren.TabularData.DatamType.Quantity )
                {
                    if( typeof(T) == typeof(float) )
                        DataType = Melviren.TabularData.DatamType.Float;
                    else if (typeof(T) == typeof(double) )
                        DataType = Melviren.TabularData.DatamType.Double;
                }
            }
        }

        public bool IsReadOnly
        {
            get;
            set;
        }

        #region IVariableInfo class members

        /// <summary>
        /// Gets the data specifications for the data type of this variable.
        /// </summary>
        public DataSpec DataSpec
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the number of data points in the variable.
        /// </summary>
        public int DataCount
        {
            get
            {
                return _list.Count;
            }
        }

        public IVariableDataIter GetValueIterator()
        {
            // The iterator walks the current list and carries this variable's Unit.
            return new VariableDataIter( _list.GetEnumerator(), Unit );
        }

        public string Name
        {
            get;
            private set;
        }

        public Melviren.TabularData.Dimensions DataDimension
        {
            get;
            private set;
        }

        public Melviren.TabularData.DatamType DataType
        {
            get;
            private set;
        }

        public string Unit
        {
            get;
            private set;
        }

        public bool Dependent
        {
            get;
            set;
        }

        public string QuantityType
        {
            get;
            private set;
        }

        public Melviren.TabularData.IQualifierIter QualifierList
        {
            get { return null; }
        }

        #endregion
    }

}
