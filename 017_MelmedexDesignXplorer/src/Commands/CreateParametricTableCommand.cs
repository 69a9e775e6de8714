using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// <para>
    /// Creates a ParametricTable entity.
    /// The following names are reserved for internal usage: "DesignPoints", "CorrelationMatrix", "CorrelationScatter",
    /// "MinDesignPoints", "MaxDesignPoints", "ResponsePoints", "DeterminationMatrix", "VerificationPoints", "RawData".
    /// The following prefixes are reserved for internal usage: "Statistics", "GoodnessOfFit".
    /// </para>
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to create a new ParametricTable entity.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///     table = model.CreateParametricTable(Name="MyTable")
    /// </code>
    /// </example>
    [Command("CreateParametricTable", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Normal)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "CreateParametricTable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "CreateParametricTable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel",
        "CreateParametricTable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel",
        "CreateParametricTable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel",
        "CreateParametricTable")]
    public class CreateParametricTableCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            return CreateParametricTableInvoker.InvokeAndWait(context, Model, Name);
        }

        /// <summary>
        /// <para>
        /// Model on which to create the entity.
        /// </para>
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// <para>
        /// Name of the table.
        /// </para>
        /// </summary>
        [Parameter]
        public String Name;

        /// <summary>
        /// <para>
        /// The DataReference of the ParametricTable entity
        /// </para>
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "table")]
        public Output<DataReference> CreatedParametricTable;

        #region ICommand Members

        public void Execute(IFullContext context)
        {
            // The output is cleared before any check, so a caller never sees a reference left from
            // an earlier run when a check below throws.
            Output.SetIfNotNull(CreatedParametricTable, null);

            if (Model == null)
                throw new ArgumentNullException("Model");

            // Validation of the reference against the project happens under a read lock on the
            // model's container, and the lock is released before the write lock below is taken.
            using (context.ContainerReadLock(Model.Container))
            {
                if (!context.Project.Implements<ModelDataObject>(Model))
                    throw new ArgumentException("Invalid data reference", "Model");
            }

            // The name is checked only for null; an empty name or a reserved name listed in the
            // summary is not rejected here.
            if (Name == null)
                throw new ArgumentNullException("Name");

            // A valid model may still have no evaluation container, so a null result is reported
            // as an argument error on Model.
            EvaluationContainer evaluationContainer = Addin.GetEvaluationContainerObject(context, Model);
            if (evaluationContainer == null)
                throw new ArgumentException(Message.Format("EvaluationContainer is null for Model {0}", Model),
                    "Model");

            DataReference cl;
            // Only the evaluation container is write-locked while the table is built; the model's
            // own container was read-locked earlier and released before this point.
            using (context.ContainerWriteLock(evaluationContainer.ContainerReference))
            {
                // The table starts empty; the data object wraps it with the given name in the
                // evaluation container.
                IDXDataTable table = new DXDataTable();
                ParametricTableDataObject ptdo = new ParametricTableDataObject(table, Name, evaluationContainer);
                cl = ptdo.GetDataReference();
            }

            // The output is set only after creation succeeds, so any exception leaves it null.
            Output.SetIfNotNull(CreatedParametricTable, cl);
        }

        #endregion
    }
}
