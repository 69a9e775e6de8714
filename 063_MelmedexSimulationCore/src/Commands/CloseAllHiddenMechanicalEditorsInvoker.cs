namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Close all hidden mechanical editors Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CloseAllHiddenMechanicalEditorsInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "CloseAllHiddenMechanicalEditors";

        /// <summary>
        /// Invoke the CloseAllHiddenMechanicalEditors method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // This command takes no parameters, so an empty dictionary is sent.
            CloseAllHiddenMechanicalEditorsInvoker handler = new CloseAllHiddenMechanicalEditorsInvoker();
            return context.InvokeAsync(CloseAllHiddenMechanicalEditorsInvoker.Name, handler._args);
        }

        /// <summary>
        /// Invoke and wait for the CloseAllHiddenMechanicalEditors method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            CloseAllHiddenMechanicalEditorsInvoker handler = new CloseAllHiddenMechanicalEditorsInvoker();
            // Blocks until the host has processed the command.
            context.InvokeAsync(CloseAllHiddenMechanicalEditorsInvoker.Name, handler._args).Wait();
        }

        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static CloseAllHiddenMechanicalEditorsInvoker Create()
        {
            // There are no setters, so the invoker has nothing to configure before it is invoked.
            return new CloseAllHiddenMechanicalEditorsInvoker();
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public CloseAllHiddenMechanicalEditorsInvoker() {}

            /// <summary>
            /// Arguments for calling CloseAllHiddenMechanicalEditors. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
