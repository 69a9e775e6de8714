using System;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.Locale;
using Melmedex.DesignModeler.Core.DataModel;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// <para>
    /// The export command exports geometry data in running Geometry Editor to the location specified
    /// in its FilePath argument. The export file CAD format is deduced from the extension of 
    /// FilePath.</para>
    /// <list>
    /// <listheader><term>Available options:</term></listheader>
    /// <item>
    ///     <term>FilePath </term>
    ///     <description> This argument points to the location where the exported file should
    ///                   be saved. The filename extension specifies the export file format
    ///     </description>
    /// </item>
    /// </list>
    /// <list>
    ///  <listheader> <term> The command throws following exception</term></listheader>
    /// <item>
    ///     <term>CommandFailedException</term>
    ///     <description>
    ///         <para>export file format is not supported</para>
    ///         <para>Export file location doesn't exists</para>
    ///         <para>File name contains invalid characters</para>
    ///     </description>
    ///  </item>
    /// <item>
    ///        <term>ApplicationBusyException</term>
    ///        <description>When the editor is busy.</description>
    /// </item>
    /// </list>
    /// </summary>
    /// <example>
    /// <para>Suppose the geometry in the container "Geometry" needs to exported 
    /// to  IGES and STEP formats. 
    /// This can be achieved by the following example.
    /// <code>
    /// geometry1 = GetDataContainer("Geometry")
    /// geometry1.Export(FilePath="C:/Models/geometry1.iges")
    /// geometry1.Export(FilePath=AbsUserPathName("Models/geometry1.step"))
    /// </code>
    /// </para>
    /// </example>
    [Command("Export", Namespace = "DesignModeler", Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Export")]
    public class Export : ICommand
    {
        #region Command Parameters

        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference GeometryContainer;

        /// <summary>
        /// Output file path
        /// </summary>
        [Parameter(SpecType=typeof(FilePathSpec))]
        public string FilePath;

        #endregion Command Parameters

        /// <summary>
        /// All path checks run before the container is bound or the editor is started, so a bad
        /// FilePath never starts a session.
        /// </summary>
        public void Execute(IFullContext context)
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                throw new CommandArgumentException("Export: Filename argument is not valid.");
            }

            // The format is judged only by the path's ending, before the directory or file name
            // are checked.
            if (!IsSupportedExport(FilePath))
                throw new CommandArgumentException("Export: Filename argument is not a supported export type.");

            // A path with no directory part, such as "part.step", fails this check, so FilePath
            // needs a directory.
            if (!Directory.Exists(Path.GetDirectoryName(FilePath)))
            {
                throw new CommandArgumentException("Export : The directory does not exist.");
            }

            string testFileName = Path.GetFileName(FilePath);
            // Only the file name part is checked for invalid characters. The directory part was
            // already tested by Directory.Exists.
            if (testFileName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                throw new CommandArgumentException("Export : Illegal characters in file name.");
            }

            // Get data Container
            DataReference geomDataReference = Addin.GetDataReferenceFromContainer(
                                    containerReference: GeometryContainer,
                                    entityType: "Geometry",
                                    context: context
                                    );

            GeometryDataObject geomDataObj = context.Project.Bind<GeometryDataObject>(geomDataReference);
            Output<string> outGeoFile = new Output<string>();
            // The stored geometry file's suffix shows whether editor geometry exists. Only "AGDB"
            // and "SCDOC" pass, compared exactly and case-sensitively.
            string geomFileName = GetGeometryFileInvoker.InvokeAndWait(context, GeometryContainer, outGeoFile);
            string suffix = Addin.GetFileSuffix(geomFileName);
            if( suffix != "AGDB" && suffix != "SCDOC")
            {
                // error: user needs to launch the editor and create geometry
                StandardMessageEvent messageEvent = new StandardMessageEvent(MessageType.Error,
                                                               "NeedsEditingInDM",
                                                               "DMAddin",
                                                               Message.Format("EditNeededForExporting"),
                                                               Message.Format("EditNeededForExportingDetail"));
                // Publishes and waits for the detailed message before throwing. The exception
                // carries only the short text.
                EventManager.FrameworkInstance.PublishAndWait(messageEvent);
                throw new System.Exception(Message.Format("EditNeededForExporting"));
            }

            // Captured before any launch, so the closing step only shuts down a session this
            // command started and never a user's open editor.
            var editorWasRunning = geomDataObj.IsRunning;
            bool isSCDOCFile = Addin.IsGeometryFileSCDOC(geomFileName);

            if (!editorWasRunning)
                EditGeometry.InvokeAndWait(context, GeometryContainer, false, isSCDOCFile, "");

            // Re-read after the launch attempt. If the editor still is not running, the export is
            // skipped without an error.
            if (geomDataObj.IsRunning)
            {
                geomDataObj.GeometryEditor.Export(FilePath);
            }
            // Reached only when Export returns normally. If Export throws, a session started here
            // stays open.
            if (!editorWasRunning)
                ExitInvoker.InvokeAndWait(context, GeometryContainer);
        }

        /// <summary>
        /// Tells us if this is a valid export that Geometry knows ...
        /// </summary>
        private bool IsSupportedExport(string fileName)
        {
            bool isValid = false;
            // Matching is on the end of the lowercased path, so "Part.STEP" and "part.step" are
            // both accepted.
            string fileNameLowercase = fileName.ToLower();
            if (fileNameLowercase.EndsWith(".x_t"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".xmt_txt"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".x_b"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".xmt_bin"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".anf"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".igs"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".iges"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".stp"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".step"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".xml"))
                isValid = true;
            else if(fileNameLowercase.EndsWith(".mcnp"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".tripoli4"))
                isValid = true;
            else if (fileNameLowercase.EndsWith("model"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".sat"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".avz"))
                isValid = true;
            else if (fileNameLowercase.EndsWith(".amm"))
                isValid = true;
            // False for any ending not listed above. Execute turns that into a
            // CommandArgumentException.
            return isValid;
        }
    }
}
