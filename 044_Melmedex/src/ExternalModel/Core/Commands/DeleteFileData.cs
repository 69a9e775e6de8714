using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalModel.Core.DataModel;
using System.Collections.Generic;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// Removes a data file from the outline
    /// </summary>
    [Command(Namespace = "ExternalModel", Exposure = ExposureLevel.Experimental)]
    [DataEntityMethodForJournaling(
        "Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup",
        "ExternalModelData",
        "DeleteFileData")]
    public class DeleteFileData : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <description>
        /// Reference to the LoadData
        /// </description>
        [Parameter()]
        public DataReference LoadData;
        /// <description>
        /// Reference to the FileData
        /// </description>
        [Parameter()]
        public DataReference FileData;


        /// <summary>
        /// This object should be used with the Newly created Execute function
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        /// <summary>
        /// This object should be used with the Newly created Execute function
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            List<DataReference> loadsFilesData = DataModelHelper.GetProperty<List<DataReference>>(context, LoadData, "FilesData");
            if (loadsFilesData == null) return;
            DataContainerReference containerRef = LoadData.Container;
            var SeBinding = context.Project.Bind<ExternalModelFileData>(FileData);
            (SeBinding as IDeletable)?.Delete();
            loadsFilesData.Remove(FileData);
            DataModelHelper.SetProperty<List<DataReference>>(context, LoadData, "FilesData", loadsFilesData);
            var dobject = context.Project.GetContainerObject(containerRef, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            if (dobject == null) return;
            using (context.ContainerWriteLock(containerRef))
            {
                dobject.DeleteDataObject(SeBinding);
                context.Project.SignalModified(containerRef);
            }
            ExternalModelHelper.UpdateSetupDataObjectIcon(context, dobject.ContainerReference, null);
        }

        /// <summary>
        /// This object should be used with the Newly created Execute function
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            return context.InvokeAsync(instance);
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, instance).Wait();
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            return context.InvokeAsync(progressMonitor, instance);
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, instance).Wait();
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            return context.InvokeAsync(invokeConfiguration, instance);
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, instance).Wait();
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            return CurrentContext.AsCommandContext.InvokeAsync(instance);
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, instance).Wait();
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, instance);
        }

        /// <summary>
        /// Removes a data file from the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, instance).Wait();
        }

        /// <summary>
        /// This is a standard helper method.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteFileData Create()
        {
            return new DeleteFileData();
        }

        /// <summary>
        /// This helper can be used instead of the constructor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteFileData Create(DataReference LoadData, DataReference FileData)
        {
            DeleteFileData instance = new DeleteFileData();
            instance.SetLoadData(LoadData);
            instance.SetFileData(FileData);

            return instance;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteFileData SetLoadData(DataReference new_LoadData)
        {
            this.LoadData = new_LoadData;
            this._arguments_.Add("LoadData");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteFileData SetFileData(DataReference new_FileData)
        {
            this.FileData = new_FileData;
            this._arguments_.Add("FileData");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) return "<summary>\r\n Removes a data file from the outline\r\n </summary>";
            if (paramName == "LoadData") return "Reference to the LoadData";
            if (paramName == "FileData") return "Reference to the FileData";
            return null;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null) _argumentsList_ = new System.Collections.Generic.List<string>();
                return _argumentsList_;
            }
        }
    }
}
