using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.Commands
{
    /// <summary> Reset ICE solver setup command. </summary>
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "Reset")]
    [Command(Exposure = Core.DataSpecs.ExposureLevel.Hidden, Name = "ResetICESetupComponent", Namespace = "ICEngine")]
    public class ResetICESetupComponentCommand : ICommand
    {
        /// <summary> The container for the ICE solver setup </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            // A null container makes the reset a no-op.
            if (Container != null)
            {
                DataReference component;
                // Only the first ICESetupData reference is reset, and the result is used without a
                // null check.
                using (context.ContainerReadLock(Container))
                    component = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];

                // 1. Clear parameters
                Addin.clearExistingParameters(context, component, Container);
                // 2. Clear ICE Data
                Addin.clearICESetupFiles(context, component, Container);
                // 3. Reset the ICE Setup Data
                Addin.resetICESetupProperties( context, component, Container);
            }
        }
    }
}
