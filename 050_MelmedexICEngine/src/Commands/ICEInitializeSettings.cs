/*
 * Records contRef as the IC setup component, then initialises defaults for whichever solver
 * ICUtility reports. ICEMCFD gets ICUtility's solver-setting defaults, and every other solver type
 * gets Forte variables built from the container and context.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ICEngine.Data;

namespace Melmedex.ICEngine.Commands
{
    [Command("ICEInitializeSettings", Namespace = "ICEngine", Exposure = ExposureLevel.NotPublic)]
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "ICEInitializeSettings")]
    public partial class ICEInitializeSettings : ICommand
    {
        [Parameter]
        public DataContainerReference contRef;

        /// <summary>
        /// This command will send save bc setting file
        /// </summary>
        public void Execute(IFullContext context)
        {
            // This is set first, before the solver type is read and the defaults are initialised.
            ICUtility.setICESetupComponent(contRef);
            if (ICUtility.getsolverType() == solverType.ICEMCFD)
            {
                ICUtility.InitializedefaultsSolverSetting();
            }
            else
            {
                ForteSetup.InitializeForteVariables(contRef, context);
            }
        }
    }
}
