/*
 * Starts a solve for an AQWA setup through the live connection of the model it belongs to. It
 * reads the setup's StableHash and the model's ModelHash, then uses the model hash to find that
 * document's connection manager in the shared CoreAddin dictionary. A solve is requested only when
 * a manager exists and its client is running and connected; otherwise the command returns without
 * doing anything or reporting an error.
 */
using System;
using Melmedex.AQWA.Core;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using System.ComponentModel;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using System.Windows.Threading;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Solve all possible analysees setup under this Model
    /// </summary> 
    [Command(CommandName = "SolveAQWA", Namespace = "AQWA", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [DataContainerMethodForJournalingAttribute("Melmedex.AQWA.CoreAddin:AqwaModel", "Solve")]
    public partial class SolveAQWA : ICommand, ICommandBase
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public DataContainerReference ModelContainer;

        [Parameter(Default = false)]
        public Boolean StaticOnly;

        public void Execute(IFullContext context)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);

            //Get entity from reference            
            DataReference solutionEntity = dataSourceHelper.GetEntity(Container, "AqwaSetup");
            // StableHash identifies which setup the helper is asked to solve.
            string setupStableHash = context.GetProperty<string>(solutionEntity, "StableHash");

            //Get compulsory arguments from the model entity
            DataReference modelEntity = dataSourceHelper.GetEntity(ModelContainer, "AqwaModel");
            string docHash = context.GetProperty<string>(modelEntity, "ModelHash");

            //Get connection mansger from document
            CoreAddin.AddinConnectionManager addinConManager;
            // TryGetValue leaves addinConManager null when no manager is registered under this
            // hash, which the check below handles.
            CoreAddin._addinConMgrDic.TryGetValue(docHash, out addinConManager);


            if (addinConManager != null && addinConManager._AQWAConnection != null && addinConManager._AQWAConnection.IsClientRunningAndConnected())
            {
                // StaticOnly defaults to false, so the solve is unrestricted unless the caller
                // sets it.
                addinConManager._melvirenHelper.Solve(setupStableHash, StaticOnly);
            }
        }
    }
}
