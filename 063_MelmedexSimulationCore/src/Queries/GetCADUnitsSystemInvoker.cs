using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCADUnitsSystemInvoker
    {
        public static string Name = "GetCADUnitsSystem";

        ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Model)
        {
            var invoker = new GetCADUnitsSystemInvoker();
            invoker.SetModel(Model);
            var UnitsSystem = new Output<string>();
            invoker.SetUnitsSystem(UnitsSystem);
            context.InvokeAsync(Name, invoker._args);
            return UnitsSystem;
        }

        public static string InvokeAndWait(IQueryContext context, DataContainerReference Model)
        {
            var invoker = new GetCADUnitsSystemInvoker();
            invoker.SetModel(Model);
            var UnitsSystem = new Output<string>();
            invoker.SetUnitsSystem(UnitsSystem);
            context.InvokeAsync(Name, invoker._args).Wait();
            return UnitsSystem.Get();
        }

        public static GetCADUnitsSystemInvoker Create()
        {
            return new GetCADUnitsSystemInvoker();
        }

        public GetCADUnitsSystemInvoker SetModel(DataContainerReference Model)
        {
            _args[@"Model"] = Model;
            return this;
        }

        public GetCADUnitsSystemInvoker SetUnitsSystem(Output<string> UnitsSystem)
        {
            _args[@"UnitsSystem"] = UnitsSystem;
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
