#region Using directives
using System;
using System.Globalization;

using Melmedex.Core;
using Melmedex.Core.Locale;

using Melmedex.Core.DataSpecs;

using Melmedex.DesignXplorer.Commands;

using Melviren.TabularData;
#endregion

namespace Melmedex.DesignXplorer.DataModel
{
  /// <summary>
  /// Variable holding the update order of the parametric table rows
  /// </summary>
  public class ParametricTableUpdateOrderVariable : DXVariableInfoBase
  {
    /// <summary>
    /// Creates the update order variable of a parametric table
    /// </summary>
    public ParametricTableUpdateOrderVariable (ParametricTableDataObject table) : base (table)
    {
      // The name is set before the null check, so even a variable without a table has its label.
      _name = Message.Format("Update Order");

      if (ParametricTable == null)
      {
        _isReadOnly = true;
        return;
      }

      _isReadOnly = false;      

      var spec = new RealSpec<double>();
      // Update order values are editable but must be non-negative.
      spec.Min = 0.0;
      spec.Access = SpecAccess.Input;

      _spec = spec;
    }

    /// <summary>
    /// Gets an iterator (Mode "first state") on the variable data
    /// </summary>
    public override IVariableDataIter GetValueIterator ()
    {
      return new ParametricUpdateOrderVariableDataIter (ParametricTable);
    }

    /// <summary>
    /// Gets the data type of this variable
    /// </summary>
    public override DatamType DataType
    {
      get
      {
        // The declared type is float, while the value is read and shown as double.
        return DatamType.eFloat;
      }
    }

    /// <summary>
    /// Handle data for parametric design point
    /// </summary>
    public class ParametricUpdateOrderVariableDataIter : DXVariableDataIter
    {
      #region ctors
      /// <summary>
      /// Creates the iterator on the update order values
      /// </summary>
      public ParametricUpdateOrderVariableDataIter (ParametricTableDataObject dxdata)
        : base (dxdata)
      {
      }
      #endregion

      /// <summary>
      /// Gets parameter value as string
      /// </summary>
      public override string GetAsString ()
      {
        if (DXDataTable == null)
          return Message.Format("No data");
        if (Iter < Maxiter)
        {
          try
          {
            lock (Addin.Locker)
            {
              // The column is addressed by its name, not by an index, so the table must hold a
              // column with exactly this name.
              var value = (double)DXDataTable.get_Value(Iter, "Update Order");
              return value.ToString("R", CultureInfo.InvariantCulture);
            }
          }
          catch (Exception)
          {
            return String.Empty;
          }
        }
        return String.Empty;
      }

      /// <summary>
      /// Gets the current element
      /// </summary>
      public override object Current
      {
        get 
        {
          if (DXDataTable != null && Iter < Maxiter)
          {
            lock (Addin.Locker)
              return DXDataTable.get_Value(Iter, "Update Order");
          }
          return null;
        }
      }

      /// <summary>
      /// Gets parameter value as double
      /// </summary>
      public override double GetAsDouble()
      {
        if (DXDataTable != null && Iter < Maxiter)
        {
          double val;
          lock (Addin.Locker)
            val = (Double)DXDataTable.get_Value(Iter, "Update Order");
          return val;
        }
        return 0.0;
      }
    }
  }
}
