namespace Melmedex.DesignXplorer.Queries
{
    using System;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.DataModel;

    /// <summary>
    /// Get the DataReference of a GoodnessOfFit entity associated with a Model.
    /// An exception is thrown if the entity is not found. 
    ///  </summary> 
    /// <example>
    /// <para>
    /// The following example shows how the user can get a GoodnessOfFit.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="RSO")
    ///     responseSurface1 = system1.GetContainer(ComponentName="Response Surface")
    ///     responseSurfaceModel1 = responseSurface1.GetModel()
    ///     gof = responseSurfaceModel1.GetGoodnessOfFit(Name="GoodnessOfFit")
    /// </code>
    /// </example>
    [Query("GetGoodnessOfFit", Namespace = "Parameters", Exposure = ExposureLevel.API)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "GetGoodnessOfFit")]
    public class GetGoodnessOfFitQuery : IQuery
    {
        /// <returns>
        /// The DataReference of the GoodnessOfFit.
        /// </returns>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "goodnessOfFit")]
        public Output<DataReference> GoodnessOfFit;

        /// <param name="Model">
        /// Parent Model.
        /// </param>
        [Parameter]
        public DataReference Model;

        /// <param name="Name">
        /// Name of the GoodnessOfFit.
        /// </param>
        [Parameter]
        public string Name;

        /// <summary>
        /// Execute invocation.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Model is resolved to its evaluation container first, since the GoodnessOfFit
            // entities are looked up there.
            EvaluationContainer responseSurface = Addin.GetEvaluationContainerObject(context, this.Model);
            DataObject dataObject;
            // The lookup key pairs the fixed type "GoodnessOfFit" with the caller's Name, so an
            // entity of another type with the same name is not matched.
            if (responseSurface != null && responseSurface.TryGetDataObject(new TypeNamePair("GoodnessOfFit", this.Name), out dataObject))
            {
                // Returning here is what keeps a successful lookup from falling through to the
                // not-found exception below.
                Output.SetIfNotNull(this.GoodnessOfFit, dataObject.GetDataReference());
                return;
            }
            // Reached when the container is null or holds no GoodnessOfFit with this name, so a
            // missing model and a missing entity give the same error. The message reads
            // this.Model.Name, so a null Model fails here before the message is built.
            throw new System.ArgumentException(Message.Format("GoodnessOfFit {0} not found in Model {1}.", this.Name, this.Model.Name));
        }


    }
}
