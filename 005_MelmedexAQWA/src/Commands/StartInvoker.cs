namespace Melmedex.AQWA.Commands
{
    /// <summary>Command that starts the application.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class StartInvoker
    {
        /// <summary>The name of the command as exposed to the workbench</summary>
        public static string Name = "Start";

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>Asynchronously start the application.</summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.Output<System.Object> workbenchConnection, Melmedex.Core.Commands.Output<System.Object> aqwaCallBack)
        {
            StartInvoker commandInvoker = new StartInvoker();
            commandInvoker.SetworkbenchConnection(workbenchConnection);
            commandInvoker.SetaqwaCallBack(aqwaCallBack);
            return context.InvokeAsync(Name, commandInvoker._args);
        }
        /// <summary>Start the application.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.Output<System.Object> workbenchConnection, Melmedex.Core.Commands.Output<System.Object> aqwaCallBack)
        {
            StartInvoker commandInvoker = new StartInvoker();
            commandInvoker.SetworkbenchConnection(workbenchConnection);
            commandInvoker.SetaqwaCallBack(aqwaCallBack);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
        }
        /// <summary>Create a new StartCommandInvoker  object to configure additional
        ///          arguments.</summary>
        public static StartInvoker Create()
        {
            return new StartInvoker();
        }
        public StartInvoker SetworkbenchConnection(Melmedex.Core.Commands.Output<System.Object> workbenchConnection)
        {
            this._args["workbenchConnection"] = workbenchConnection;
            return this;
        }
        public StartInvoker SetaqwaCallBack(Melmedex.Core.Commands.Output<System.Object> aqwaCallBack)
        {
            this._args["aqwaCallBack"] = aqwaCallBack;
            return this;
        }

        /// <summary>Start the application.</summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>Asynchronously start the application.</summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
