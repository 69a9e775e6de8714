using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands
{
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CanDuplicateResultsInvoker
{
    public static string Name = "CanDuplicateResults";

    private ArgumentDictionary _args = new ArgumentDictionary();

    public CanDuplicateResultsInvoker()
    {
    }

    public static Output<bool> InvokeAsync(IQueryContext context, Dictionary<string, List<string>> DuplicatingSystemProperties, Dictionary<string, List<string>> NewSystemProperties)
    {
        Output<bool> canDuplicate = new Output<bool>();
        CanDuplicateResultsInvoker invoker = Create()
            .SetDuplicatingSystemProperties(DuplicatingSystemProperties)
            .SetNewSystemProperties(NewSystemProperties)
            .SetCanDuplicate(canDuplicate);
        invoker.InvokeAsync(context);
        return canDuplicate;
    }

    public static bool InvokeAndWait(IQueryContext context, Dictionary<string, List<string>> DuplicatingSystemProperties, Dictionary<string, List<string>> NewSystemProperties)
    {
        Output<bool> canDuplicate = new Output<bool>();
        CanDuplicateResultsInvoker invoker = Create()
            .SetDuplicatingSystemProperties(DuplicatingSystemProperties)
            .SetNewSystemProperties(NewSystemProperties)
            .SetCanDuplicate(canDuplicate);
        invoker.InvokeAndWait(context);
        return canDuplicate.Get();
    }

    public static CanDuplicateResultsInvoker Create()
    {
        return new CanDuplicateResultsInvoker();
    }

    public CanDuplicateResultsInvoker SetDuplicatingSystemProperties(Dictionary<string, List<string>> DuplicatingSystemProperties)
    {
        _args["DuplicatingSystemProperties"] = DuplicatingSystemProperties;
        return this;
    }

    public CanDuplicateResultsInvoker SetNewSystemProperties(Dictionary<string, List<string>> NewSystemProperties)
    {
        _args["NewSystemProperties"] = NewSystemProperties;
        return this;
    }

    public CanDuplicateResultsInvoker SetCanDuplicate(Output<bool> CanDuplicate)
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
