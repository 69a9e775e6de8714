using System.Collections.ObjectModel;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetEnvironmentVariablesForRsmDpUpdateInvoker
    {     
        public static Output<ReadOnlyCollection<string>> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            invoker.SetContainer( Container);

            var Environment = new Output<ReadOnlyCollection<string>>();
            invoker.SetEnvironment( Environment);

            // Args will include wrapped versions of the variables specified above
            context.InvokeAsync(Name, invoker._args);

            return Environment;
        }

        public static ReadOnlyCollection<string> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            invoker.SetContainer( Container);

            var Environment = new Output<ReadOnlyCollection<string>>();
            invoker.SetEnvironment( Environment);

            // Args will include wrapped versions of the variables specified above
            context.InvokeAsync(Name, invoker._args).Wait();

            return Environment.Get();
        }

        public static GetEnvironmentVariablesForRsmDpUpdateInvoker Create()
        {
            return new GetEnvironmentVariablesForRsmDpUpdateInvoker();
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

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetEnvironmentVariablesForRsmDpUpdate";
    }
}
