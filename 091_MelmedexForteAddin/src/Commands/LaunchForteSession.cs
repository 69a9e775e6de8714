/*
 * Checks whether a Forte session for the given container is already running and, if not, signals
 * the project that the container was refreshed and its outputs were generated.
 */
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.IO;
using Melmedex.Core.ProgressMonitoring;
using System.ComponentModel;

namespace Melmedex.ForteAddin.Commands
{
    [Command("LaunchForteSession")]
    [CommandDocumentation("Launching forte seesin")]
    public partial class LaunchForteSession : ICommand
    {
        /// <summary>
        /// Container whose setup data is read and on which both locks in Execute are taken.
        /// </summary>
        [Parameter]
        [ParameterDocumentation("The container for the setup component")]
        public DataContainerReference Container;


        public void Execute(IFullContext context)
        {
            DataReference forteSetupData;
            using (((IReadLockContainer)context).ContainerReadLock(Container))
            {
                // Takes the first reference of type ForteSetupData, so the container is expected
                // to hold at least one.
                forteSetupData = context.Project.GetDataReferencesByType(Container, "ForteSetupData")[0];
            }

            bool isSavedSessionRunning = (bool)GetEntityPropertyQuery.InvokeAndWait((IQueryContext)context, forteSetupData, "IsSavedProject");
            var ftsimFile = "";
            ftsimFile = Addin.GetForteSetupDirPath("ForteProject.ftsim", context: context, lForteSetup: Container);


            var Port = (int)GetEntityPropertyQuery.InvokeAndWait((IQueryContext)context, forteSetupData, "Portid");

            // Signalling is skipped only when both hold; a missing project file or an inactive
            // port falls through to the refresh.
            if (File.Exists(ftsimFile) && Addin.IsPortActive(portid: Port, projectPath: ftsimFile))
            {
                return;
            }



            // The write lock is taken on the same container the signals refer to.
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container);
                context.Project.SignalOutputsGenerated(Container);
            }



        }
    }
}
