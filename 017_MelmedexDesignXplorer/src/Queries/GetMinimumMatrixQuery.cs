using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Creates a specified Minimum\Parametric table based on Model's current MinDesignPoints data.
    /// </summary>
    [Query("GetMinimumMatrix", Namespace = "Parameters")]
    public class GetMinimumMatrixQuery : IQuery
    {
        #region Arguments

        /// <summary>
        /// Model to be queried for Minimum matrix.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// ParametricTable entity to be filled with the Minimum data.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public DataReference ParametricTable;

        /// <summary>
        /// Table containing the minimum matrix. 
        /// Equals to the ParametricTable argument if it was specified, or equal to the internal
        /// parametric table created internally.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "minimumMatrixTable")]
        public Output<DataReference> MinimumMatrixTable;

        #endregion

        /// <summary>
        /// Fill the specified ParametricTable with the matrix of Minimum for the 
        /// specified Model. For each output, the matrix contains its minimum value
        /// found over the parameter space and the corresponding values of the input
        /// parameters. If ParametricTable parameter is null, the query returns the internal
        /// table.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IQueryContext context)
        {
            // Binding fails softly to null when the reference does not resolve to a
            // ModelDataObject, so the check below turns that into an argument error before any
            // table work starts.
            ModelDataObject model = context.Project.TryBind<ModelDataObject>(Model);
            if (model == null)
            {
                throw new ArgumentException("Invalid data reference", "Model");
            }

            // "MinDesignPoints" selects which model data fills the table; a null ParametricTable
            // means the model's internal table is used instead of a caller-supplied one.
            DataReference parametricTableRef = Addin.GetOrCopyParametricTable(context, Model,
                "MinDesignPoints", ParametricTable, null);

            // The output is only written when the caller asked for it, so this query can also run
            // purely for its side effect of filling the table.
            Output.SetIfNotNull(MinimumMatrixTable, parametricTableRef);
        }
    }
}
