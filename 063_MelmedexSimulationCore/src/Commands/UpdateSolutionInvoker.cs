using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSolutionInvoker
    {
        public static string Name = "UpdateSolution";

        public static Output<UpdateState> InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container,
            object RemainingDownstreamContainers,
            object UpdateOptions)
        {
            var q = new UpdateSolutionInvoker();
            q.SetContainer(Container);
            q.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            q.SetUpdateOptions(UpdateOptions);
            var ret = new Output<UpdateState>();
            q.SetUpdateState(ret);
            context.InvokeAsync(Name, q._args);
            return ret;
        }

        public static UpdateState InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container,
            object RemainingDownstreamContainers,
            object UpdateOptions)
        {
            var q = new UpdateSolutionInvoker();
            q.SetContainer(Container);
            q.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            q.SetUpdateOptions(UpdateOptions);
            var ret = new Output<UpdateState>();
            q.SetUpdateState(ret);
            context.InvokeAsync(Name, q._args).Wait();
            return ret.Get();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static UpdateSolutionInvoker Create()
        {
            return new UpdateSolutionInvoker();
        }

        public UpdateSolutionInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public UpdateSolutionInvoker SetRemainingDownstreamContainers(object RemainingDownstreamContainers)
        {
            _args["RemainingDownstreamContainers"] = RemainingDownstreamContainers;
            return this;
        }

        public UpdateSolutionInvoker SetUpdateOptions(object UpdateOptions)
        {
            _args["UpdateOptions"] = UpdateOptions;
            return this;
        }

        public UpdateSolutionInvoker SetUpdateState(object UpdateState)
        {
            _args["UpdateState"] = UpdateState;
            return this;
        }


        public void InvokeAndWait(
            IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(
            IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
