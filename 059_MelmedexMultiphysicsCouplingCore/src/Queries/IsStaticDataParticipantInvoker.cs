#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using System.CodeDom.Compiler;
	[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public class IsStaticDataParticipantInvoker
	{
		public static string Name = "IsStaticDataParticipant";
		private ArgumentDictionary _args = new ArgumentDictionary();
		public IsStaticDataParticipantInvoker()
		{
		}
		public static Output<bool> InvokeAsync(IQueryContext context, DataReference Participant)
		{
			var invoker = new IsStaticDataParticipantInvoker();
			invoker.SetParticipant(Participant);
			var IsStaticData = new Output<bool>();
			invoker.SetIsStaticData(IsStaticData);
			context.InvokeAsync(Name, invoker._args);
			return IsStaticData;
		}
		public static bool InvokeAndWait(IQueryContext context, DataReference Participant)
		{
			var invoker = new IsStaticDataParticipantInvoker();
			invoker.SetParticipant(Participant);
			var IsStaticData = new Output<bool>();
			invoker.SetIsStaticData(IsStaticData);
			context.InvokeAsync(Name, invoker._args).Wait();
			return IsStaticData.Get();
		}
		public static IsStaticDataParticipantInvoker Create()
		{
			return new IsStaticDataParticipantInvoker();
		}
		public IsStaticDataParticipantInvoker SetParticipant(DataReference Participant)
		{
			_args["Participant"] = Participant;
			return this;
		}
		public IsStaticDataParticipantInvoker SetIsStaticData(Output<bool> IsStaticData)
		{
			_args["IsStaticData"] = IsStaticData;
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
