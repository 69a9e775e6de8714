using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.ICEngine.Commands
{
using System.Collections.Generic;
using System.CodeDom.Compiler;

[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class RefreshICEComponentInvoker
{
    public static string Name = "RefreshICEComponent";

    ArgumentDictionary _args = new ArgumentDictionary();

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object UpstreamList)
    {
        var createMelviren = new RefreshICEComponentInvoker();
        createMelviren.SetContainer(Container);
        createMelviren.SetUpstreamList(UpstreamList);
        return ((IQueryContext)context).InvokeAsync(RefreshICEComponentInvoker.Name, createMelviren._args);
    }
    
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object UpstreamList)
    {
        var createMelviren = new RefreshICEComponentInvoker();
        createMelviren.SetContainer(Container);
        createMelviren.SetUpstreamList(UpstreamList);
        ((IQueryContext)context).InvokeAsync(RefreshICEComponentInvoker.Name, createMelviren._args).Wait();
    }
    
    public static RefreshICEComponentInvoker Create()
    {
        return new RefreshICEComponentInvoker();
    }
    public RefreshICEComponentInvoker SetContainer(DataContainerReference Container)
    {
        ((Dictionary<string, object>)_args)["Container"] = Container;
        return this;
    }
    public RefreshICEComponentInvoker SetUpstreamList(object UpstreamList)
    {
        ((Dictionary<string, object>)_args)["UpstreamList"] = UpstreamList;
        return this;
    }

    public void InvokeAndWait(IProtectedContext context)
    {
        ((IQueryContext)context).InvokeAsync(RefreshICEComponentInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        return ((IQueryContext)context).InvokeAsync(RefreshICEComponentInvoker.Name, _args);
    }
}
}
