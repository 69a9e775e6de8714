using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignModeler.Core.DataModel;

using Melmedex.ParameterManager.Queries;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// RenameDMParameter Command: Propagates a geometry editor parameter change through the Addin and to the Project Schematic
    /// </summary>
    [Command("ParameterSetComment", Namespace = "DesignModeler", Exposure = ExposureLevel.IPC)]
    [DataEntityMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Geometry", "ParameterSetComment")]
    public class ParameterSetComment : ICommand
    {
        /// <summary>
        /// Geometry Data Reference
        /// </summary>
        [Parameter]
        public DataReference GeometryDataRef;

        /// <summary>
        /// Name of the Parameter
        /// </summary>
        [Parameter]
        public string ParameterName;

        /// <summary>
        /// Value of Parameter
        /// </summary>
        [Parameter]
        public string Comment;
        /// <summary>
        /// Sets Comment of the given parameter to the given Value.
        /// </summary>
        /// <param name="context">Command Context <see cref="IFullContext"/>.</param>
        public void Execute(IFullContext context)
        {
            DataReferenceSet allParameters;
            try
            {
                // The catch rethrows unchanged, so any query failure propagates to the caller.
                allParameters = GetAllParametersForContainerQuery.InvokeAndWait(GeometryDataRef.Container);
            }
            catch (Exception)
            {
                throw;
            }

            // Matches on the parameter's "DisplayText" property, not its internal name, so the
            // lookup depends on the label shown to users.
            var paramList = allParameters.Where(parameter => GetEntityPropertyQuery.InvokeAndWait(parameter, "DisplayText") as string == ParameterName).ToList();
            // Zero matches or several parameters sharing the same display text both end the
            // command without a change or an error.
            if (paramList.Count != 1)
            {
                return;
            }
            DataReference param = paramList[0];
            // The lock is taken on the parameter's own container, which may differ from the
            // geometry container passed in.
            DataContainerReference parentContainer = param.Container;
            // The write lock is held only for the property update and is released when the using
            // block exits, even if SetProperty throws.
            using (context.ContainerWriteLock(parentContainer))
            {
                context.Project.SetProperty(param, "Description", Comment);
            }
        }
    }
    
}
