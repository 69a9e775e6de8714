using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands
{
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CanDuplicateEnhancedModelInvoker
{
    public static string Name = "CanDuplicateEnhancedModel";

    private ArgumentDictionary _args = new ArgumentDictionary();

    public CanDuplicateEnhancedModelInvoker()
    {
    }

    public static Output<bool> InvokeAsync(IQueryContext context, object DuplicatingSystemProperties, object NewSystemProperties)
    {
        Output<bool> canDuplicate = new Output<bool>();
        CanDuplicateEnhancedModelInvoker invoker = Create()
            .SetDuplicatingSystemProperties(DuplicatingSystemProperties)
            .SetNewSystemProperties(NewSystemProperties)
            .SetCanDuplicate(canDuplicate);
        invoker.InvokeAsync(context);
        return canDuplicate;
    }

    public static bool InvokeAndWait(IQueryContext context, object DuplicatingSystemProperties, object NewSystemProperties)
    {
        Output<bool> canDuplicate = new Output<bool>();
        CanDuplicateEnhancedModelInvoker invoker = Create()
            .SetDuplicatingSystemProperties(DuplicatingSystemProperties)
            .SetNewSystemProperties(NewSystemProperties)
            .SetCanDuplicate(canDuplicate);
        invoker.InvokeAndWait(context);
        return canDuplicate.Get();
    }

    public static CanDuplicateEnhancedModelInvoker Create()
    {
        return new CanDuplicateEnhancedModelInvoker();
    }

    public CanDuplicateEnhancedModelInvoker SetDuplicatingSystemProperties(object DuplicatingSystemProperties)
    {
        _args["DuplicatingSystemProperties"] = DuplicatingSystemProperties;
        return this;
    }

    public CanDuplicateEnhancedModelInvoker SetNewSystemProperties(object NewSystemProperties)
    {
        _args["NewSystemProperties"] = NewSystemProperties;
        return this;
    }

    public CanDuplicateEnhancedModelInvoker SetCanDuplicate(Output<bool> CanDuplicate)
    {
        _args["CanDuplicate"] = CanDuplicate;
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
