using System;
using System.IO;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;

namespace Melmedex.ExternalLoad.Core.Commands {
    [CommandAttribute("DeleteFileDataOutputDirectory", Exposure = ExposureLevel.Beginner, Namespace = "ExternalLoad")]
    [DataEntityMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadData", "DeleteFileDataOutputDirectory")]
    public class DeleteFileDataOutputDirectory : CommandHelper {
        public static void DeleteDirectory(string directoryPath) {
            string[] files = Directory.GetFiles(directoryPath);
            string[] directories = Directory.GetDirectories(directoryPath);
            foreach(string file in files) {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
            foreach(string directory in directories) {
                DeleteDirectory(directory);
            }
            Directory.Delete(directoryPath, false);
        }

        public override void ExecuteCommand(IFullContext context) {
            try {
                if (Directory.Exists(OutputDirectoryPath)) {
                    DeleteDirectory(OutputDirectoryPath);
                }
            } catch (Exception) {
                throw new UserReadableFailureException(Message.Format("Failed to delete output directory {0}.", OutputDirectoryPath));
            }
        }

        public override void ValidateArguments(IFullContext context) {
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteFileDataOutputDirectory Create() {
            return new DeleteFileDataOutputDirectory();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteFileDataOutputDirectory Create(string OutputDirectoryPath) {
            var command = new DeleteFileDataOutputDirectory();
            command.SetOutputDirectoryPath(OutputDirectoryPath);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteFileDataOutputDirectory SetOutputDirectoryPath(string new_OutputDirectoryPath) {
            OutputDirectoryPath = new_OutputDirectoryPath;
            _arguments_.Add("OutputDirectoryPath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }

        [Parameter]
        public string OutputDirectoryPath;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0) {
                return
                    "<summary>\r\n Cleanup the output directory after a conversion\r\n </summary>";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_ {
            get {
                if (_argumentsList_ == null) {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
