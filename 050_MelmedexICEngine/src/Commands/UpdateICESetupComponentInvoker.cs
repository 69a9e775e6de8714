using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.ICEngine.Commands
{
using System.Collections.Generic;
using System.CodeDom.Compiler;

[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class UpdateICESetupComponentInvoker
{
    public static string Name = "UpdateICESetupComponent";

    ArgumentDictionary _args = new ArgumentDictionary();

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
    {
        var createMelviren = new UpdateICESetupComponentInvoker();
        createMelviren.SetContainer(Container);
        return ((IQueryContext)context).InvokeAsync(UpdateICESetupComponentInvoker.Name, createMelviren._args);
    }
    
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
    {
        var createMelviren = new UpdateICESetupComponentInvoker();
        createMelviren.SetContainer(Container);
        ((IQueryContext)context).InvokeAsync(UpdateICESetupComponentInvoker.Name, createMelviren._args).Wait();
    }
    
    public static UpdateICESetupComponentInvoker Create()
    {
        return new UpdateICESetupComponentInvoker();
    }
    public UpdateICESetupComponentInvoker SetContainer(DataContainerReference Container)
    {
        ((Dictionary<string, object>)_args)["Container"] = Container;
        return this;
    }

    public void InvokeAndWait(IProtectedContext context)
    {
        ((IQueryContext)context).InvokeAsync(UpdateICESetupComponentInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        return ((IQueryContext)context).InvokeAsync(UpdateICESetupComponentInvoker.Name, _args);
    }
}
}
