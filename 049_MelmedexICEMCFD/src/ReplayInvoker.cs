using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.ICEMCFD {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReplayInvoker {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string File)
        {
            ReplayInvoker invoker = new ReplayInvoker();
            invoker.SetContainer(Container);
            invoker.SetFile(File);

            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string File)
        {
            ReplayInvoker invoker = new ReplayInvoker();
            invoker.SetContainer(Container);
            invoker.SetFile(File);

            context.InvokeAsync(Name, invoker._args)
            .Wait();
            ;
        }

        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Creates a new Command Invoker for Replay
        /// </summary>
        public static ReplayInvoker Create()
        {
            return new ReplayInvoker();
        }

        public static string Name = "Replay";

        /// <summary>
        /// Set the parameter Container
        /// </summary>
        public ReplayInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set the parameter File
        /// </summary>
        public ReplayInvoker SetFile(string File)
        {
            _args["File"] = File;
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
