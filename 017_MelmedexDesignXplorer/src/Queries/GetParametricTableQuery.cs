/*
 * Resolves a named parametric table under a model reference and returns its DataReference, or
 * throws when it can't be found. Execute first gets the evaluation container for Model through
 * Addin, then asks Addin for the table by Name within that container. Only a non-null result is
 * written to the output. InvokeAndWait passes the same Model and Name to the generated invoker.
 * The attributes register the query for journaling on several model kinds and expose it publicly
 * in the Parameters namespace.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Queries
{
    // Each attribute pairs an add-in entity type with the GetParametricTable method, so calls are
    // journaled the same way for each listed model kind.
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "GetParametricTable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetParametricTable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "GetParametricTable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "GetParametricTable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:RomBuilder", "RomBuilder", "GetParametricTable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "GetParametricTable")]


    [Query("GetParametricTable", Namespace = "Parameters", Exposure = ExposureLevel.Public)]
    [Documentation(
@"
 Get the DataReference of ParametricTable.
 An exception is thrown if the entity is not found. 
 Names of the tables generated internally are: ""DesignPoints"", ""CorrelationMatrix"", ""CorrelationScatter"",
 ""MinDesignPoints"", ""MaxDesignPoints"", ""ResponsePoints"", ""DeterminationMatrix"".
 ",

@"
 <example>
 <para>
 The following example shows how the user can get a ParametricTable to add a new row and set values.
 </para>
 <code>
     system1 = GetSystem(Name=""RSO"")
     designofExperiment1 = system1.GetContainer(ComponentName=""Design of Experiment"")
     dOEModel1 = designofExperiment1.GetModel()
     parametricTable = dOEModel1.GetParametricTable(Name=""DesignPoints"")
     parametricTable.AddRow()
     parametricTable.SetCellValue(RowIndex=9,ColumnIndex=0,Value=""2.1"")
 </code>
 </example>")]

    public class GetParametricTableQuery : IQuery
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IQueryContext context, DataReference Model, string Name)
        {
            return GetParametricTableInvoker.InvokeAndWait(context, Model, Name);
        }

        [Parameter] // required
        [Documentation("Parent Model")]
        public DataReference Model;

        [Parameter] // required
        [Documentation("Name of the ParametricTable")]
        public string Name;

        // IsReturnValue makes this output the value the query hands back to its caller.
        [Parameter(IsReturnValue = true)]
        [Documentation("The DataReference of the ParametricTable")]
        public Output<DataReference> ParametricTable;

        public void Execute(IQueryContext context)
        {
            // The container is fetched first because the table lookup takes it as an argument; a
            // null here skips straight to the exception.
            EvaluationContainer dataEntityModel = Addin.GetEvaluationContainerObject(context, Model);
            if (dataEntityModel != null)
            {
                DataReference dataReference = Addin.GetParametricTable(context, Model, Name, dataEntityModel);
                if (dataReference != null)
                {
                    // The output is set only on a successful lookup, and the return keeps control
                    // away from the throw below.
                    Output.SetIfNotNull(ParametricTable, dataReference);
                    return;
                }
            }
            // Both failed lookups end here with the same message, so the caller can't tell which
            // step failed.
            throw new ArgumentException(Message.Format("ParametricTable of name {0} not found in Model {1}.", Name, Model.Name));
        }
    }
}
