using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class DuplicateSetupInvoker
{
    public static string Name = "DuplicateSetup";

    private ArgumentDictionary _args = new ArgumentDictionary();

    public DuplicateSetupInvoker()
    {
    }

    public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
    {
        Output<DataContainerReference> createdContainer = new Output<DataContainerReference>();
        DuplicateSetupInvoker invoker = Create()
            .SetName(Name)
            .SetContainer(Container)
            .SetUpstreamContainerMap(UpstreamContainerMap)
            .SetCanDestroySourceData(CanDestroySourceData)
            .SetCreatedContainer(createdContainer)
            .SetAllSystemProperties(AllSystemProperties);
        invoker.InvokeAsync(context);
        return createdContainer;
    }

    public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
    {
        Output<DataContainerReference> createdContainer = new Output<DataContainerReference>();
        DuplicateSetupInvoker invoker = Create()
            .SetName(Name)
            .SetContainer(Container)
            .SetUpstreamContainerMap(UpstreamContainerMap)
            .SetCanDestroySourceData(CanDestroySourceData)
            .SetCreatedContainer(createdContainer)
            .SetAllSystemProperties(AllSystemProperties);
        invoker.InvokeAndWait(context);
        return createdContainer.Get();
    }

    public static DuplicateSetupInvoker Create()
    {
        return new DuplicateSetupInvoker();
    }

    public DuplicateSetupInvoker SetName(string Name)
    {
        _args["Name"] = Name;
        return this;
    }

    public DuplicateSetupInvoker SetContainer(DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public DuplicateSetupInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
    {
        _args["UpstreamContainerMap"] = UpstreamContainerMap;
        return this;
    }

    public DuplicateSetupInvoker SetCanDestroySourceData(bool CanDestroySourceData)
    {
        _args["CanDestroySourceData"] = CanDestroySourceData;
        return this;
    }

    public DuplicateSetupInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
    {
        _args["CreatedContainer"] = CreatedContainer;
        return this;
    }

    public DuplicateSetupInvoker SetAllSystemProperties(object AllSystemProperties)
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
