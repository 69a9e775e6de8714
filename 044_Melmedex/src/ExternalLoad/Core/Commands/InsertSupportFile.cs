using System;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using System.Collections.Generic;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Inserts a support file to the associated FileData
    /// </summary>
    [Command("InsertSupportFile", Namespace = "ExternalLoad", Exposure = ExposureLevel.Auto)]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "InsertSupportFile")]
    public class InsertSupportFile : CommandHelper
    {
        /// <summary>
        /// Reference to the Setup container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// ExternalLoadFileData reference to add the support file
        /// </summary>
        [Parameter]
        public DataReference FileData;

        /// <summary>
        /// The support file path
        /// </summary>
        [Parameter]
        public string FilePath;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="context">Current Context</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // check if the file path is a valid reference on design point location
            if (CommonHelper.IsPathValidDesignPointLocation(FilePath))
            {
                // get support file
                DataReference supportFiles = FileCommandHelper.InsertSupportFile(context, Container, FilePath);

                // get file data reference
                DataReference fileData = DataModelHelper.GetProperty<DataReference>(context, FileData, "FileDataProperty");

                // get Filedata object
                ExternalLoadFileDataProperty fileDataObj = DataModelHelper.TryBind<ExternalLoadFileDataProperty>(context, fileData);

                // add support file to filedata
                fileDataObj.SupportingFiles.Add(supportFiles);

                // warn if the file path is in the current design point location
                if (CommonHelper.IsPathCurrentDesignPoint(FilePath))
                {
                    // add a warning
                    ErrorHelper.PublishWarningMessage(Message.Format("Please note that it is not recommended to add files from design point working directories."));
                }

            }
            else
            {
                // Notify the user that input file needs to be in a valid design point location
                throw new InvalidOperationException(Message.Format("Unable to select input file from design point location."));
            }

        }

        /// <summary>
        /// Validate Arguments
        /// </summary>
        /// <param name="context">Current Context</param>
        public override void ValidateArguments(IFullContext context)
        {
            //  Validate Container
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
            string containerType = context.Project.GetContainerType(Container);

            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, string FilePath)
        {
            InsertSupportFile command = Create(Container, FileData, FilePath);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static InsertSupportFile Create()
        {
            return new InsertSupportFile();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static InsertSupportFile Create(DataContainerReference Container, DataReference FileData, string FilePath)
        {
            return new InsertSupportFile().SetContainer(Container).SetFileData(FileData).SetFilePath(FilePath);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InsertSupportFile SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InsertSupportFile SetFileData(DataReference new_FileData)
        {
            FileData = new_FileData;
            _arguments_.Add("FileData");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InsertSupportFile SetFilePath(string new_FilePath)
        {
            FilePath = new_FilePath;
            _arguments_.Add("FilePath");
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
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Inserts a support file to the associated FileData\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Reference to the Setup container";
            }
            if (paramName == "FileData")
            {
                return "ExternalLoadFileData reference to add the support file";
            }
            if (paramName == "FilePath")
            {
                return "The support file path";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
