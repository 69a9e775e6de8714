using System;
using System.IO;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

using Melmedex.DesignXplorer.DataModel;

using Melmedex.Utilities;

using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Import Verification Point values in the verification table of a Response Surface model from a csv file. 
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can import verification points from a valid csv file. 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     model.ImportVerificationPointsFromFile(FilePath="designs.csv")
    /// </code>
    /// </example>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "ImportVerificationPointsFromFile")]
    [Command("ImportVerificationPointsFromFile", Exposure = ExposureLevel.Level1, Namespace = "Parameters") ]
    public class ImportVerificationPointsFromFileCommand : ICommand
    {
        /// <summary>
        /// The Model
        /// </summary>
        [Parameter]
        public DataReference Model ;

        /// <summary>
        /// The imported file name.
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FileName ;

        /// <summary>
        /// Every check runs before the import starts, so an invalid call leaves the model
        /// untouched.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // An empty string is rejected the same way as null.
            if (string.IsNullOrEmpty(FileName))
            {
                throw new ArgumentNullException(nameof(FileName));
            }

            // The file is checked before the model, so a missing file is reported even when the
            // model reference is also invalid.
            if (!FileSystem.DoesFileExist(FileName))
            {
                throw new ArgumentException(Melmedex.Core.Locale.Message.Format("File {0} does not exist.", FileName), nameof(FileName));
            }

            if (Model == null)
            {
                throw new ArgumentNullException(nameof(Model));
            }
            // TryBind gives null instead of throwing when the reference does not resolve to a
            // response-surface model. The check below turns that into an error.
            DataModel.ResponseSurfaceModelDataObject responseSurfaceModel = context.Project.TryBind<ResponseSurfaceModelDataObject>(Model);
            if (responseSurfaceModel == null)
            {
                throw new ArgumentNullException(nameof(Model), Melmedex.Core.Locale.Message.Format("This command is only applicable to Response Surface model."));
            }

            // Blocks until the import finishes. The point type routes the rows into the
            // verification table. The original Model reference is passed on, not the bound object,
            // which is used only for the type check.
            ImportDataFromFileCommand.InvokeAndWait(context, context.ProgressMonitor, Model, FileName, enumPointTypes.VerificationPoint, false);
        }
    }
}
