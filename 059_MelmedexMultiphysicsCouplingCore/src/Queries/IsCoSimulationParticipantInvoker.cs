#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using System.CodeDom.Compiler;
	[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public class IsCoSimulationParticipantInvoker
	{
		public static string Name = "IsCoSimulationParticipant";
		private ArgumentDictionary _args = new ArgumentDictionary();
		public IsCoSimulationParticipantInvoker()
		{
		}
		public static Output<bool> InvokeAsync(IQueryContext context, DataReference Participant)
		{
			var invoker = new IsCoSimulationParticipantInvoker();
			invoker.SetParticipant(Participant);
			var IsCoSimulation = new Output<bool>();
			invoker.SetIsCoSimulation(IsCoSimulation);
			context.InvokeAsync(Name, invoker._args);
			return IsCoSimulation;
		}
		public static bool InvokeAndWait(IQueryContext context, DataReference Participant)
		{
			var invoker = new IsCoSimulationParticipantInvoker();
			invoker.SetParticipant(Participant);
			var IsCoSimulation = new Output<bool>();
			invoker.SetIsCoSimulation(IsCoSimulation);
			context.InvokeAsync(Name, invoker._args).Wait();
			return IsCoSimulation.Get();
		}
		public static IsCoSimulationParticipantInvoker Create()
		{
			return new IsCoSimulationParticipantInvoker();
		}
		public IsCoSimulationParticipantInvoker SetParticipant(DataReference Participant)
		{
			_args["Participant"] = Participant;
			return this;
		}
		public IsCoSimulationParticipantInvoker SetIsCoSimulation(Output<bool> IsCoSimulation)
		{
			_args["IsCoSimulation"] = IsCoSimulation;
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
