/*
 * Answers whether the editor for a data container is running without its user interface. Execute
 * resolves the container's system reference and throws if there is none. It then gets that
 * system's simulation connection object and writes the answer to the return-value output.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core.Queries
{
    [Query("IsMechanicalEditorRunningInBatchMode", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
    public class IsMechanicalEditorRunningInBatchMode : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<bool> MechanicalEditorRunningInBatchMode;

        #region Query implementation

        /// <see cref="IQuery.Execute"/>
        public void Execute(IQueryContext context)
        {
            Melmedex.Core.DataModel.DataReference systemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);

            if (systemReference == null)
                throw new InvalidOperationException(Message.Format("Unable to get system reference for container {0}.", Container.Name));

            var connectionObject = Addin.GetSimulationConnectionObject(context, systemReference, Container);

            // True only when IsRunning is true and IsRunningUI is false, so a stopped editor gives
            // false whatever IsRunningUI returns.
            MechanicalEditorRunningInBatchMode.Set(connectionObject.IsRunning() && !connectionObject.IsRunningUI());
        }
        #endregion
    }
}
