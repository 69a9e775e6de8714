namespace Melmedex.ACT.WorkBench.Queries
{
    #pragma warning disable

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDebugModeInvoker
    {
        public static string Name = "GetDebugMode";

        public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            GetDebugModeInvoker invoker = new GetDebugModeInvoker();
            Melmedex.Core.Commands.Output<bool> result = new Melmedex.Core.Commands.Output<bool>();
            invoker.SetDebugMode(result);
            context.InvokeAsync(Name, invoker._args);
            return result;
        }
        
        public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            GetDebugModeInvoker invoker = new GetDebugModeInvoker();
            Melmedex.Core.Commands.Output<bool> result = new Melmedex.Core.Commands.Output<bool>();
            invoker.SetDebugMode(result);
            context.InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }
        
        public static GetDebugModeInvoker Create()
        {
            return new GetDebugModeInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public GetDebugModeInvoker SetDebugMode(Melmedex.Core.Commands.Output<bool> DebugMode)
        {
            _args["DebugMode"] = DebugMode;
            return this;
        }


    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetFeatureEnabledInvoker
    {
        public static string Name = "GetFeatureEnabled";

        public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, string FeatureName)
        {
            GetFeatureEnabledInvoker invoker = new GetFeatureEnabledInvoker();
            invoker.SetFeatureName(FeatureName);
            Melmedex.Core.Commands.Output<bool> result = new Melmedex.Core.Commands.Output<bool>();
            invoker.SetEnabled(result);
            context.InvokeAsync(Name, invoker._args);
            return result;
        }

        public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, string FeatureName)
        {
            GetFeatureEnabledInvoker invoker = new GetFeatureEnabledInvoker();
            invoker.SetFeatureName(FeatureName);
            Melmedex.Core.Commands.Output<bool> result = new Melmedex.Core.Commands.Output<bool>();
            invoker.SetEnabled(result);
            context.InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static GetFeatureEnabledInvoker Create()
        {
            return new GetFeatureEnabledInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public GetFeatureEnabledInvoker SetFeatureName(string FeatureName)
        {
            _args["FeatureName"] = FeatureName;
            return this;
        }

        public GetFeatureEnabledInvoker SetEnabled(Melmedex.Core.Commands.Output<bool> Enabled)
        {
            _args["Enabled"] = Enabled;
            return this;
        }


    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SynchronizeLogInvoker
    {
        public static string Name = "SynchronizeLog";

        public static Melmedex.Core.Commands.Output<string> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, object Action, object Status, string Message)
        {
            SynchronizeLogInvoker invoker = new SynchronizeLogInvoker();
            invoker.SetAction(Action );
            invoker.SetStatus(Status );
            invoker.SetMessage(Message);
            Melmedex.Core.Commands.Output<string> result = new Melmedex.Core.Commands.Output<string>();
            invoker.SetContent(result);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
            return result;
        }

        public static string InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, object Action, object Status, string Message)
        {
            SynchronizeLogInvoker invoker = new SynchronizeLogInvoker();
            invoker.SetAction(Action );
            invoker.SetStatus(Status );
            invoker.SetMessage(Message);
            Melmedex.Core.Commands.Output<string> result = new Melmedex.Core.Commands.Output<string>();
            invoker.SetContent(result);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        public static SynchronizeLogInvoker Create()
        {
            return new SynchronizeLogInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public SynchronizeLogInvoker SetAction(object Action)
        {
            _args["Action"] = Action;
            return this;
        }

        public SynchronizeLogInvoker SetStatus(object Status)
        {
            _args["Status"] = Status;
            return this;
        }

        public SynchronizeLogInvoker SetMessage(string Message)
        {
            _args["Message"] = Message;
            return this;
        }

        public SynchronizeLogInvoker SetContent(Melmedex.Core.Commands.Output<string> Content)
        {
            _args["Content"] = Content;
            return this;
        }


    }

    #pragma warning restore
}
