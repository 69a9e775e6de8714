using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.ICEMCFD {

    [DataContainerMethodForJournaling("Melmedex.ICEMCFD.Addin:MeshingContainer", "SendCommand")]
    [Command("SendCommand", DeprecatedAlias = "Invoke")]
    public class InvokeCommand       : ICommand  {
        /// <summary>
     /// <para>MeshingContainer to execute the command on.
     /// </para>
     /// </summary>
        [Parameter]
        public DataContainerReference Container;
    /// <summary>
     /// <para>TCL or STDIO command to execute on MeshingContainer.
     /// </para>
     /// </summary>
        [Parameter]
        public string Command;

        [Parameter(IsOptional =true, Default =true)]
        public bool Wait;

    /// <summary>
     /// <para>TCL or STDIO output returned by the command.
     /// </para>
     /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<string> ret;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {

            Connector WB = Addin.GetConnectionByContainer(context, Container);

            IC ICdata = new IC();
            string result=null;

            if (WB == null)
            {
                using (context.ContainerReadLock(Container))
                {
                    result = ICdata.Batch(context, Container,Command);
                }
            }
            else
            {
                if (Command.Trim() == "ic_exit_icemcfd" || Command.Trim() == "ic_wb2_exit_icemcfd" || Command.StartsWith("ic_wb2_set_parameter") || Command.StartsWith("ic_wb2_delete_parameter"))
                {
                    Command = Command.Trim() + " 1";
                }

                result = WB.SendCommand(Command,Wait);

                if (Command.StartsWith("ic_wb2_exit_icemcfd"))
                {
                    ICdata.OutputParameters(context,Container);
                    ICdata.Signal(context, Container, result);
                }
                if (Command.StartsWith("ic_wb2_set_parameter"))
                {
                    string[] p = ICdata.GetArgumentsTCL(Command);
                    if (p.Length > 4)
                    {
                        CreateParameterCommand.InvokeAndWait(context, Container,p[2], Convert.ToDouble(result, System.Globalization.CultureInfo.InvariantCulture), p[1] == "output");
                    }
                }
                if (Command.StartsWith("ic_wb2_delete_parameter"))
                {
                    string[] p = ICdata.GetArgumentsTCL(Command);
                    if (p.Length > 2)
                    {
                        RetrieveParameterCommand.InvokeAndWait(context, Container, p[2],2);
                    }
                }
                
            }

            Output.SetIfNotNull(ret, result);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            context.InvokeAsync(cmd);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, cmd).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            context.InvokeAsync(progressMonitor, cmd);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, cmd).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            context.InvokeAsync(invokeConfiguration, cmd);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            CurrentContext.AsCommandContext.InvokeAsync(cmd);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, cmd).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static InvokeCommand Create()
        {
            return new InvokeCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static InvokeCommand Create(DataContainerReference Container, string Command)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            return cmd;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static InvokeCommand Create(DataContainerReference Container, string Command, bool Wait)
        {
            InvokeCommand cmd = new InvokeCommand();
            cmd.SetContainer(Container);
            cmd.SetCommand(Command);
            cmd.SetWait(Wait);
            Output<string> output = new Output<string>();
            cmd.Setret(output);
            return cmd;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InvokeCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InvokeCommand SetCommand(string new_Command)
        {
            Command = new_Command;
            _arguments_.Add("Command");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InvokeCommand SetWait(bool new_Wait)
        {
            Wait = new_Wait;
            _arguments_.Add("Wait");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InvokeCommand Setret(Output<string> new_ret)
        {
            ret = new_ret;
            _arguments_.Add("ret");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IProtectedContext context)
        {
            if ((object)ret == null)
            {
                Setret(new Output<string>());
            }
            context.InvokeAsync(this).Wait();
            return ret.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IProtectedContext context)
        {
            if ((object)ret == null)
            {
                Setret(new Output<string>());
            }
            context.InvokeAsync(this);
            return ret;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if ((object)ret == null)
            {
                Setret(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ret.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if ((object)ret == null)
            {
                Setret(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this);
            return ret;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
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
            if (paramName.Length == 0)
            {
                return "<summary>\r\n <para>Executes TCL commands in ICEM CFD.\r\n </para>\r\n </summary>\r\n <example>\r\n <para>\r\n This example shows how to get the area of the loaded surfaces:\r\n </para>\r\n <code>\r\n ICEMCFD.Open(Container=\"ICM\")\r\n area = ICEMCFD.SendCommand(Container=\"ICM\", Command=\"ic_geo_srf_area\")\r\n ICEMCFD.Exit(Container=\"ICM\", Save=False)\r\n </code>\r\n <para>\r\n If ICEM CFD is not open, the command will be processed in batch mode without GUI:\r\n </para>\r\n <code>\r\n area = ICEMCFD.SendCommand(Container=\"ICM\", Command=\"ic_geo_srf_area\")\r\n </code>\r\n </example>";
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

        public InvokeCommand()
        {
        }
    }
}
