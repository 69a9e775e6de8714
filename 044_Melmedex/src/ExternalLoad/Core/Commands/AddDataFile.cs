#pragma warning disable 1591

namespace Melmedex.ExternalLoad.Core.Commands
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Utilities;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;

    [Command("AddDataFile", Exposure = ExposureLevel.Hidden, Namespace = "ExternalLoad")]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "AddDataFile")]
    public class AddDataFile : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(SpecType = (typeof(FilePathSpec)))]
        public string FilePath;

        [Parameter(IsReturnValue = true, EntityType = "ExternalLoadFileData")]
        public Output<DataReference> FileData;


        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            context.InvokeAsync(command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            context.InvokeAsync(progressMonitor, command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            context.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
        {
            var command = new AddDataFile();
            command.SetContainer(Container);
            command.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            command.SetFileData(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddDataFile Create()
        {
            var instance =  new AddDataFile();
            return instance;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddDataFile Create(DataContainerReference Container, string FilePath)
        {
            var instance =  new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var result = new Output<DataReference>();
            instance.SetFileData(result);
            return instance;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddDataFile SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container; _arguments_.Add("Container"); 
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddDataFile SetFilePath(string new_FilePath)
        {
            this.FilePath = new_FilePath; _arguments_.Add("FilePath"); 
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddDataFile SetFileData(Output<DataReference> new_FileData)
        {
            this.FileData = new_FileData; _arguments_.Add("FileData"); 
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
           if (FileData == null) { SetFileData(new Output<DataReference>()); }
            context.InvokeAsync(this).Wait();
            return FileData.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
           if (FileData == null) { SetFileData(new Output<DataReference>()); }
            context.InvokeAsync(this);
            return FileData;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
           if (this.FileData == null) { SetFileData(new Output<DataReference>()); }
            context.InvokeAsync(progressMonitor, this).Wait();
            return FileData.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
           if (FileData == null) { SetFileData(new Output<DataReference>()); }
            context.InvokeAsync(progressMonitor, this);
            return FileData;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _argumentsList_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) { return @"<summary>
 Adds a data file to the outline
 </summary>"; }
            if (paramName == "Container") { return "Reference to the Setup container"; }
            if (paramName == "FilePath") { return "The data file path"; }
            if (paramName == "FileData") { return "Returns the reference to the FileData object"; }

            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { if (_argumentsList_ == null) _argumentsList_ = new List<string>(); return _argumentsList_; } }


        public override void ExecuteCommand(IFullContext context)
		{
			if (this.FileData == null)
			{
				this.FileData = new Output<DataReference>();
			}
			DataReference _FileData_Value_raw = InsertDataFile.InvokeAndWait(context, Container, 0, FilePath);	
			this.FileData.Set(_FileData_Value_raw);
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            var type = context.Project.GetContainerType(Container);
            if (!type.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}

#pragma warning restore 1591
