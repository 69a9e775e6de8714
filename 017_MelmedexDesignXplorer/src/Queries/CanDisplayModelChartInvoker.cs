using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
     [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanDisplayModelChartInvoker
    {
        public static string Name = "CanDisplayModelChart";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<bool> InvokeAsync(
                                        IQueryContext context,
                                        DataReference Model,
                                        Object Type)
        {
            var invoker = new CanDisplayModelChartInvoker();
            invoker.SetModel(Model);
            invoker.SetType(Type);

            var result = new Output<bool>();
            invoker.SetState(result);

            context.InvokeAsync(Name, invoker._args);
            return result;
        }

        public static bool InvokeAndWait(
                                        IQueryContext context,
                                        DataReference Model,
                                        Object Type)
        {
            var invoker = new CanDisplayModelChartInvoker();
            invoker.SetModel(Model);
            invoker.SetType(Type);

            var result = new Output<bool>();
            invoker.SetState(result);
            context.InvokeAsync(Name, invoker._args).Wait();

            return result.Get();
        }

        public static CanDisplayModelChartInvoker Create()
        {
            return new CanDisplayModelChartInvoker();
        }

        public CanDisplayModelChartInvoker SetModel(DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }
        public CanDisplayModelChartInvoker SetType(Object Type)
        {
            _args["Type"] = Type;
            return this;
        }
        public CanDisplayModelChartInvoker SetState(Output<bool> State)
        {
            _args["State"] = State;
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
