namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// InterruptProcessing Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class InterruptProcessingInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "InterruptProcessing";

        /// <summary>
        /// Invoke the InterruptProcessing method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // A fresh invoker carries only the container to interrupt.
            InterruptProcessingInvoker handler = new InterruptProcessingInvoker();
            handler.SetContainer(Container);
            // Returns at once, so the interrupt request may not have taken effect yet.
            return context.InvokeAsync(InterruptProcessingInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the InterruptProcessing method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            InterruptProcessingInvoker handler = new InterruptProcessingInvoker();
            handler.SetContainer(Container);
            // Blocks until the host has handled the interrupt command; it does not necessarily
            // wait for the interrupted work itself.
            context.InvokeAsync(InterruptProcessingInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static InterruptProcessingInvoker Create()
        {
            // Container starts unset; set it before invoking.
            return new InterruptProcessingInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Container.
        /// </summary>
        public InterruptProcessingInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // The key must match the host parameter name.
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Invokes the InterruptProcessing method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Sends the stored container each time it is called.
            context.InvokeAsync(InterruptProcessingInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the InterruptProcessing method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns without waiting.
            return context.InvokeAsync(InterruptProcessingInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public InterruptProcessingInvoker() {}

            /// <summary>
            /// Arguments for calling InterruptProcessing. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
