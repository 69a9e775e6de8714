using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.ICEngine.Commands
{
using System.Collections.Generic;
using System.CodeDom.Compiler;

[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ResetICESetupComponentInvoker
{
    public static string Name = "ResetICESetupComponent";

    ArgumentDictionary _args = new ArgumentDictionary();

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
    {
        var createMelviren = new ResetICESetupComponentInvoker();
        createMelviren.SetContainer(Container);
        return ((IQueryContext)context).InvokeAsync(ResetICESetupComponentInvoker.Name, createMelviren._args);
    }
    
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
    {
        var createMelviren = new ResetICESetupComponentInvoker();
        createMelviren.SetContainer(Container);
        ((IQueryContext)context).InvokeAsync(ResetICESetupComponentInvoker.Name, createMelviren._args).Wait();
    }
    
    public static ResetICESetupComponentInvoker Create()
    {
        return new ResetICESetupComponentInvoker();
    }
    public ResetICESetupComponentInvoker SetContainer(DataContainerReference Container)
    {
        ((Dictionary<string, object>)_args)["Container"] = Container;
        return this;
    }

    public void InvokeAndWait(IProtectedContext context)
    {
        ((IQueryContext)context).InvokeAsync(ResetICESetupComponentInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        return ((IQueryContext)context).InvokeAsync(ResetICESetupComponentInvoker.Name, _args);
    }
}
}
