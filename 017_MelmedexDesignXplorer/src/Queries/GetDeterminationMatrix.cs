/*
 * Returns a reference to a determination-matrix parametric table for a model, after checking that
 * the model reference binds to a model object. Addin.GetOrCopyParametricTable obtains or copies
 * the table, taking the optional ParametricTable as input.
 */
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using System;

namespace Melmedex.DesignXplorer.Queries
{
   [Query("GetDeterminationMatrix", Namespace = "Parameters")]
   public class GetDeterminationMatrix : IQuery
   {
      [Parameter]
      public DataReference Model;
      
      [Parameter(IsOptional = true, Default = null)]
      public DataReference ParametricTable;
      
      [Parameter(IsReturnValue = true, ReturnValueVariableName="determinationMatrixTable")]
      public Output<DataReference> DeterminationMatrixTable;

      public void Execute(IQueryContext context)
      {
         // Resolve the model
         ModelDataObject model = (ModelDataObject)((IExecutionContext)context).Project.TryBind<ModelDataObject>(Model);
         // A reference that does not bind to a ModelDataObject is rejected before any table is
         // obtained.
         if (model == null)
         {
            throw new ArgumentException("Invalid data reference", "Model");
         }
          
         DataReference paraTable = Addin.GetOrCopyParametricTable(context, Model, "DeterminationMatrix", ParametricTable, null);
         DeterminationMatrixTable.SetIfNotNull(paraTable);
      }
   }
}
