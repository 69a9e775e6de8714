using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.ICEMCFD {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExitInvoker {
        public static Melmedex.Core.Commands.Output<string> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object Save)
        {
            ExitInvoker invoker = new ExitInvoker();
            invoker.SetContainer(Container);
            invoker.SetSave(Save);
            Melmedex.Core.Commands.Output<string> ret = new Melmedex.Core.Commands.Output<string>();
            invoker.Setret(ret);

            context.InvokeAsync(Name, invoker._args);
            return ret;
        }

        public static string InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object Save)
        {
            ExitInvoker invoker = new ExitInvoker();
            invoker.SetContainer(Container);
            invoker.SetSave(Save);
            Melmedex.Core.Commands.Output<string> ret = new Melmedex.Core.Commands.Output<string>();
            invoker.Setret(ret);

            context.InvokeAsync(Name, invoker._args)
            .Wait();
            return ret.Get();
        }

        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Creates a new Command Invoker for Exit
        /// </summary>
        public static ExitInvoker Create()
        {
            return new ExitInvoker();
        }

        public static string Name = "Exit";

        /// <summary>
        /// Set the parameter Container
        /// </summary>
        public ExitInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set the parameter Save
        /// </summary>
        public ExitInvoker SetSave(object Save)
        {
            _args["Save"] = Save;
            return this;
        }

        /// <summary>
        /// Set the output object ret
        /// </summary>
        public ExitInvoker Setret(Melmedex.Core.Commands.Output<string> ret)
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
