#region Using directives
using System;

using Melmedex.Core;
using Melmedex.Core.Locale;

using Melmedex.Core.DataSpecs;

using Melmedex.DesignXplorer.Commands;

using Melviren.TabularData;
#endregion

namespace Melmedex.DesignXplorer.DataModel
{
  /// <summary>
  /// Variable listing the row names of a parametric table
  /// </summary>
  public class ParametricTableHeaderVariable : DXVariableInfoBase
  {
    /// <summary>
    /// Creates the row name variable of a parametric table
    /// </summary>
    public ParametricTableHeaderVariable (string name, ParametricTableDataObject table) : base (table)
    {
      // Without a table the name, spec and read-only flag stay at their base defaults.
      if (ParametricTable == null)
        return;

      _name = name;
      _spec = new StringSpec ();
      // Row names are shown but never edited: both the spec and the variable are read-only.
      _spec.Access = SpecAccess.ReadOnly;
      _isReadOnly = true;
      // Unlike parameter columns, row names are not marked as dependent.
      Dependent = false;
    }

    /// <summary>
    /// Gets an iterator (Mode "first state") on the variable data
    /// </summary>
    public override IVariableDataIter GetValueIterator ()
    {
      return new ParametricHeaderVariableDataIter (ParametricTable);
    }

    /// <summary>
    /// Gets the data type of this variable
    /// </summary>
    public override DatamType DataType
    {
      get
      {
        return DatamType.eString;
      }
    }

    /// <summary>
    /// Handle data for parametric design point
    /// </summary>
    public class ParametricHeaderVariableDataIter : DXVariableDataIter
    {
      #region ctors
      /// <summary>
      /// Creates the iterator on the row names
      /// </summary>
      public ParametricHeaderVariableDataIter (ParametricTableDataObject dxdata)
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
          string value;
          lock (Addin.Locker)
            value = DXDataTable.get_NameRow(Iter);
          return value;
        }
        return String.Empty;
      }

      /// <summary>
      /// Gets the current element
      /// </summary>
      public override object Current
      {
        get { return GetAsString(); }
      }
    }
  }
}
