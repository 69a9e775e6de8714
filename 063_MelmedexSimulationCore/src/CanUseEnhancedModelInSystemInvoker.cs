using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanUseEnhancedModelInSystemInvoker
    {
        public static string Name = "CanUseEnhancedModelInSystem";

        ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<bool> InvokeAsync(IQueryContext context, object SystemProperties)
        {
            var invoker = new CanUseEnhancedModelInSystemInvoker();
            invoker.SetSystemProperties(SystemProperties);
            var CanUse = new Output<bool>();
            invoker.SetCanUse(CanUse);
            context.InvokeAsync(Name, invoker._args);
            return CanUse;
        }

        public static bool InvokeAndWait(IQueryContext context, object SystemProperties)
        {
            var invoker = new CanUseEnhancedModelInSystemInvoker();
            invoker.SetSystemProperties(SystemProperties);
            var CanUse = new Output<bool>();
            invoker.SetCanUse(CanUse);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CanUse.Get();
        }

        public static CanUseEnhancedModelInSystemInvoker Create()
        {
            return new CanUseEnhancedModelInSystemInvoker();
        }

        public CanUseEnhancedModelInSystemInvoker SetSystemProperties(object SystemProperties)
        {
            _args[@"SystemProperties"] = SystemProperties;
            return this;
        }

        public CanUseEnhancedModelInSystemInvoker SetCanUse(Output<bool> CanUse)
        {
            _args[@"CanUse"] = CanUse;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
