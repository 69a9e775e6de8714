namespace Melmedex.DesignXplorer.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Utilities;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    /// <summary>
    /// Import Design Point values in a custom Design of Experiments model from a csv file. 
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can import design points from a valid csv file. 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///     model.DOEType = "eDOETYPE_USER"
    ///     model.ImportDesignPointsFromFile(FilePath="designs.csv", ExpandRanges=True)
    /// </code>
    /// </example>
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "ImportDesignPointsFromFile")]
    [Command("ImportDesignPointsFromFile", Namespace="Parameters", Exposure=default(ExposureLevel))]
    public class ImportDesignPointsFromFileCommand : ICommand, ICommandBase
    {
        /// <summary>
        /// The Model
        /// </summary>
        [Parameter()]
        public DataReference Model;

        /// <summary>
        /// The imported file name.
        /// </summary>
        [Parameter(SpecType=typeof(FilePathSpec))]
        public string FileName;

        /// <summary>
        /// If true, the command expands the range of variation of the input parameters based on the imported 
        /// design points. This is done by modifying automatically the upper and lower bounds of the input parameters. 
        /// If false, the design points which are not contained in the actual variation ranges are not imported.
        /// This option is not supported in the context of a DOE for a Six Sigma Analysis.
        /// </summary>
        [Parameter(Default=false, IsOptional=true)]
        public bool ExpandRanges;

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Execute method.
        /// </summary>
        public void Execute(IFullContext context)
        {
            if (string.IsNullOrEmpty(this.FileName))
            {
                throw new ArgumentNullException("FileName");
            }
            
            if (!FileSystem.DoesFileExist(this.FileName))
            {
                throw new ArgumentException(Melmedex.Core.Locale.Message.Format("File {0} does not exist.", new object[] { this.FileName }), "FileName");
            }

            if (this.Model == null)
            {
                throw new ArgumentNullException("Model");
            }

            DataModel.DOEModelDataObject customDOE = (DataModel.DOEModelDataObject)context.Project.TryBind<DataModel.DOEModelDataObject>(this.Model);

            if (customDOE == null || !customDOE.IsCustom(context))
            {
                throw new ArgumentNullException("Model", Melmedex.Core.Locale.Message.Format("This command is only applicable to custom Design of Experiments."));
            }

            ImportDataFromFileCommand.InvokeAndWait(context, context.ProgressMonitor, this.Model, this.FileName, enumPointTypes.DesignPoint, this.ExpandRanges);
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            return context.InvokeAsync(_cmd_);
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            InvokeConfiguration _config_ = new InvokeConfiguration();
            _config_.WillBeWaitedFor = true;
            context.InvokeAsync(_config_, _cmd_).Wait();
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            return context.InvokeAsync(progressMonitor, _cmd_);
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            InvokeConfiguration _config_ = new InvokeConfiguration();
            _config_.WillBeWaitedFor = true;
            _config_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_config_, _cmd_).Wait();
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            return context.InvokeAsync(invokeConfiguration, _cmd_);
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _cmd_).Wait();
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            return CurrentContext.AsCommandContext.InvokeAsync(_cmd_);
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            InvokeConfiguration _config_ = new InvokeConfiguration();
            _config_.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(_config_, _cmd_).Wait();
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _cmd_);
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _cmd_).Wait();
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportDesignPointsFromFileCommand Create()
        {
            return new ImportDesignPointsFromFileCommand();
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportDesignPointsFromFileCommand Create(DataReference Model, string FileName)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            return _cmd_;
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportDesignPointsFromFileCommand Create(DataReference Model, string FileName, bool ExpandRanges)
        {
            ImportDesignPointsFromFileCommand _cmd_ = new ImportDesignPointsFromFileCommand();
            _cmd_.SetModel(Model);
            _cmd_.SetFileName(FileName);
            _cmd_.SetExpandRanges(ExpandRanges);
            return _cmd_;
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportDesignPointsFromFileCommand SetModel(DataReference new_Model)
        {
            this.Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportDesignPointsFromFileCommand SetFileName(string new_FileName)
        {
            this.FileName = new_FileName;
            _arguments_.Add("FileName");
            return this;
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportDesignPointsFromFileCommand SetExpandRanges(bool new_ExpandRanges)
        {
            this.ExpandRanges = new_ExpandRanges;
            _arguments_.Add("ExpandRanges");
            return this;
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Import Design Point values in a custom Design of Experiments model from a csv file. \r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how the user can import design points from a valid csv file. \r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     model = container.GetModel()\r\n     model.DOEType = \"eDOETYPE_USER\"\r\n     model.ImportDesignPointsFromFile(FilePath=\"designs.csv\", ExpandRanges=True)\r\n </code>\r\n </example>";
            }
            if (paramName == "Model")
            {
                return "The Model";
            }
            if (paramName == "FileName")
            {
                return "The imported file name.";
            }
            if (paramName == "ExpandRanges")
            {
                return "If true, the command expands the range of variation of the input parameters based on the imported \r\n design points. This is done by modifying automatically the upper and lower bounds of the input parameters. \r\n If false, the design points which are not contained in the actual variation ranges are not imported.\r\n This option is not supported in the context of a DOE for a Six Sigma Analysis.";
            }
            return null;
        }
    }
}
