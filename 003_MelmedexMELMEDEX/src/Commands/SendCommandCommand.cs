using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MELMEDEX.Commands
{
#pragma warning disable CS0612, CS0618, CS1591
    /// <summary>
    /// 
    /// <para>Sends commands to the Mechanical APDL editor.</para>
    /// 
    /// </summary>
    /// <seealso cref="Melmedex.Core.Commands.ICommand" />
    [Command("SendCommand", Namespace = "MAPDL", Exposure = ExposureLevel.None)]
    [DataContainerMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "SendCommand")]
    public class SendCommandCommand : ICommand
    {
        private DataContainerReference container;
        private string command;

#pragma warning disable 618, 612

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

#pragma warning restore 618, 612

        [Parameter]
        public DataContainerReference Container
        {
            get
            {
                return container;
            }
            set
            {
                container = value;

            }
        }
        [Parameter]
        public string Command
        {
            get
            {
                return command;
            }
            set
            {
                command = value;

            }
        }

        public void Execute(IFullContext context)
        {
            DataReference setupDataRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);
            Guid connId = Guid.Empty;
            ServerConnection conn = null;
            bool launchedHere = false;

            using (context.ContainerReadLock(Container))
            {
                var setupObj = context.Project.Bind<SetupDataObject>(setupDataRef);
                connId = setupObj.ConnectionGuid;
                conn = (ServerConnection)Connection.GetConnection(connId);
                if (conn == null)
                {
                    conn = (ServerConnection)ConnectionHelper.RetrieveConnection(
                        context, UIMode.Batch, ConnectionMode.Server, false, setupObj);
                    conn.RunMELMEDEX(null, null);
                    launchedHere = true;
                }
            }

            try
            {
                string[] commands = Command.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                foreach (var command in commands)
                {
                    conn.SendCommand(command);
                }
            }
            finally
            {
                if (launchedHere)
                {
                    conn.CloseConnection();
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Command)
        {
            
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return context.InvokeAsync(command);
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Command)
        {
            
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();


        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command)
        {
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return context.InvokeAsync(progressMonitor, command);
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command)
        {
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();


        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return context.InvokeAsync(invokeConfiguration, command);
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();


        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string Command)
        {
            
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);

            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, string Command)
        {
            
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();


        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command)
        {
            
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();


        }



        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SendCommandCommand Create()
        {
            return new SendCommandCommand();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SendCommandCommand Create(DataContainerReference Container, string Command)
        {
            var command = new SendCommandCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return command;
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
        private List<string> _argumentsList_;


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string>  _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            
            switch (paramName)
            {
                case "":
                    return
                    @"<summary>
 Sends commands to the Mechanical APDL editor.
 </summary>";
                case "Container":
                    return 
                    @"Reference to the owning container.";
                case "Command":
                    return 
                    @"APDL command to send.";
                default:
                    return null;
            }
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

    }
#pragma warning restore CS0612, CS0618, CS1591
}
