using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.VistaTF.DataModel.Commands
{
    /// <summary>
    /// Imports throughflow correlations data into the Vista TF Setup from an existing throughflow correlations template (.cort) file.
    /// </summary>
    [Command("ImportThroughflowCorrelationsTemplate", Namespace = "Turbo", Exposure = ExposureLevel.Advanced)]
    [DataContainerMethodForJournalingAttribute("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "ImportCorrelationsTemplate")]
    public partial class ImportThroughflowCorrelationsTemplateCommand : ICommand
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
        /// Same flow as the control template command, but for correlations data: the work is handed
        /// to the shared import routine and waited on, so callers see the result on return.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // "CorrelationsTemplate" goes with ".cort"; changing one without the other would pair
            // a template kind with the wrong file type in the shared routine.
            ImportThroughflowTemplateInvoker.InvokeAndWait(context, Container, FilePath, "CorrelationsTemplate", ".cort");
        }
        #endregion
    }
}
