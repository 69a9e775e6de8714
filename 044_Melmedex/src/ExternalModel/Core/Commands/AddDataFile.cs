using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using System;
using System.Collections.Generic;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    ///  Adds a data file to the outline
    /// </summary>
    [Command(Namespace = "ExternalModel", Exposure = ExposureLevel.Experimental)]
    [DataContainerMethodForJournaling(
        "Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup",
        "AddDataFile")]
    public class AddDataFile : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <description>
        /// Reference to the Setup container
        /// </description>
        [Parameter()]
        public DataContainerReference Container;
        /// <description>
        /// The data file path
        /// </description>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FilePath;
        /// <description>
        /// Returns the reference to the FileData object
        /// </description>
        [Parameter(EntityType = "ExternalModelFileData", IsReturnValue = true)]
        public Output<DataReference> FileData;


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

            DataReference loadDataRef = Melmedex.ExternalLoad.Core.Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelData", context, Container);
            List<DataReference> loadFilesList = DataModelHelper.GetProperty<List<DataReference>>(context, loadDataRef, "FilesData");
            int loadCount = loadFilesList.Count;
            if (FileData == null) FileData = new Output<DataReference>();
            var fileData = InsertDataFile.InvokeAndWait(context, Container, loadCount, FilePath);
            FileData.Set(fileData);
        }

        /// <summary>
        /// This object should be used with the Newly created Execute function
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null) throw new ArgumentException("Container cannot be null.");

            var setupType = context.Project.GetContainerType(Container);
            if (!setupType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            context.InvokeAsync(instance);
            return new_FileData;
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, instance).Wait();
            return new_FileData.Get();
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            context.InvokeAsync(progressMonitor, instance);
            return new_FileData;
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, instance).Wait();
            return new_FileData.Get();
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            context.InvokeAsync(invokeConfiguration, instance);
            return new_FileData;
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, instance).Wait();
            return new_FileData.Get();
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            CurrentContext.AsCommandContext.InvokeAsync(instance);
            return new_FileData;
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, instance).Wait();
            return new_FileData.Get();
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, instance);
            return new_FileData;
        }

        /// <summary>
        /// Adds a data file to the outline
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, instance).Wait();
            return new_FileData.Get();
        }

        /// <summary>
        /// This is a standard helper method.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddDataFile Create()
        {
            return new AddDataFile();
        }

        /// <summary>
        /// This helper can be used instead of the constructor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddDataFile Create(DataContainerReference Container, string FilePath)
        {
            AddDataFile instance = new AddDataFile();
            instance.SetContainer(Container);
            instance.SetFilePath(FilePath);
            var new_FileData = new Output<DataReference>();
            instance.SetFileData(new_FileData);

            return instance;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public AddDataFile SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public AddDataFile SetFilePath(string new_FilePath)
        {
            this.FilePath = new_FilePath;
            this._arguments_.Add("FilePath");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public AddDataFile SetFileData(Output<DataReference> new_FileData)
        {
            this.FileData = new_FileData;
            this._arguments_.Add("FileData");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
            if (FileData == null) SetFileData(new Output<DataReference>());
            context.InvokeAsync(this).Wait();
            return FileData.Get();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (FileData == null) SetFileData(new Output<DataReference>());
            context.InvokeAsync(this);
            return FileData;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (FileData == null) SetFileData(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return FileData.Get();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (FileData == null) SetFileData(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return FileData;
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
            if (paramName.Length == 0) return "<summary>\r\n Adds a data file to the outline\r\n </summary>";
            if (paramName == "Container") return "Reference to the Setup container";
            if (paramName == "FilePath") return "The data file path";
            if (paramName == "FileData") return "Returns the reference to the FileData object";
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
