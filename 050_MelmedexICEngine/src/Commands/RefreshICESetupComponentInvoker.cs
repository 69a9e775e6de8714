using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.ICEngine.Commands
{
using System.Collections.Generic;
using System.CodeDom.Compiler;

[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class RefreshICESetupComponentInvoker
{
    public static string Name = "RefreshICESetupComponent";

    ArgumentDictionary _args = new ArgumentDictionary();

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object UpstreamList)
    {
        var createMelviren = new RefreshICESetupComponentInvoker();
        createMelviren.SetContainer(Container);
        createMelviren.SetUpstreamList(UpstreamList);
        return ((IQueryContext)context).InvokeAsync(RefreshICESetupComponentInvoker.Name, createMelviren._args);
    }
    
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object UpstreamList)
    {
        var createMelviren = new RefreshICESetupComponentInvoker();
        createMelviren.SetContainer(Container);
        createMelviren.SetUpstreamList(UpstreamList);
        ((IQueryContext)context).InvokeAsync(RefreshICESetupComponentInvoker.Name, createMelviren._args).Wait();
    }
    
    public static RefreshICESetupComponentInvoker Create()
    {
        return new RefreshICESetupComponentInvoker();
    }
    public RefreshICESetupComponentInvoker SetContainer(DataContainerReference Container)
    {
        ((Dictionary<string, object>)_args)["Container"] = Container;
        return this;
    }
    public RefreshICESetupComponentInvoker SetUpstreamList(object UpstreamList)
    {
        ((Dictionary<string, object>)_args)["UpstreamList"] = UpstreamList;
        return this;
    }

    public void InvokeAndWait(IProtectedContext context)
    {
        ((IQueryContext)context).InvokeAsync(RefreshICESetupComponentInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        return ((IQueryContext)context).InvokeAsync(RefreshICESetupComponentInvoker.Name, _args);
    }
}
}
