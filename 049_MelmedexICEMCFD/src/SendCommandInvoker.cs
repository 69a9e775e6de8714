using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.ICEMCFD {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SendCommandInvoker {
        public static Melmedex.Core.Commands.Output<string> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command, object Wait)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);
            invoker.SetWait(Wait);
            Melmedex.Core.Commands.Output<string> ret = new Melmedex.Core.Commands.Output<string>();
            invoker.Setret(ret);

            context.InvokeAsync(Name, invoker._args);
            return ret;
        }

        public static string InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command, object Wait)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);
            invoker.SetWait(Wait);
            Melmedex.Core.Commands.Output<string> ret = new Melmedex.Core.Commands.Output<string>();
            invoker.Setret(ret);

            context.InvokeAsync(Name, invoker._args)
            .Wait();
            return ret.Get();
        }

        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Creates a new Command Invoker for SendCommand
        /// </summary>
        public static SendCommandInvoker Create()
        {
            return new SendCommandInvoker();
        }

        public static string Name = "SendCommand";

        /// <summary>
        /// Set the parameter Container
        /// </summary>
        public SendCommandInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set the parameter Command
        /// </summary>
        public SendCommandInvoker SetCommand(string Command)
        {
            _args["Command"] = Command;
            return this;
        }

        /// <summary>
        /// Set the parameter Wait
        /// </summary>
        public SendCommandInvoker SetWait(object Wait)
        {
            _args["Wait"] = Wait;
            return this;
        }

        /// <summary>
        /// Set the output object ret
        /// </summary>
        public SendCommandInvoker Setret(Melmedex.Core.Commands.Output<string> ret)
        {
            _args["ret"] = ret;
            return this;
        }

        /// <summary>
        /// Invoke and wait for the command to finish on this context
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke command on this context and return a task representing its execution
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
