using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;

namespace Melmedex.Simulation.Core.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetEnvironmentVariablesForRsmDpUpdateInvoker
    {
        public static string Name = "GetEnvironmentVariablesForRsmDpUpdate";
        public static Output<ReadOnlyCollection<string>> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetEnvironmentVariablesForRsmDpUpdateInvoker inv = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            inv.SetContainer(Container);
            Output<ReadOnlyCollection<string>> _o = new Output<ReadOnlyCollection<string>>();
            inv.SetEnvironment(_o);
            context.InvokeAsync(Name, inv._args);
            return _o;
        }
        public static ReadOnlyCollection<string> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetEnvironmentVariablesForRsmDpUpdateInvoker inv = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            inv.SetContainer(Container);
            Output<ReadOnlyCollection<string>> _o = new Output<ReadOnlyCollection<string>>();
            inv.SetEnvironment(_o);
            context.InvokeAsync(Name, inv._args).Wait();
            return _o.Get();
        }
        public GetEnvironmentVariablesForRsmDpUpdateInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetEnvironmentVariablesForRsmDpUpdateInvoker SetEnvironment(object Environment)
        {
            _args["Environment"] = Environment;
            return this;
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static GetEnvironmentVariablesForRsmDpUpdateInvoker Create()
        {
            return new GetEnvironmentVariablesForRsmDpUpdateInvoker();
        }
    }
}
