namespace Melmedex.AUTODYN.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAnalysisStatusInvoker
    {
        public static string Name = "GetAnalysisStatus";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Object DefaultState)
        {
            var invoker = new GetAnalysisStatusInvoker();
            invoker.SetContainer(Container);
            var result = new Output<ComponentState>();
            invoker.SetState(result);
            invoker.SetDefaultState(DefaultState);
            context.InvokeAsync(GetAnalysisStatusInvoker.Name, invoker._args);
            return result;
        }

        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Object DefaultState)
        {
            var invoker = new GetAnalysisStatusInvoker();
            invoker.SetContainer(Container);
            var result = new Output<ComponentState>();
            invoker.SetState(result);
            invoker.SetDefaultState(DefaultState);
            context.InvokeAsync(GetAnalysisStatusInvoker.Name, invoker._args).Wait();
            return result.Get();
        }

        public static GetAnalysisStatusInvoker Create()
        {
            return new GetAnalysisStatusInvoker();
        }

        public GetAnalysisStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetAnalysisStatusInvoker SetState(Object State)
        {
            _args["State"] = State;
            return this;
        }

        public GetAnalysisStatusInvoker SetDefaultState(Object DefaultState)
        {
            _args["DefaultState"] = DefaultState;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetAnalysisStatusInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetAnalysisStatusInvoker.Name, _args);
        }
    }
}
