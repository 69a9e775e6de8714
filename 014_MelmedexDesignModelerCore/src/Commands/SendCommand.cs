/*
 * Runs a script string through the geometry editor of a project's geometry data object. Execute
 * resolves the "Geometry" reference from the given container and checks the language. It then
 * opens a SendScriptDisposer scope, which makes sure an editor is running. Inside that scope it
 * writes the script to a temporary file and has the bound GeometryDataObject's editor run it. The
 * disposer closes the editor again only if it was the one that opened it.
 */
using System;
using System.IO;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignModeler.Core.DataModel;

namespace Melmedex.DesignModeler.Core.Commands
{
    [Command("SendCommand", Namespace = "DesignModeler", Exposure = ExposureLevel.Library)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "SendCommand")]
    public class SendCommand : ICommand
    {
        [Parameter] public DataContainerReference GeometryContainer;
        [Parameter] public string Command;
        [Parameter(IsOptional = true, Default = "Javascript")] public string Language;

        public void Execute(IFullContext context)
        {
            DataReference geometryDataObjectRef = Addin.GetDataReferenceFromContainer(context, GeometryContainer, "Geometry");

            // The check runs before the disposer is created, so an unsupported language never
            // starts the editor; the comparison is case-sensitive, so "python" is rejected.
            if (Language != "Javascript" && Language != "Python")
                throw new CommandArgumentException(Message.Format("The language '{0}' is not supported. Only 'Javascript' or 'Python' are supported.", new object[] { Language }));

            using (new SendScriptDisposer(context, geometryDataObjectRef))
            {
                string extension=".js";
                if (Language == "Python")
                    extension = ".py";

                // A fresh GUID name keeps separate sends from overwriting each other, e.g.
                // "<tempdir>/<guid>.py" for Python.
                string tempFile = context.Project.FileManager.GetProjectTemporaryDirectoryPath() + Path.DirectorySeparatorChar + Guid.NewGuid() + extension;
                File.WriteAllText(tempFile,Command);

                GeometryDataObject geometryDataObject = context.Project.Bind<GeometryDataObject>(geometryDataObjectRef);
                geometryDataObject.GeometryEditor.RunScript(tempFile, true);

                File.Delete(tempFile);
            }
        }
    }

    class SendScriptDisposer : IDisposable
    {
        DataReference _geometryDataObjectRef;
        IFullContext _context;
        /// <summary>
        /// Set only when the constructor started the editor, so an editor that was already open
        /// stays open after the command.
        /// </summary>
        private bool _closeEditor = false;

        public SendScriptDisposer(IFullContext context, DataReference geomDataObjRef)
        {
            _geometryDataObjectRef = geomDataObjRef;
            _context = context;

            bool isRunning = DataModelHelper.GetProperty<bool>(_context, _geometryDataObjectRef, "IsRunning");
            bool usingSC = DataModelHelper.GetProperty<bool>(_context, _geometryDataObjectRef, "IsSpaceClaimGeometry");

            // If the editor is already running it is reused after the busy check; otherwise it is
            // started and waited for.
            if (isRunning)
            {
                Addin.throwExceptionIfGeometryAppBusy(_context, _geometryDataObjectRef);
            }
            else
            {
                EditGeometry.InvokeAndWait(_context, _geometryDataObjectRef.Container, false, usingSC, string.Empty);
                _closeEditor = true;
            }
        }

        public void Dispose()
        {
            bool isRunning = DataModelHelper.GetProperty<bool>(_context, _geometryDataObjectRef, "IsRunning");
            // IsRunning is read again because the editor may already have closed during the
            // script, in which case no exit is invoked.
            if (isRunning && _closeEditor)
            {
                ExitInvoker.InvokeAndWait(_context, _geometryDataObjectRef.Container);
            }
        }
    }
}
