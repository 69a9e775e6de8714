using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Simulation.Core;

namespace Melmedex.Simulation.Core.Commands
{
    #region SendCommand

    /// <summary>
    /// <para>Executes a JScript or python command in the Mechanical editor.</para>
    /// <para>If the Mechanical editor is not open, then the editor's GUI will not be available, causing some commands to 
    /// fail.  In this case, consider calling the container's Edit method to open the editor before using SendCommand.
    /// </para>
    /// <para>Furthermore, if the Mechanical editor is not open, SendCommand will start the editor without the GUI, issue 
    /// the specified command, and then close the editor. For multiple SendCommands, this may degrade performance.
    /// </para>
    /// </summary>
    /// 
    /// <example>
    /// <para>
    /// To execute some arbitrary command (in this case, causing a dialog box to appear) in the Mechanical editor:
    /// </para>
    /// <code>
    ///   model.SendCommand(Command="WBScript.Out(\"My Text\",true);" )
    /// </code>
    /// <para>
    /// To run a JScript file already saved to disk using Run Macro from Mechanical:
    /// </para>
    /// <code>
    ///   setup.SendCommand(Command="WB.AppletList.Applet(\"DSApplet\").App.Script.doToolsRunMacro(\"C:\\\\macro.js\")")
    /// </code>
    /// </example>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "SendCommand")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "SendCommand")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSetup", "SendCommand")]
    [Command("SendCommand", Namespace = "Mechanical", Exposure = default(ExposureLevel))]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationResults", "SendCommand")]
    public class SendCommand : CommandHelper
    {
        /// <summary>
        /// The system container object associated with the Mechanical editor to send the command to.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Command argument containing the command.
        /// </summary>
        [Parameter]
        public string Command;

        /// <summary>
        /// Language of the command.
        /// </summary>
        [Parameter(IsOptional = true, Default = "Javascript")]
        public string Language;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #region ICommandBase Members
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The context under which the command is executed.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            if (string.IsNullOrEmpty(Command))
            {
                return;
            }

            if (Language != "Javascript" && Language != "Python")
            {
                throw new CommandArgumentException(Message.Format("The language {0} is not supported. Only \'Javascript\' or \'Python\' are supported.", Language));
            }

            string scriptFile = WriteScriptFile(context);
            if (!string.IsNullOrEmpty(scriptFile))
            {
                DataSourceHelper sourceHelper = new DataSourceHelper(context);
                DataContainerReference mechanicalContainer = sourceHelper.GetSourceContainer(this.Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                try
                {
                    RunScriptInvoker.InvokeAndWait(context, scriptFile, false, mechanicalContainer.Name, null);
                }
                catch (Exception e)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
                    RemoveScriptFile(scriptFile);
                    throw;
                }
            }

            RemoveScriptFile(scriptFile);
        }

        /// <summary>
        /// Validates the arguments prior to executing the command.
        /// </summary>
        /// <param name="context">The context under which the command is validated.</param>
        public override void ValidateArguments(IFullContext context)
        {

        }
        #endregion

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

        /// <summary>
        /// This function writes the provided command string to an intermediary script file 
        /// with extension .js or .py and returns the file path, otherwise null.
        /// </summary>
        private string WriteScriptFile(IFullContext context)
        {
            string extension = ".js";
            if(this.Language == "Python")
            {
                extension = ".py";
            }
            string mechanicalTempFolderPath = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            string jsFile = Path.Combine(mechanicalTempFolderPath,Guid.NewGuid().ToString()+extension);
            using (StreamWriter writer = new StreamWriter(jsFile, false))
            {
                writer.WriteLine(this.Command);
            }

            if (File.Exists(jsFile))
            {
                return jsFile;
            }
            return null;
        }

        #region Invocation

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command, string Language)
        {
            SendCommand command = Create(Container, Command, Language);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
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
            return new SendCommand().SetContainer(Container).SetCommand(Command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SendCommand Create(DataContainerReference Container, string Command, string Language)
        {
            return new SendCommand().SetContainer(Container).SetCommand(Command).SetLanguage(Language);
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
        public SendCommand SetLanguage(string new_Language)
        {
            Language = new_Language;
            _arguments_.Add("Language");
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

        #region Arguments

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n <para>Executes a JScript or python command in the Mechanical editor.</para>\r\n" +
                    " <para>If the Mechanical editor is not open, then the editor's GUI will not be available, causing some commands to \r\n" +
                    " fail.  In this case, consider calling the container's Edit method to open the editor before using SendCommand.\r\n </para>\r\n" +
                    " <para>Furthermore, if the Mechanical editor is not open, SendCommand will start the editor without the GUI, issue \r\n" +
                    " the specified command, and then close the editor. For multiple SendCommands, this may degrade performance.\r\n </para>\r\n" +
                    " </summary>\r\n \r\n <example>\r\n <para>\r\n" +
                    " To execute some arbitrary command (in this case, causing a dialog box to appear) in the Mechanical editor:\r\n </para>\r\n" +
                    " <code>\r\n   model.SendCommand(Command=\"WBScript.Out(\\\"My Text\\\",true);\" )\r\n </code>\r\n <para>\r\n" +
                    " To run a JScript file already saved to disk using Run Macro from Mechanical:\r\n </para>\r\n" +
                    " <code>\r\n   setup.SendCommand(Command=\"WB.AppletList.Applet(\\\"DSApplet\\\").App.Script.doToolsRunMacro(\\\"C:\\\\\\\\macro.js\\\")\")\r\n </code>\r\n" +
                    " </example>";
            }
            if (paramName == "Container")
            {
                return "The system container object associated with the Mechanical editor to send the command to.";
            }
            if (paramName == "Command")
            {
                return "Command argument containing the command.";
            }
            if (paramName == "Language")
            {
                return "Language of the command.\r\n The default value of Language is \"Javascript\".";
            }
            return null;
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

        #endregion
    }
    #endregion

    #region SetMelmedexWBUCallstackFile

    [Command("SetMelmedexWBUCallstackFile", Namespace = "Mechanical", Exposure = ExposureLevel.SecretInternalOnly)]
    public class SetMelmedexWBUCallstackFile : CommandHelper
    {
        [Parameter]
        public string FilePath;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #region ICommandBase Members
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The context under which the command is executed.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            Addin.StaticHelper.MelmedexWBUCallstackFilePath = this.FilePath;
        }

        /// <summary>
        /// Validates the arguments prior to executing the command.
        /// </summary>
        /// <param name="context">The context under which the command is validated.</param>
        public override void ValidateArguments(IFullContext context)
        {

        }
        #endregion

        #region Invocation

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string FilePath)
        {
            SetMelmedexWBUCallstackFile command = Create(FilePath);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetMelmedexWBUCallstackFile Create()
        {
            return new SetMelmedexWBUCallstackFile();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetMelmedexWBUCallstackFile Create(string FilePath)
        {
            return new SetMelmedexWBUCallstackFile().SetFilePath(FilePath);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetMelmedexWBUCallstackFile SetFilePath(string new_FilePath)
        {
            FilePath = new_FilePath;
            _arguments_.Add("FilePath");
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

        #region Arguments

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "FilePath")
            {
                return "";
            }
            return null;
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

        #endregion
    }
    #endregion
}
