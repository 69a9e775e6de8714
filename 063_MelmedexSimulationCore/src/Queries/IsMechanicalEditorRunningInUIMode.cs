/*
 * Answers whether the editor for a data container is running with its user interface. It follows
 * the same steps as the batch-mode query: resolve the system reference, throw if it is absent, get
 * the simulation connection object, then set the output.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core.Queries
{
    [Query("IsMechanicalEditorRunningInUIMode", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
    public class IsMechanicalEditorRunningInUIMode : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<bool> MechanicalEditorRunningInUIMode;

        #region Query implementation

        /// <see cref="IQuery.Execute"/>
        public void Execute(IQueryContext context)
        {
            Melmedex.Core.DataModel.DataReference systemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);

            if (systemReference == null)
                throw new InvalidOperationException(Message.Format("Unable to get system reference for container {0}.", Container.Name));

            var connectionObject = Addin.GetSimulationConnectionObject(context, systemReference, Container);

            // Unlike the batch-mode query, this does not check IsRunning; the result is
            // IsRunningUI alone.
            MechanicalEditorRunningInUIMode.Set(connectionObject.IsRunningUI());
        }
        #endregion
    }
}
