using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Controls;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.Application;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Utilities;
using System.IO;
using Melmedex.Core.Automation.Commands;
using Melmedex.Core.Automation.Commands.ControlTypes;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Automation.ResultTypes;
using Melmedex.ICEngine.Interfaces;
using Melmedex.ICEngine.Remoting;
using System.ComponentModel;
using Melmedex.Core.Automation.Commands.DataModelImplementations;
using PropertyEditor = Melmedex.Core.Automation.Commands.ControlTypes.PropertyEditor;

namespace Melmedex.ForteAddin.Commands
{
    [Command("LaunchForteSession")]
    [CommandDocumentation("Launching forte seesin")]
    public partial class LaunchForteSession : ICommand
    {
        [Parameter]
        [ParameterDocumentation("The container for the setup component")]
        public DataContainerReference Container;


        /// <summary>
        /// Returns early, leaving the container untouched, when the saved project file exists and
        /// its session answers on the stored port; otherwise the container is signalled refreshed
        /// and outputs generated.
        /// </summary>
        public void Execute(IFullContext context)
        {
            DataReference forteSetupData;
            using (((IReadLockContainer)context).ContainerReadLock(Container))
            {
                // Takes the first ForteSetupData reference only; an empty result throws here,
                // inside the read lock.
                forteSetupData = context.Project.GetDataReferencesByType(Container, "ForteSetupData")[0];
            }

            bool isSavedSessionRunning = (bool)GetEntityPropertyQuery.InvokeAndWait((IQueryContext)context, forteSetupData, "IsSavedProject");
            var ftsimFile = "";
            ftsimFile = Addin.GetForteSetupDirPath("ForteProject.ftsim", context: context, Container: Container);


            // Port is read from the setup entity's Portid property; the cast throws if the query
            // does not return an int.
            var Port = (int)GetEntityPropertyQuery.InvokeAndWait((IQueryContext)context, forteSetupData, "Portid");

            // File.Exists is checked first, so the port probe only runs when the .ftsim file is
            // present.
            if (File.Exists(ftsimFile) && Addin.IsPortActive(port: Port, ftsimPath: ftsimFile))
            {
                return;
            }



            // Both signals are raised under one write lock, so no reader sees the container
            // refreshed without outputs generated.
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container);
                context.Project.SignalOutputsGenerated(Container);
            }



        }
    }
}
