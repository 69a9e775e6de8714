using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class DuplicateResultsInvoker
{
    public static string Name = "DuplicateResults";

    private ArgumentDictionary _args = new ArgumentDictionary();

    public DuplicateResultsInvoker()
    {
    }

    public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
    {
        Output<DataContainerReference> createdContainer = new Output<DataContainerReference>();
        DuplicateResultsInvoker invoker = Create()
            .SetName(Name)
            .SetContainer(Container)
            .SetUpstreamContainerMap(UpstreamContainerMap)
            .SetCreatedContainer(createdContainer)
            .SetCanDestroySourceData(CanDestroySourceData)
            .SetAllSystemProperties(AllSystemProperties);
        invoker.InvokeAsync(context);
        return createdContainer;
    }

    public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
    {
        Output<DataContainerReference> createdContainer = new Output<DataContainerReference>();
        DuplicateResultsInvoker invoker = Create()
            .SetName(Name)
            .SetContainer(Container)
            .SetUpstreamContainerMap(UpstreamContainerMap)
            .SetCreatedContainer(createdContainer)
            .SetCanDestroySourceData(CanDestroySourceData)
            .SetAllSystemProperties(AllSystemProperties);
        invoker.InvokeAndWait(context);
        return createdContainer.Get();
    }

    public static DuplicateResultsInvoker Create()
    {
        return new DuplicateResultsInvoker();
    }

    public DuplicateResultsInvoker SetName(string Name)
    {
        _args["Name"] = Name;
        return this;
    }

    public DuplicateResultsInvoker SetContainer(DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public DuplicateResultsInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
    {
        _args["UpstreamContainerMap"] = UpstreamContainerMap;
        return this;
    }

    public DuplicateResultsInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
    {
        _args["CreatedContainer"] = CreatedContainer;
        return this;
    }

    public DuplicateResultsInvoker SetCanDestroySourceData(bool CanDestroySourceData)
    {
        _args["CanDestroySourceData"] = CanDestroySourceData;
        return this;
    }

    public DuplicateResultsInvoker SetAllSystemProperties(object AllSystemProperties)
    {
        _args["AllSystemProperties"] = AllSystemProperties;
        return this;
    }

    public void InvokeAndWait(IProtectedContext context)
    {
        context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        return context.InvokeAsync(Name, _args);
    }
}

}
