using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.DesignXplorer.DataModel;
using IronPython.Runtime;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>Deletes a cell together with its registered files, charts and evaluation container.</summary>
    [Command("DeleteCell", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Export, Namespace = "Parameters")]
    public class DeleteCellCommand : Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase {
        [Parameter()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        public void Execute(Melmedex.Core.Commands.IFullContext context) {
            Melmedex.Utilities.TraceWriter.WriteLine((("***** DeleteCellCommand " + this.Container.ToString()) + ""));
            Addin.DeleteParameterSetDataBaseObserver();
            if ((Addin.SessionManager.Count == 1)) {
                Addin.DeleteDesignSetCacheFile(context.Project, System.String.Empty);
            }
            var chartFeatures = new System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>();
            var system = Addin.GetMetaModelFromContainer(context, this.Container);
            if ((system != null)) {
                using (var readLock = ((Melmedex.Core.Commands.IReadLockContainer)(context)).ContainerReadLock(this.Container)) {
                    var romBuilderContainer = (context.Project.GetContainerObject(this.Container, "DesignXplorer_MagicKey") as Melmedex.DesignXplorer.DataModel.ModelContainer);
                    chartFeatures.AddRange(romBuilderContainer.ChartFeatures);
                }
                var mdo = context.Project.TryBind<Melmedex.DesignXplorer.DataModel.ModelDataObject>(system);
                if ((mdo != null)) {
                    mdo.RemoveFromParametricContext();
                    mdo.RemoveObsoleteLogFile(context);
                }
            }
            // Disassociating and unregistering all registered files (pertains to cells 
            // that are auto-generated or that need methods to produce them).
            DisassociateAndUnregisterFiles(context, this.Container);
            // Deleting evaluation container across cells
            var evaluationContainer = Addin.GetEvaluationContainerObject(context, this.Container.Name);
            if ((evaluationContainer != null)) {
                // Disassociating and unregistering all registered files (pertains to cells 
                // that are auto-generated or that need methods to produce them).
                DisassociateAndUnregisterFiles(context, evaluationContainer.ContainerReference);
                if ((system != null)) {
                    chartFeatures.AddRange(evaluationContainer.ChartFeatures);
                    DeleteChartCommand.InvokeAndWait(context, system, chartFeatures);
                }
                context.Project.RemoveContainer(evaluationContainer.ContainerReference, context);
            }
        }

        private static void DisassociateAndUnregisterFiles(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerReference) {
            var registeredFiles = GetFilesForContainerQuery.InvokeAndWait(context, containerReference);
            foreach (System.Object item in registeredFiles) {
                var fileReference = ((Melmedex.Core.DataModel.DataReference)(item));
                Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, fileReference, containerReference);
                System.Collections.Generic.List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> containerAssociations;
                using (var readLock = ((Melmedex.Core.Commands.IReadLockContainer)(context)).ContainerReadLock(fileReference.Container)) {
                    containerAssociations = (System.Collections.Generic.List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>)(context.Project.GetProperty(fileReference, "ContainerAssociations"));
                }
                if ((((containerAssociations == null) || (containerAssociations.Count == 0)))) {
                    Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, fileReference, true, true);
                }
            }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            var __configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            __configuration.WillBeWaitedFor = true;
            context.InvokeAsync(__configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            var __configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            __configuration.WillBeWaitedFor = true;
            __configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(__configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            var __configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            __configuration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(__configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.DesignXplorer.Commands.DeleteCellCommand Create() {
            return new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.DesignXplorer.Commands.DeleteCellCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteCellCommand();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.DesignXplorer.Commands.DeleteCellCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container) {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if ((paramName == "Container")) {
                return "";
            }
            else {
                System.Object temp = null;
                return ((string)(temp));
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                if ((this._argumentsList_ == null)) {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
