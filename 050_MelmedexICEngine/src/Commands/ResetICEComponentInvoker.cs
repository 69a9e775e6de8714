using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.ICEngine.Commands
{
using System.Collections.Generic;
using System.CodeDom.Compiler;

[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ResetICEComponentInvoker
{
    public static string Name = "ResetICEComponent";

    ArgumentDictionary _args = new ArgumentDictionary();

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
    {
        var createMelviren = new ResetICEComponentInvoker();
        createMelviren.SetContainer(Container);
        return ((IQueryContext)context).InvokeAsync(ResetICEComponentInvoker.Name, createMelviren._args);
    }
    
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
    {
        var createMelviren = new ResetICEComponentInvoker();
        createMelviren.SetContainer(Container);
        ((IQueryContext)context).InvokeAsync(ResetICEComponentInvoker.Name, createMelviren._args).Wait();
    }
    
    public static ResetICEComponentInvoker Create()
    {
        return new ResetICEComponentInvoker();
    }
    public ResetICEComponentInvoker SetContainer(DataContainerReference Container)
    {
        ((Dictionary<string, object>)_args)["Container"] = Container;
        return this;
    }

    public void InvokeAndWait(IProtectedContext context)
    {
        ((IQueryContext)context).InvokeAsync(ResetICEComponentInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        return ((IQueryContext)context).InvokeAsync(ResetICEComponentInvoker.Name, _args);
    }
}
}
