using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.IO;

namespace Melmedex.ForteAddin.Commands
{
    /// <summary>
    /// Launching forte seesin
    /// </summary>
    [Melmedex.Core.Commands.Command("StopRunningSolution")]
    public partial class StopRunningSolution : ICommand
    {
        /// <summary>
        /// The container for the setup component
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            string forteFilePath = "";

            // The project's analysis folder, where the launch runs "Nominal" and waits on its markers.
            forteFilePath = Addin.GetForteSetupDirPath("ForteProject.analysis", context, Container);

            if (Directory.Exists(forteFilePath))
            {
                var parentDirectory = new DirectoryInfo(forteFilePath);

                // GetDirectories matches the name exactly, so this loop runs at most once, and
                // only when a "Nominal" subfolder exists.
                foreach (var dir in parentDirectory.GetDirectories("Nominal"))
                {
                    // The RUNNING marker is looked up in the run's folder; with no marker, no
                    // STOP file is written.
                    var runningfiles = dir.GetFiles("RUNNING");
                    foreach (var runningFile in runningfiles)
                    {

                        var dest = dir.FullName;

                        dest = Path.Combine(dest, "STOP");
                        // Dispose closes the handle at once so the solver can read or delete STOP;
                        // an existing STOP file is truncated to empty.
                        File.Create(dest).Dispose();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Launching forte seesin
    /// </summary>
    [Melmedex.Core.Commands.Command("SendSaveCommandToICE")]
    public partial class SendSaveCommandToICE : ICommand
    {
        /// <summary>
        /// The container for the setup component
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            DataReference setupDataReference = null;
            DataContainerReference container = null;
            setupDataReference = Addin.GetSystemReferenceFromContainerReference(context, Container);
            if (setupDataReference != null)
            {
                container = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(
                setupDataReference,
                "ICE Solver Setup"
                );
            }

            var argumentDictionary = new ArgumentDictionary();
            argumentDictionary.Add("contRef", container);
            // The save runs only when the "ICE Solver Setup" container was found, and Wait blocks
            // until the save finishes.
            if (container != null) context.InvokeAsync("ICEngine.ICESaveBCSettingFile", argumentDictionary).Wait();
        }
    }
}
