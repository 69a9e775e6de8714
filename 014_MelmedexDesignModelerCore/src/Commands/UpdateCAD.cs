using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Core;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignModeler.Core.Commands
{
    [Command("UpdateCAD", Namespace = "DesignModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.External)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "UpdateCAD")]
    public class UpdateCAD : ICommand
    {
        #region Command_arguments_
        [Parameter]
        public DataContainerReference Container;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        #endregion

        #region ICommand_Members
        public void Execute(IFullContext context)
        {
            // Emit signal to check if the editor needs an update.
            Addin.GeometryEditorSignalUpdated(context, Container, true);

            bool needUpdate = Addin.DoesGeometryEditorNeedUpdated(context, Container, true);

            // Update the parameter values and update the CAD file.
            if (needUpdate == true)
            {
                // Get the Data Model reference and Data Model object
                DataReference geometryDataRef = Addin.GetDataReferenceFromContainer(context, Container, DesignModelerConstants.Datanames.Geometry);
                GeometryDataObject geometryDataObject = context.Project.Bind<GeometryDataObject>(geometryDataRef);

                // Check if the geometry is SCDM Geometry.
                bool isSCDMGeometry = geometryDataObject.IsSpaceClaimGeometry;
                // Check if the DM is busy.
                Addin.throwExceptionIfGeometryAppBusy(context, geometryDataRef);

                // Check if the geometry editor is exited out during the simulation.
                bool isEditorRunning = false;
                isEditorRunning = DataModelHelper.GetProperty<bool>(context, geometryDataRef, DesignModelerConstants.Datanames.IsRunning);
                
                // Open the geometry in DM if the editor is not running.
                if (isEditorRunning == false)
                    EditGeometry.InvokeAndWait(context, Container, false, isSCDMGeometry, "");

                // Update the CAD parameters.This should be a synchronous call
                geometryDataObject.GeometryEditor.UpdateCADParameters();

                // Set 'AreParametersOutOfDate' to false.
                DataModelHelper.SetProperty<bool>(context, geometryDataRef, DesignModelerConstants.Datanames.AreParametersOutOfDate, false);

                GetGeometryFileInvoker.InvokeAndWait(context, Container, new Output<string>());

                // Call to Update the time, cellstate & contentHashcode after updating the Geometry CAD file.
                Addin.UpdateTransferData(context, Container);

                // If the editor is not running before updating, shut down the editor.
                if (isEditorRunning == false)
                    ExitInvoker.InvokeAndWait(context, Container);
            }
        }
        #endregion

        #region Generated_code_
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            return context.InvokeAsync(Create(Container));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            context.InvokeAsync(configuration, Create(Container)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            return context.InvokeAsync(progressMonitor, Create(Container));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(configuration, Create(Container)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            return context.InvokeAsync(invokeConfiguration, Create(Container));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateCAD command = Create(Container);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(Create(Container));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            CurrentContext.AsCommandContext.InvokeAsync(configuration, Create(Container)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, Create(Container));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateCAD command = Create(Container);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateCAD Create()
        {
            return new UpdateCAD();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateCAD Create(DataContainerReference Container)
        {
            return new UpdateCAD().SetContainer(Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateCAD SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n <para> The UpdateCAD command updates the geometry component using parameter values from\r\n the Geometry Editor. If the parameters are coming from external CAD systems through attach \r\n features in the editor, then the attach feature is refreshed to update the parameters. \r\n The editor model is re-generated using the updated parameter values. </para>\r\n </summary>";
            if (paramName == "Container")
                return "The container for the DesignModeler geometry";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
        #endregion
    }
}
