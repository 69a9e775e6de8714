using System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
  /// <summary>
  /// Fill the specified ParametricTable with the matrix of the correlation coefficients.
  /// </summary>
  [Query("GetCorrelationMatrix", Namespace = "Parameters")]
  public class GetCorrelationMatrixQuery : IQuery
  {
    [Parameter]
    /// <summary>
    /// Model to be queried for Design Points.
    /// </summary>
    public DataReference Model;

    /// <summary>
    /// When left null, a new table is produced from the parametric data instead of filling a
    /// caller-supplied one.
    /// </summary>
    [Parameter(IsOptional = true, Default = null)]
    /// <summary>
    /// ParametricTable entity to be filled with the Design Points data.
    /// </summary>
    public DataReference ParametricTable;

    [Parameter(IsReturnValue = true, ReturnValueVariableName = "correlationMatrixTable")]
    /// <summary>
    /// Table containing the generated Correlation matrix. 
    /// Equals to the ParametricTable argument if it was specified, or equal to the internal
    /// parametric table created internally.
    /// </summary>
    public Output<DataReference> CorrelationMatrixTable;

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="context">Execution context</param>
    public void Execute(IQueryContext context)
    {
      // The model reference must bind to a ModelDataObject; a reference that binds to nothing, or
      // to another type, fails here before any table is read or created.
      ModelDataObject modelObject = context.Project.TryBind<ModelDataObject>(Model);
      if(modelObject == null) throw new ArgumentException("Invalid data reference", nameof(Model));

      // check if ParametricTable is given and if not copy the ParametricData
      DataReference correlationMatrixTable = Addin.GetOrCopyParametricTable(context, Model, "CorrelationMatrix", ParametricTable, null);

      // The return variable is set only when a table reference came back, so a null result leaves
      // correlationMatrixTable unassigned rather than null.
      Output.SetIfNotNull(CorrelationMatrixTable, correlationMatrixTable);
    }
  }
}
