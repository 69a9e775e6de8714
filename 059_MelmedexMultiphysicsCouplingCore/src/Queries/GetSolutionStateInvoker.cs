#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.Units;
	using Melmedex.ProjectSchematic.Queries;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSolutionStateInvoker
	{
		public static string Name = "GetSolutionState";
		private ArgumentDictionary _args = new ArgumentDictionary();
		public GetSolutionStateInvoker()
		{
		}
		public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
		{
			var invoker = new GetSolutionStateInvoker();
			invoker.SetContainer(Container);
			var State = new Output<ComponentState>();
			invoker.SetState(State);
			invoker.SetDefaultState(DefaultState);
			context.InvokeAsync(Name, invoker._args);
			return State;
		}
		public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
		{
			var invoker = new GetSolutionStateInvoker();
			invoker.SetContainer(Container);
			var State = new Output<ComponentState>();
			invoker.SetState(State);
			invoker.SetDefaultState(DefaultState);
			context.InvokeAsync(Name, invoker._args).Wait();
			return State.Get();
		}
		public static GetSolutionStateInvoker Create()
		{
			return new GetSolutionStateInvoker();
		}
		public GetSolutionStateInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		public GetSolutionStateInvoker SetState(object State)
		{
			_args["State"] = State;
			return this;
		}
		public GetSolutionStateInvoker SetDefaultState(Dictionary<string, object> DefaultState)
		{
			_args["DefaultState"] = DefaultState;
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
#pragma warning restore 1591
