using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.MetaModelManager;


namespace Melmedex.DesignXplorer.Commands {
    /// <summary>
    /// Export a Response Surface as a DesignXplorer Reduced Order Model database.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can export a Response Surface as DesignXplorer Reduced Order Model database. 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     model.Export(FilePath="C:\Temp\KrigingROM.dxrs")
    /// </code>
    /// </example>
    [Command("Export", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Automation)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "Export")]
    public partial class ExportROMCommand : ICommand {

        [Parameter()]
        public DataReference Model;

        /// <summary>
        /// The Path to the DesignXplorer Reduced Order Model database to export.
        /// </summary>
        [Parameter(SpecType = typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string FilePath;

        /// <summary>
        /// Exports only a solved response surface and registers the written file as a recent file.
        /// </summary>
        public void Execute(IFullContext context) {
            if (String.IsNullOrEmpty(FilePath))
                throw new ArgumentNullException("FilePath");

            // Resolves a relative path against the current directory so the export and the recent
            // files entry name the same absolute file.
            string file_path = System.IO.Path.GetFullPath(FilePath);

            IDXMetaModel mm;
            // The read lock keeps the container from changing between the status check and the
            // export, so the status that was checked still holds when the file is written.
            using (context.ContainerReadLock(Model.Container)) {
                mm = context.Project.Bind<IDXMetaModel>(Model);

                // enforce a few verification...
                //
                // solve status should be "Passed"
                if (mm.SolveStatus != enumMMSolveStatus.Passed)
                    throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("The Response Surface must be up-to-date to be exported."));

                Addin.SessionManager.Export(file_path, mm);
            }

            // Runs only after the export returns without throwing, so a failed export never adds a
            // recent file entry.
            RecentlyUsedFilesManager.AddFile(file_path, "DesignXplorerROMFileType");
        }
    }
}
