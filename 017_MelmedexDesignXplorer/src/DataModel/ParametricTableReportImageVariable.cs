#region Using directives
using System;

using Melmedex.Core;
using Melmedex.Core.Locale;

using Melmedex.Core.DataSpecs;

using Melviren.TabularData;
#endregion

namespace Melmedex.DesignXplorer.DataModel
{
  /// <summary>
  /// Variable standing for the report image column of a parametric table
  /// </summary>
  public class ParametricTableReportImageVariable : DXVariableInfoBase
  {
    /// <summary>
    /// Creates the report image variable of a parametric table
    /// </summary>
    public ParametricTableReportImageVariable(ParametricTableDataObject table)
      : base(table)
    {
      _name = Message.Format("Report Image");
      if (ParametricTable == null)
      {
        _isReadOnly = true;
        return;
      }
      _isReadOnly = false;
      // The spec is read-only even though the variable itself is not marked read-only.
      _spec = new AnySpec { Access = SpecAccess.ReadOnly };
    }

    /// <summary>
    /// Gets an iterator (Mode "first state") on the variable data
    /// </summary>
    public override IVariableDataIter GetValueIterator()
    {
      return new ParametricReportImageVariableDataIter(ParametricTable);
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
    public class ParametricReportImageVariableDataIter : DXVariableDataIter
    {
      #region ctors
      /// <summary>
      /// Creates the iterator on the report images
      /// </summary>
      public ParametricReportImageVariableDataIter(ParametricTableDataObject dxdata)
        : base(dxdata)
      {
      }
      #endregion

      /// <summary>
      /// Gets parameter value as string
      /// </summary>
      public override string GetAsString()
      {
        // This iterator supplies no cell text or value; every row reads as empty.
        return String.Empty;
      }

      /// <summary>
      /// Gets the current element
      /// </summary>
      public override object Current
      {
        get { return null; }
      }
    }
  }
}
