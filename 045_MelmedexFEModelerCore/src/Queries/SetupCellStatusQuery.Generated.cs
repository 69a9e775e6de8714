using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel.ProjectSystem; // [Melmedex.FEModeler.Core.Queries.SetupCellStatus - Parameter]
using Melmedex.ProjectSchematic.Queries;


//
// WARNING: This code was generated.
//          It will be overwritten the next time this file is generated.
//          To change, edit the metadata and regenerate.
//



namespace Melmedex.FEModeler.Core.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetupCellStatusInvoker
	{
		public static string Name = "SetupCellStatus";

		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<ComponentState> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object DefaultState)
		{
			SetupCellStatusInvoker invoker = new SetupCellStatusInvoker();
			invoker.SetContainer(Container);
			invoker.SetDefaultState(DefaultState);

			Output<ComponentState> State = new Output<ComponentState>();
			invoker.SetState(State);
			context.InvokeAsync(Name, invoker._args);
			return State;
		}

		public static ComponentState InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object DefaultState)
		{
			SetupCellStatusInvoker invoker = new SetupCellStatusInvoker();
			invoker.SetContainer(Container);
			invoker.SetDefaultState(DefaultState);

			Output<ComponentState> State = new Output<ComponentState>();
			invoker.SetState(State);
			context.InvokeAsync(Name, invoker._args).Wait();
			return State.Get();
		}

		public static SetupCellStatusInvoker Create()
		{
			return new SetupCellStatusInvoker();
		}

		public SetupCellStatusInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public SetupCellStatusInvoker SetDefaultState(object DefaultState)
		{
			_args["DefaultState"] = DefaultState;
			return this;
		}
		public SetupCellStatusInvoker SetState(object State)
		{
			_args["State"] = State;
			return this;
		}

		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(SetupCellStatusInvoker.Name, _args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(SetupCellStatusInvoker.Name, _args);
		}
	}
}
