/*
 * Updates the ICE component. It first runs the refresh command on the same container and waits for
 * it to finish. It then takes a write lock on the container and signals that its outputs have been
 * generated. The context's progress monitor is disposed in a finally block, so it is released even
 * when the refresh or the signalling throws.
 */
using System;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;


namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Update ICE command.
    /// </summary>
    [Command( Namespace = "ICEngine", Name = "UpdateICEComponent" )]
    [DataContainerMethodForJournaling( "Melmedex.ICEngine.Addin:ICEContainer", "Update" )]
    public partial class UpdateICEComponentCommand : ICommand
    {
        /// <summary>The container for the ICE component</summary>
        [Parameter]
        public Core.DataModel.ProjectSystem.DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            IProgressMonitor progressMonitor = context.ProgressMonitor;
            try
            {
                // The refresh runs synchronously, so the signal below fires only after it has
                // finished.
                RefreshICEComponentCommand.InvokeAndWait(context, Container);

                using (context.ContainerWriteLock(Container))
                {
                    DataObjectContainer container = context.Project.GetContainerObject(Container, Addin.key) as DataObjectContainer;

                    container.SignalOutputsGenerated();
                }
            }
            finally
            {
                if (progressMonitor != null)
                    ((IDisposable)progressMonitor).Dispose();
            }
        }
    }
}
