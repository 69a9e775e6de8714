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
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.ExternalLoad.Core.DataModel.DataObjects;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Common;

namespace Melmedex.ExternalLoad.Core.Commands {
    [CommandAttribute("DuplicateFileData", Exposure = ExposureLevel.Internal, Namespace = "ExternalLoad")]
    [DataEntityMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadData", "DuplicateFileData")]
    public class DuplicateFileData : CommandHelper {
        public override void ExecuteCommand(IFullContext context) {
            var fileDataDuplicates = DataModelHelper.GetProperty<List<DataReference>>(context, LoadData, "FilesData");
            if (fileDataDuplicates == null) {
                return;
            }

            var fileData = context.Project.Bind<ExternalLoad.Core.DataModel.ExternalLoadFileData>(FileData);
            if (fileData == null) {
                return;
            }

            var duplicateArgs = new DuplicateArgs(context, null, LoadData.Container, null, null, LoadData.Container);
            ExternalLoad.Core.DataModel.ExternalLoadFileData fileDataDup = (fileData as IDuplicate).DuplicateObject(duplicateArgs) as ExternalLoad.Core.DataModel.ExternalLoadFileData;
            if (fileDataDup == null) {
                return;
            }

            // copied file naming conventions need to be reset
            string fileIdentifier = ExternalDataHelper.GetFileIdentifier(context, fileDataDuplicates);
            DataModelHelper.SetProperty<string>(context, fileDataDup.FileDataProperty, "FileIdentifier", fileIdentifier);

            fileDataDuplicates.Add(fileDataDup.GetDataReference());
            DataModelHelper.SetProperty<List<DataReference>>(context, LoadData, "FilesData", fileDataDuplicates);

            var supportingFiles = CommonHelper.GetSupportingFiles(fileDataDup.FileDataProperty);
            if (supportingFiles.Count > 0) {
                fileIdentifier = ExternalDataHelper.GetFileIdentifier(context, fileDataDuplicates);
                DataModelHelper.SetProperty<string>(context, supportingFiles[0], "FileIdentifier", fileIdentifier);
            }

            var fileDataOutput = context.Project.Bind<ExternalLoadFileDataOutput>(fileDataDup.Output);
            var outputDirectory = FileCommandHelper.GetOutputDirectory(duplicateArgs.Context, fileDataOutput);
            FileCommandHelper.RemapOutputFiles(context, fileDataOutput, outputDirectory, true, fileDataDup.Container.ContainerReference);

            DataContainerReference containerReference = LoadData.Container;
            using (context.ContainerWriteLock(containerReference)) {
                context.Project.SignalModified(containerReference);   
            }
        }

        public override void ValidateArguments(IFullContext context) {
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateFileData Create() {
            return new DuplicateFileData();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateFileData Create(DataReference LoadData, DataReference FileData) {
            var command = new DuplicateFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateFileData SetLoadData(DataReference new_LoadData) {
            LoadData = new_LoadData;
            _arguments_.Add("LoadData");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateFileData SetFileData(DataReference new_FileData) {
            FileData = new_FileData;
            _arguments_.Add("FileData");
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
        public DataReference LoadData;

        [Parameter]
        public DataReference FileData;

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
                    "<summary>\r\n Removes a data file from the outline\r\n </summary>";
            }
            if (paramName == "LoadData") {
                return "Reference to the LoadData";
            }
            if (paramName == "FileData") {
                return "Reference to the FileData";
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
