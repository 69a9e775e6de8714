/*
 * Command that, for the setup container in contRef, runs four ICUtility steps in a fixed order:
 * set the setup component, set valve-event time steps, set time steps for each injection in
 * nameToInjectionDescpt, then build the time-step profile.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// This command will send save bc setting file
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "ICESetDefaultTimeSteps")]
    [Command(Name = "ICESetDefaultTimeSteps", Namespace = "ICEngine", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public partial class ICESetDefaultTimeSteps : ICommand
    {
        [Parameter]
        public DataContainerReference contRef;
        [Parameter]
        public Dictionary<string, string> nameToInjectionDescpt;
        /// <summary>
        /// Implements the execution logic of the command
        /// </summary>
        public void Execute(IFullContext context)
        {
            ICUtility.setICESetupComponent(contRef);
            ICUtility.SetTimpeStepsForValveEvents();
            ICUtility.SetTimeStepsForAllInjections(nameToInjectionDescpt);
            ICUtility.ForgeTimeStepProfile();
        }
    }
}
