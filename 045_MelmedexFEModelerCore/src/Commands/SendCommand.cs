using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using System.IO;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// The SendCommand command will execute the script contents, specified in Command, in the FE Modeler Editor associated with the specified Container.
    /// Note that if the associated FE Modeler Editor is not running when this command is issued, it will be launched and eventually closed at the end of the command.
    /// This command requires the Editor (if already up and running) not to be busy.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "SendCommand")]
    [Command("SendCommand", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace = "FEModeler")]
    public class SendCommand : FEMCommand
    {
        #region Parameters

        /// <summary>
        /// The container on which the command must be sent.
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        /// <summary>
        /// Command argument containing the command.
        /// </summary>
        [Parameter()]
        public string Command;

        #endregion

        #region Generated state

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #endregion

        public SendCommand()
        {
        }

        #region Methods

        public override void ExecuteCommand(IFullContext context)
        {
            if (string.IsNullOrEmpty(Command))
            {
                return;
            }

            var scriptFile = WriteScriptFile(context);
            try
            {
                RunScriptInvoker.InvokeAndWait(context, scriptFile, Container.Name);
            }
            finally
            {
                RemoveScriptFile(scriptFile);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            // Throw exception if Container type is not what we expect
            string type = context.Project.GetContainerType(Container);
            if (!type.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

       private void RemoveScriptFile(string scriptFilePath)
        {
            try
            {
                if (File.Exists(scriptFilePath))
                {
                    File.Delete(scriptFilePath);
                }
            }
            catch (Exception)
            {
            }
        }

        private string WriteScriptFile(Melmedex.Core.Commands.IFullContext context)
        {
            // The script should be created in the addin workdirectory. Using current directory raises an access denied exception on redhat.
            string workDirectoryPath = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("FEM");
            //Write the script file to disk.
            string scriptFilePath = Path.Combine(workDirectoryPath, Guid.NewGuid().ToString() + ".js");
            StreamWriter objWriter = new StreamWriter((scriptFilePath), false);
            try
            {
                objWriter.WriteLine(Command);
            }
            finally
            {
                objWriter?.Dispose();
            }
            return File.Exists(scriptFilePath) ? scriptFilePath : null;
        }
        #endregion

        #region Invocation helpers

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            var command = Create(Container, Command);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SendCommand Create()
        {
            return new SendCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SendCommand Create(DataContainerReference Container, string Command)
        {
            var command = new SendCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SendCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SendCommand SetCommand(string new_Command)
        {
            Command = new_Command;
            _arguments_.Add("Command");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion

        #region Argument tracking and documentation

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n The SendCommand command will execute the script contents, specified in Command, in the FE Modeler Editor associated with the specified Container.\r\n Note that if the associated FE Modeler Editor is not running when this command is issued, it will be launched and eventually closed at the end of the command.\r\n This command requires the Editor (if already up and running) not to be busy.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "The container on which the command must be sent.";
            }
            if (paramName == "Command")
            {
                return "Command argument containing the command.";
            }
            return null;
        }

        #endregion
    }


}
