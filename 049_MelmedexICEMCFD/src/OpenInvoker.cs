using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.ICEMCFD {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class OpenInvoker {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            OpenInvoker invoker = new OpenInvoker();
            invoker.SetContainer(Container);

            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            OpenInvoker invoker = new OpenInvoker();
            invoker.SetContainer(Container);

            context.InvokeAsync(Name, invoker._args)
            .Wait();
            ;
        }

        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Creates a new Command Invoker for Open
        /// </summary>
        public static OpenInvoker Create()
        {
            return new OpenInvoker();
        }

        public static string Name = "Open";

        /// <summary>
        /// Set the parameter Container
        /// </summary>
        public OpenInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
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
