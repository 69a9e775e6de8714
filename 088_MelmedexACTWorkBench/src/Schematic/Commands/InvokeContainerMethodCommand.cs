using Melmedex.ACT.Core.Messages;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;


namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    [Command("InvokeContainerMethod", Namespace = "ACT")]
    public class InvokeContainerMethodCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string CommandName;

        [Parameter(IsOptional = true)]
        public object[] Arguments;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            ArgumentDictionary argDict = new ArgumentDictionary();

            if (Arguments != null)
            {
                if(Arguments.Length % 2 != 0) { Log.WriteError(string.Format("Error invoking method {0} on {1}.  Unequal number of argument pairs!", CommandName, Container.Name)); return;}
                for(int i = 0; i < Arguments.Length; i+=2)
                {
                    argDict.Add((string)Arguments[i], Arguments[i + 1]);
                }
            }

            try
            {
                context.InvokeMethodWithValidArgsAndWait(Container, CommandName, argDict);
            }
            catch (MissingMethodException)
            {
                Log.WriteError(string.Format("Error attempting to invoke method {0} on {1}.  Method does not exist!", CommandName, Container.Name));
            }
                
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            return context.InvokeAsync(command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,  Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            return context.InvokeAsync(progressMonitor, command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context,  Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,  InvokeConfiguration invokeConfiguration, DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context,  InvokeConfiguration invokeConfiguration, DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, command).Wait();
        }
        

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static InvokeContainerMethodCommand Create()
        {
            return new InvokeContainerMethodCommand();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static InvokeContainerMethodCommand Create(DataContainerReference Container, string CommandName)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            return command;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static InvokeContainerMethodCommand Create(DataContainerReference Container, string CommandName, object[] Arguments)
        {
            var command = new InvokeContainerMethodCommand();
            command.SetContainer(Container);
            command.SetCommandName(CommandName);
            command.SetArguments(Arguments);
            return command;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InvokeContainerMethodCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InvokeContainerMethodCommand SetCommandName(string new_CommandName)
        {
            CommandName = new_CommandName;
            _arguments_.Add("CommandName");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public InvokeContainerMethodCommand SetArguments(object[] new_Arguments)
        {
            Arguments = new_Arguments;
            _arguments_.Add("Arguments");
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
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,  IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,  IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        /// <summary>
        /// Get documentation for the command (this will appear, for instance, by pressing F1 within the scripting shell)
        /// </summary>
        /// <param name="paramName">Gets documentation for the command, or will use the command's name if no parameter name is provided.  
        /// When parameter names are provided, documentation for that parameter will be returned in the appropriate format</param>
        /// <returns>Documentation requested</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if(paramName.Length == 0) return "<summary>\r\n This command attempts to invoke a container-bound method with the provided arguments.\r\n </summary>";
            else if(paramName == @"Container") return @"The task container.";
            else if(paramName == @"CommandName") return @"The name of the command to invoke.";
            else if(paramName == @"Arguments") return @"The command arguments.";
            else return null;
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if(_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
