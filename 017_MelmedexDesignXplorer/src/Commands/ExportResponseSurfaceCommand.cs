/*
 * Exports an up-to-date response surface model to a file in a requested format and, for FMU,
 * packages the exported pieces into a zip archive. Execute checks the path, binds the model and
 * requires it to be solved. It checks the model's fitting type against the format and normalizes
 * format aliases. It then hands the directory and base name split from FilePath to the model's
 * adapted metamodel. For FMU, BuildFMUArchive gathers the loose output and platform libraries into
 * resources and binaries folders, zips them, and removes the loose copies. Last, when data
 * collection is on and the task runs locally, a usage counter is incremented.
 */
using System;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melmedex.Utilities.Archives;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Exports a response surface as a file with the specified file format.
    /// Supported format : VHDL, FMU, DXROM
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to generate a vhdl file based on an existing and up-to-date response surface model.
    /// </para>
    /// <code>
    ///     system = GetSystem(Name="RSR")
    ///     container=system.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     model.ExportResponseSurface(FilePath="C:\\DX_responseSurface.vhd", FileFormat="VHDL")
    /// </code>
    /// </example>
    /// /// <example>
    /// <para>
    /// The following example shows how to generate a FMU (standard version 1.0) file based on an existing and up-to-date response surface model.
    /// </para>
    /// <code>
    ///     system = GetSystem(Name="RSR")
    ///     container=system.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     model.ExportResponseSurface(FilePath="C:\\DX_responseSurface.fmu", FileFormat="FMU",Version=1.0)
    /// </code>
    /// </example>
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "ExportResponseSurface")]
    [Command("ExportResponseSurface", Namespace = "Parameters", Exposure = ExposureLevel.ApiForCodeGeneration)]
    public partial class ExportResponseSurfaceCommand : ICommand
    {
        /// <summary>
        /// The model owning the response surface to export.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference Model;
        /// <summary>
        /// The path to the file to write.
        /// </summary>
        [Parameter(SpecType = typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string FilePath;
        /// <summary>
        /// The format of the file to write.
        /// The available languages are : { VHDL, FMU, DXROM }
        /// </summary>
        [Parameter]
        public string FileFormat;
        /// <summary>
        /// The format version of the file to write.
        /// </summary>
        [Parameter(IsOptional=true, Default=1.0)]
        public double Version;
        /// <summary>
        /// Invocation of the command
        /// </summary>
        public void Execute(IFullContext context)
        {
            ExportCommandBaseClass.CheckFilePath(this.FilePath);

            // Export receives the directory and the base name separately, so any extension in
            // FilePath is dropped: C:\\DX_responseSurface.vhd becomes directory C:\\ and name
            // DX_responseSurface.
            string file_name = System.IO.Path.GetFileNameWithoutExtension(this.FilePath);
            string file_path = System.IO.Path.GetDirectoryName(this.FilePath);

            ResponseSurfaceModelDataObject model = context.Project.TryBind<ResponseSurfaceModelDataObject>(this.Model);
            // A reference that does not bind to a response surface model gives null and is
            // reported as a missing Model argument.
            if (model == null)
            {
                throw new ArgumentNullException("Model");
            }
            // Only the ssUpdated status passes; any other solve status stops the export before
            // anything is written.
            if (model.SolveStatus != enumMMSolveStatus.ssUpdated)
            {
                throw new ArgumentException(Melmedex.Core.Locale.Message.Format("The Response Surface must be up-to-date to be exported."));
            }
            // The fitting type is read through a property query on the reference, not from the
            // bound object, and decides which formats are allowed below.
            enumFittingType fitting_type = (enumFittingType)GetEntityPropertyQuery.InvokeAndWait(context, this.Model, "FittingType");
            // Matching is exact and case-sensitive; an unlisted format falls to the default branch
            // and reaches Export unchanged, with no fitting-type check.
            switch (this.FileFormat)
            {
                // VHDL and VHDLAMS are accepted only for standard and kernel model fittings.
                case "VHDL":
                case "VHDLAMS":
                    switch (fitting_type)
                    {
                        case enumFittingType.ftStandard:
                        case enumFittingType.ftKernelModel:
                            break;
                        default:
                            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("VHDL-AMS language is not supported for this response surface."), "Model");
                    }
                    // This assigns the command's own field, so the later Export call and FMU test
                    // see the normalized name instead of the alias.
                    FileFormat = "VHDL";
                    break;
                // FMU allows four fitting types and keeps its name, which is what triggers the
                // archive step after Export.
                case "FMU":
                    switch (fitting_type)
                    {
                        case enumFittingType.ftStandard:
                        case enumFittingType.ftKernelModel:
                        case enumFittingType.ftMultiRSM:
                        case enumFittingType.ftSparseGridInterpolation:
                            break;
                        default:
                            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("FMU is not supported for this response surface."), "Model");
                    }
                    break;
                case "DXROM":
                case "DXROMDatabase":
                    switch (fitting_type)
                    {
                        case enumFittingType.ftStandard:
                        case enumFittingType.ftKernelModel:
                        case enumFittingType.ftMultiRSM:
                        case enumFittingType.ftSparseGridInterpolation:
                            break;
                        default:
                            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("DXROM is not supported for this response surface."), "Model");
                    }
                    // DXROMDatabase is rewritten to DXROM, as VHDLAMS is to VHDL.
                    FileFormat = "DXROM";
                    break;
                default:
                    break;
            }

            IDXMetaModel FMA = model.AdaptedObject;
            // Version is passed as given, 1.0 when the caller omits it.
            FMA.Export(file_path, file_name, this.FileFormat, this.Version);

            if (this.FileFormat == "FMU")
            {
                BuildFMUArchive(file_path, file_name);
            }

            // Counting is skipped unless the service asks for data and the work is not running
            // remotely.
            if (context.ApipService.ShouldCollectData && !BackgroundTaskDataObject.UseRemote(context))
            {
                try
                {
                    // The reference is bound again as a general ModelDataObject to build the
                    // counter key from its key type and model id.
                    ModelDataObject modelInstance = context.Project.TryBind<ModelDataObject>(this.Model);
                    string key = DataKeys.BuildDesignXplorerKey(modelInstance.KeyTypeSpec(), Singleton<DataAccumulator>.Instance.GetModelID(modelInstance), "ExportResponseSurfaceCount");
                    Singleton<DataAccumulator>.Instance.IncrementCounter(key, 1);
                }
                catch (Exception e)
                {
                    // Any failure while counting is only traced, so the export that already
                    // happened still counts as successful.
                    TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", e.Message);
                }
            }
        }
        /// <summary>
        /// Relies on Export having left modelDescription.xml, License.txt and data.dxrom in
        /// directory; the copy and archive steps use these exact names.
        /// </summary>
        private static void BuildFMUArchive(string directory, string fileName)
        {
            string platform, dll_name, src_name, dest_name;
            // The platform sets the binaries subfolder and library names; on Unix the source
            // library has a lib prefix that the copied name drops.
            if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                platform = "linux64";
                dll_name = "libDXROM.so";
                src_name = "libDXFMUVersion1.so";
                dest_name = "DXFMUVersion1.so";
            }
            else
            {
                platform = "win64";
                dll_name = "DXROM.dll";
                src_name = "DXFMUVersion1.dll";
                dest_name = "DXFMUVersion1.dll";
            }
            char separatorChar = Path.DirectorySeparatorChar;
            // GetDirectoryName on a path ending in a separator returns that path without the
            // separator, e.g. out/resources/ gives out/resources.
            string resources = Path.GetDirectoryName(directory + separatorChar + "resources" + separatorChar);
            string binaries = Path.GetDirectoryName(directory + separatorChar + "binaries" + separatorChar + platform + separatorChar);

            // The folders are created only if absent, so a leftover folder from an earlier run is
            // reused.
            if (!Directory.Exists(resources))
            {
                Directory.CreateDirectory(resources);
            }
            if (!Directory.Exists(binaries))
            {
                Directory.CreateDirectory(binaries);
            }

            string bin_dir = ApplicationConfiguration.DefaultConfiguration.GetModuleBinDir("Addins" + separatorChar + "DesignXplorer");

            string sourceFileName = Path.Combine(bin_dir, dll_name);
            string destFileName = Path.Combine(binaries, dll_name);

            // Overwrite is true so a repeated export replaces libraries already in the binaries
            // folder.
            File.Copy(sourceFileName, destFileName, true);

            sourceFileName = Path.Combine(bin_dir, src_name);
            destFileName = Path.Combine(binaries, dest_name);

            File.Copy(sourceFileName, destFileName, true);

            // The data file is copied, not moved, into resources; the loose original is deleted
            // after zipping.
            sourceFileName = Path.Combine(directory, "data.dxrom");
            destFileName = Path.Combine(resources, "data.dxrom");

            File.Copy(sourceFileName, destFileName, true);

            // The archive holds the two loose files at the top and the resources and binaries
            // trees beneath.
            FileSet filesToZip = new FileSet(false);
            filesToZip.AddFile(Path.Combine(directory, "modelDescription.xml"));
            filesToZip.AddFile(Path.Combine(directory, "License.txt"));
            filesToZip.AddDirectory(resources);
            filesToZip.AddDirectory(binaries);

            // The archive takes the base name from FilePath plus .fmu in the same directory, e.g.
            // DX_responseSurface.fmu.
            FileInfo fileInfo = new FileInfo(Path.Combine(directory, fileName + ".fmu"));

            ZipArchiver FMUarchive = new ZipArchiver();
            FMUarchive.BaseDirectory = directory;
            FMUarchive.Files = filesToZip;
            FMUarchive.ArchiveFile = fileInfo;
            // The level is stored on the archiver and also passed directly to Compress.
            FMUarchive.CompressionLevel = 5;
            FMUarchive.IncludeEmptyDirectories = false;

            FMUarchive.Compress(FMUarchive.CompressionLevel);

            // The loose files removed here were written by Export; only the .fmu remains
            // afterwards.
            File.Delete(Path.Combine(directory, "modelDescription.xml"));
            File.Delete(Path.Combine(directory, "License.txt"));
            File.Delete(Path.Combine(directory, "data.dxrom"));

            // The whole binaries folder is removed, not just the platform subfolder, and both
            // deletions are recursive, taking any other contents with them.
            string[] directories = { resources, Path.GetDirectoryName(directory + separatorChar + "binaries" + separatorChar) };
            foreach (string dir in directories)
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
