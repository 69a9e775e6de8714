using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.VistaTF.DataModel.Commands
{
    /// <summary>
    /// Imports throughflow control data into the Vista TF Setup from an existing throughflow control template (.cont) file.
    /// </summary>
    [Command("ImportThroughflowControlTemplate", Namespace = "Turbo", Exposure = ExposureLevel.Advanced)]
    [DataContainerMethodForJournalingAttribute("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "ImportControlTemplate")]
    public partial class ImportThroughflowControlTemplateCommand : ICommand
    {
        /// <summary>
        /// Command argument containing the Project Item Container that the project item will be added to.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Path of the file to be imported.
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FilePath;

        #region ICommand Members

        /// <summary>
        /// Runs the import synchronously through the shared template import command, so the control
        /// data is in place when this command returns. The container and path are passed through
        /// unchanged.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The template kind "ControlTemplate" and the ".cont" extension are passed together
            // and must stay matched; the correlations command uses its own pair for the same
            // shared routine.
            ImportThroughflowTemplateInvoker.InvokeAndWait(context, Container, FilePath, "ControlTemplate", ".cont");
        }
        #endregion
    }
}
