namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using System.Collections.Generic;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.ProjectSchematic.Queries;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSetupStatusInvoker
	{
		public static string Name = "GetSetupStatus";
		
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
		{
			var invoker = new GetSetupStatusInvoker();
			invoker.SetContainer(Container);
            var State = new Output<ComponentState>();
			invoker.SetState(State);
			invoker.SetDefaultState(DefaultState);
			
			context.InvokeAsync(Name, invoker._args);
			return State;
		}
		
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
		{
			var invoker = new GetSetupStatusInvoker();
			invoker.SetContainer(Container);
            var State = new Output<ComponentState>();
			invoker.SetState(State);
			invoker.SetDefaultState(DefaultState);
			
			context.InvokeAsync(Name, invoker._args).Wait();
			return State.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetSetupStatusInvoker Create()
		{
			return new GetSetupStatusInvoker();
		}
		
        public GetSetupStatusInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
        public GetSetupStatusInvoker SetState(object State)
		{
			_args["State"] = State;
			return this;
		}
		
        public GetSetupStatusInvoker SetDefaultState(Dictionary<string, object> DefaultState)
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
