#pragma warning disable 1591

namespace Melmedex.ExternalLoad.Core.Commands
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Utilities;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ExternalLoad.Common.DataModel;

    [Command("DeleteFileData", Exposure = ExposureLevel.Hidden, Namespace = "ExternalLoad")]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadData", "DeleteFileData")]
    public class DeleteFileData : CommandHelper
    {
        [Parameter]
        public DataReference LoadData;

        [Parameter]
        public DataReference FileData;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData)
        {
            var command = new DeleteFileData();
            command.SetLoadData(LoadData);
            command.SetFileData(FileData);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteFileData Create()
        {
            var instance =  new DeleteFileData();
            return instance;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteFileData Create(DataReference LoadData, DataReference FileData)
        {
            var instance =  new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            return instance;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteFileData SetLoadData(DataReference new_LoadData)
        {
            this.LoadData = new_LoadData; _arguments_.Add("LoadData"); 
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteFileData SetFileData(DataReference new_FileData)
        {
            this.FileData = new_FileData; _arguments_.Add("FileData"); 
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
           context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
           return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
           context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
           return context.InvokeAsync(progressMonitor, this);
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
 Removes a data file from the outline
 </summary>"; }
            if (paramName == "LoadData") { return "Reference to the LoadData"; }
            if (paramName == "FileData") { return "Reference to the FileData"; }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { if (_argumentsList_ == null) _argumentsList_ = new List<string>(); return _argumentsList_; } }


        public override void ExecuteCommand(IFullContext context)
        {
            var values = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(context, LoadData, "FilesData");
            if (values == null)
            {
                return;
            }

            var dataContainer = LoadData.Container;
            var element = context.Project.Bind<Melmedex.ExternalLoad.Core.DataModel.ExternalLoadFileData>(FileData);
            if (element != null)
            {
                IDeletable deletable = element;
                deletable.Delete();
            }

            values.Remove(FileData);
            Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(context, LoadData, "FilesData", values);

            var dataObjectContainer = context.Project.GetContainerObject(dataContainer, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            if (dataObjectContainer == null)
            {
                return;
            }

            using (context.ContainerWriteLock(dataContainer))
            {
                dataObjectContainer.DeleteDataObject(element);
                context.Project.SignalModified(dataContainer);
            }

            // Update the setup data object icon
            ExternalDataHelper.UpdateSetupDataObjectIcon(context, this.FileData.Container, null);
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}

#pragma warning restore 1591
