using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands
{
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CanDuplicateModelInvoker
{
    public static string Name = "CanDuplicateModel";

    private ArgumentDictionary _args = new ArgumentDictionary();

    public CanDuplicateModelInvoker()
    {
    }

    public static Output<bool> InvokeAsync(IQueryContext context, object DuplicatingSystemProperties, object NewSystemProperties)
    {
        Output<bool> canDuplicate = new Output<bool>();
        CanDuplicateModelInvoker invoker = Create()
            .SetDuplicatingSystemProperties(DuplicatingSystemProperties)
            .SetNewSystemProperties(NewSystemProperties)
            .SetCanDuplicate(canDuplicate);
        invoker.InvokeAsync(context);
        return canDuplicate;
    }

    public static bool InvokeAndWait(IQueryContext context, object DuplicatingSystemProperties, object NewSystemProperties)
    {
        Output<bool> canDuplicate = new Output<bool>();
        CanDuplicateModelInvoker invoker = Create()
            .SetDuplicatingSystemProperties(DuplicatingSystemProperties)
            .SetNewSystemProperties(NewSystemProperties)
            .SetCanDuplicate(canDuplicate);
        invoker.InvokeAndWait(context);
        return canDuplicate.Get();
    }

    public static CanDuplicateModelInvoker Create()
    {
        return new CanDuplicateModelInvoker();
    }

    public CanDuplicateModelInvoker SetDuplicatingSystemProperties(object DuplicatingSystemProperties)
    {
        _args["DuplicatingSystemProperties"] = DuplicatingSystemProperties;
        return this;
    }

    public CanDuplicateModelInvoker SetNewSystemProperties(object NewSystemProperties)
    {
        _args["NewSystemProperties"] = NewSystemProperties;
        return this;
    }

    public CanDuplicateModelInvoker SetCanDuplicate(Output<bool> CanDuplicate)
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
