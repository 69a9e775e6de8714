using System.CodeDom.Compiler;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.Utilities;

using Melmedex.VistaTF.DataModel;

namespace Melmedex.VistaTF.DataModel.Commands
{
    /// <summary>
    /// <para>
    ///  Imports throughflow aerodynamic data into the Vista TF Setup from an existing throughflow aero template (.aert) file.
    /// </para>
    ///  
    /// </summary>
    [Command("ImportThroughflowAeroTemplate", Namespace = "Turbo", Exposure = ExposureLevel.NotExposed)]
    [DataContainerMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "ImportAeroTemplate")]
    public partial class ImportThroughflowAeroTemplateCommand : ICommand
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

        #region Implementation
        /// <summary>
        /// Hands the work to the shared template import, passing the "AeroTemplate" template kind
        /// and the ".aert" extension that selects this file type.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The cast assumes the full context also implements the protected context interface;
            // if it does not, the cast throws InvalidCastException.
            ImportThroughflowTemplateInvoker.InvokeAndWait((IProtectedContext)context, Container, FilePath, "AeroTemplate", ".aert");
        }
        #endregion
    }
}
