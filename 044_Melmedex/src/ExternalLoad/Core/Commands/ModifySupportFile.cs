namespace Melmedex.ExternalLoad.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Commands;
    using Melmedex.ExternalLoad.Core;
    using Melmedex.ExternalLoad.Core.DataModel;
    using System.IO;
    using Melmedex.Core.Locale;
    using Melmedex.Core.DataModel;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    
    
    /// <summary>
    ///  Updates a support file to the associated FileData
    /// </summary>

    [DataContainerMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ModifySupportFile")]
    [CommandAttribute("ModifySupportFile", Namespace="ExternalLoad", Exposure = default(Melmedex.Core.DataSpecs.ExposureLevel))]
    public class ModifySupportFile : CommandHelper
    {
        /// <summary> 
        /// Reference to the Setup container
        /// </summary> 

        [ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;


        /// <summary> 
        /// ExternalLoadFileData reference to add the support file
        /// </summary> 

        [ParameterAttribute()]
        public DataReference FileData;


        /// <summary> 
        /// The support file path
        /// </summary> 

        [ParameterAttribute()]
        public string FilePath;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        public override void ExecuteCommand(IFullContext context)
        {

            if (ExternalLoad.Common.CommonHelper.IsPathValidDesignPointLocation(FilePath))
            {
                // Get File Path from ExternalLoadFileData DataReference
                DataReference dataReference = ExternalLoad.Common.CommonHelper.GetFileDataProperty(FileData);

                DataReference supportingFileData = FileCommandHelper.ModifySupportFile(context, dataReference, Container, FilePath);
            
                var flp = DataModelHelper.TryBind<ExternalLoadFileDataProperty>(context, dataReference);
                flp.SupportingFiles.Add(supportingFileData);

                //Also show a warning if a file from the current design points working directory is selected
                if (ExternalLoad.Common.CommonHelper.IsPathCurrentDesignPoint(FilePath))
                {
                    ErrorHelper.PublishWarningMessage(Message.Format("Please note that it is not recommended to add files from design point working directories."));
                }                
            }
            else
            {
                throw new InvalidOperationException(Message.Format("Unable to select input file from design point location."));
            }
        }


        public override void ValidateArguments(IFullContext context)
        {
            if (Container == (DataContainerReference)null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
            else
            {
                string containerType = context.Project.GetContainerType(Container);
                if (!(containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup")))
                {
                    throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
                }
            }
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="context">Context in which the command is invoked</param>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(command);
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="context">Context in which the command is invoked</param>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="context">Context in which the command is invoked</param>
        /// <param name="progressMonitor">Optional IProgressMonitor object to monitor the command progress</param>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(progressMonitor, command);
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="context">Context in which the command is invoked</param>
        /// <param name="progressMonitor">Optional IProgressMonitor object to monitor the command progress</param>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="context">Context in which the command is invoked</param>
        /// <param name="invokeConfiguration">Optional configuration settings for command invocation</param>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(invokeConfiguration, command);
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="context">Context in which the command is invoked</param>
        /// <param name="invokeConfiguration">Optional configuration settings for command invocation</param>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="invokeConfiguration">Optional configuration settings for command invocation</param>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }


        /// <summary>
        /// Updates a support file to the associated FileData
        /// </summary>
        /// <param name="invokeConfiguration">Optional configuration settings for command invocation</param>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Updates a support file to the associated FileData.
        /// </summary>
        /// <returns>A new instance of the ModifySupportFile command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ModifySupportFile Create()
        {
            return new ModifySupportFile();
        }


        /// <summary>
        /// Updates a support file to the associated FileData.
        /// </summary>
        /// <returns>A new instance of the ModifySupportFile command.</returns>
        /// <param name="Container">Reference to the Setup container</param>
        /// <param name="FileData">ExternalLoadFileData reference to add the support file</param>
        /// <param name="FilePath">The support file path</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ModifySupportFile Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            ModifySupportFile command = new ModifySupportFile();
            command.SetContainer(Container);
            command.SetFileData(FileData);
            command.SetFilePath(FilePath);
            return command;
        }


        /// <summary>
        /// Sets the Container parameter value.
        /// </summary>
        /// <returns>self, so that calls can be chained.</returns>
        /// <param name="new_Container">The new value for the Container parameter.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModifySupportFile SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }


        /// <summary>
        /// Sets the FileData parameter value.
        /// </summary>
        /// <returns>self, so that calls can be chained.</returns>
        /// <param name="new_FileData">The new value for the FileData parameter.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModifySupportFile SetFileData(Melmedex.Core.DataModel.DataReference new_FileData)
        {
            this.FileData = new_FileData;
            _arguments_.Add("FileData");
            return this;
        }


        /// <summary>
        /// Sets the FilePath parameter value.
        /// </summary>
        /// <returns>self, so that calls can be chained.</returns>
        /// <param name="new_FilePath">The new value for the FilePath parameter.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModifySupportFile SetFilePath(string new_FilePath)
        {
            this.FilePath = new_FilePath;
            _arguments_.Add("FilePath");
            return this;
        }


        /// <summary>
        /// Invokes command and waits for its completion without progress monitoring.
        /// </summary>
        /// <param name="context">Context in which the command is invoked.</param>
        /// <exception cref="System.ObjectDisposedException">Thrown when context was disposed.</exception>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when command invocation exception occurs.</exception>
        /// <exception cref="System.AggregateException">Thrown when command execution exception occurs.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">Thrown when command cancellation occurs.</exception>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }


        /// <summary>
        /// Invokes command without waiting for its execution completion without progress monitoring.
        /// </summary>
        /// <param name="context">Context in which the command is invoked.</param>
        /// <exception cref="System.ObjectDisposedException">Thrown when context was disposed.</exception>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }


        /// <summary>
        /// Invokes command and waits for its completion with progress monitoring.
        /// </summary>
        /// <param name="progressMonitor">Progress monitoring entity.</param>
        /// <param name="context">Context in which the command is invoked.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if null value is passed for a progress monitor.</exception>
        /// <exception cref="System.ObjectDisposedException">Thrown when context was disposed.</exception>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when command invocation exception occurs.</exception>
        /// <exception cref="System.AggregateException">Thrown when command execution exception occurs.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">Thrown when command cancellation occurs.</exception>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }


        /// <summary>
        /// Invokes command without waiting for its execution completion with progress monitoring.
        /// </summary>
        /// <param name="progressMonitor">Progress monitoring entity.</param>
        /// <param name="context">Context in which the command is invoked.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if null value is passed for a progress monitor.</exception>
        /// <exception cref="System.ObjectDisposedException">Thrown when context was disposed.</exception>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if ((paramName.Length == 0))
            {
                return "<summary>\r\n Updates a support file to the associated FileData\r\n </summary>";
            }
            if ((paramName == "Container"))
            {
                return "Reference to the Setup container";
            }
            if ((paramName == "FileData"))
            {
                return "ExternalLoadFileData reference to add the support file";
            }
            if ((paramName == "FilePath"))
            {
                return "The support file path";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
