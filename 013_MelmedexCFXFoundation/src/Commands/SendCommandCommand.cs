using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.CFX.Foundation.Data;
using DataModelAlt = Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.Foundation.Commands
{
    /// <summary>
    /// <para>
    /// Sends commands to the editor for this component using CFX Command Language (CCL) syntax.
    /// If the editor for this component is not open, it will be launched before the commands
    /// are sent and subsequently closed. In this mode, component data is loaded and saved as if
    /// calling Edit(Interactive=False) and Exit around the SendCommand invocation.
    /// </para>
    /// <para>
    /// The instructions must be CFX Command Language session commands that
    /// are valid for the editor in question.
    /// </para>
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh", "SendCommand")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer", "SendCommand")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "SendCommand")]
    [Command("SendCommand", Namespace="CFX", Exposure=ExposureLevel.External)]
    public class SendCommandCommand : ICommand, ICommandBase
    {
        /// <summary>
        /// Data Container for the editor
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Valid CFX Command Language (CCL) commands
        /// </summary>
        [Parameter]
        public string Command;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Called to execute the command.
        /// </summary>
        /// <param name="context">access to project data, Parameter values</param>
        public void Execute(IFullContext context)
        {
            DataModelAlt.CUESourceDataObject container = null;
            using (context.ContainerReadLock(Container))
            {
                IEnumerable<DataReference>  dataReferences = context.Project.GetAllDataReferences(Container);
                foreach (DataReference per in dataReferences)
                {
                    if (context.Project.Implements<DataModelAlt.CUESourceDataObject>(per))
                    {
                        container = context.Project.Bind<DataModelAlt.CUESourceDataObject>(per);
                        break;
                    }
                }

                if (container == null)
                    throw new ApplicationException(Melmedex.Core.Locale.Message.Format("Invalid Container argument: Could not locate CFX data object in Container."));
            }

            if (!container.EditorOpen())
            {
                ArgumentDictionary editArgs = new ArgumentDictionary();
                editArgs.Add("Interactive", false);
                context.InvokeMethodAndWait(Container, "Edit", editArgs);
                try
                {
                    container.SendCCL(Command);
                }
                finally
                {
                    ArgumentDictionary exitArgs = new ArgumentDictionary();
                    context.InvokeMethodAndWait(Container, "Exit", exitArgs);
                }
            }
            else
                container.SendCCL(Command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Command)
        {
            return context.InvokeAsync(Create(Container, Command));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Command)
        {
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, Create(Container, Command)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command)
        {
            return context.InvokeAsync(progressMonitor, Create(Container, Command));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command)
        {
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, Create(Container, Command)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            return context.InvokeAsync(invokeConfiguration, Create(Container, Command));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, Create(Container, Command)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string Command)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(Create(Container, Command));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, string Command)
        {
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, Create(Container, Command)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, Create(Container, Command));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, Create(Container, Command)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SendCommandCommand Create()
        {
            return new SendCommandCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SendCommandCommand Create(DataContainerReference Container, string Command)
        {
            return new SendCommandCommand().SetContainer(Container).SetCommand(Command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SendCommandCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SendCommandCommand SetCommand(string new_Command)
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
                return "<summary>\r\n <para>\r\n Sends commands to the editor for this component using CFX Command Language (CCL) syntax.\r\n If the editor for this component is not open, it will be launched before the commands\r\n are sent and subsequently closed. In this mode, component data is loaded and saved as if\r\n calling Edit(Interactive=False) and Exit around the SendCommand invocation.\r\n </para>\r\n <para>\r\n The instructions must be CFX Command Language session commands that\r\n are valid for the editor in question.\r\n </para>\r\n </summary>";
            if (paramName == "Container")
                return "Data Container for the editor";
            if (paramName == "Command")
                return "Valid CFX Command Language (CCL) commands";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
}
