using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.DesignXplorer.DataModel;
using IronPython.Runtime;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>Deletes a ROM builder cell and removes its snapshot folder once it is empty.</summary>
    [Command("DeleteRomBuilderCell", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Export, Namespace = "Parameters")]
    public class DeleteRomBuilderCellCommand : Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase {
        [Parameter()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        public void Execute(Melmedex.Core.Commands.IFullContext context) {
            Melmedex.Utilities.TraceWriter.WriteLine((("***** DeleteRomBuilderCellCommand " + this.Container.ToString()) + ""));
            DeleteCellCommand.InvokeAndWait(context, Container);
            // Delete the ROMBuilderSnapshot folder
            var snapshotFolder = RomBuilderUtilities.GetSnapshotPath(context, Container);
            UnregisterDirectoryCommand.InvokeAndWait(context, snapshotFolder, true, true);
            if (!(System.Linq.Enumerable.Any(System.IO.Directory.EnumerateFileSystemEntries(snapshotFolder)))) {
                System.IO.Directory.Delete(snapshotFolder);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            var __configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            __configuration.WillBeWaitedFor = true;
            context.InvokeAsync(__configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            var __configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            __configuration.WillBeWaitedFor = true;
            __configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(__configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            var __configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            __configuration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(__configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand Create() {
            return new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.DesignXplorer.Commands.DeleteRomBuilderCellCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container) {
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
