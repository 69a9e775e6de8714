using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Refresh ICE command. The ICE cell takes no sources (its template requires none), so a refresh only
    /// marks the cell refreshed; UpdateICEComponentCommand then signals its outputs.
    /// </summary>
    [Command("RefreshICEComponent", Namespace = "ICEngine")]
    public class RefreshICEComponentCommand : ICommand
    {
        /// <summary>The container for the ICE component</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>The upstream containers that changed (none for the ICE cell)</summary>
        [Parameter(IsOptional = true)]
        public IEnumerable<DataContainerReference> UpstreamList;

        public void Execute(IFullContext context)
        {
            ICUtility.setICESetupComponent(Container);
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container);
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            RefreshICEComponentInvoker.InvokeAndWait(context, Container, null);
        }
    }
}
