namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetParticipantsQueryInvoker
	{
		public static string Name = "GetParticipantsQuery";
		
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			var invoker = new GetParticipantsQueryInvoker();
			invoker.SetContainer(Container);
            var Participants = new Output<DataReferenceSet>();
			invoker.SetParticipants(Participants);
			
			context.InvokeAsync(Name, invoker._args);
			return Participants;
		}
		
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			var invoker = new GetParticipantsQueryInvoker();
			invoker.SetContainer(Container);
            var Participants = new Output<DataReferenceSet>();
			invoker.SetParticipants(Participants);
			
			context.InvokeAsync(Name, invoker._args).Wait();
			return Participants.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetParticipantsQueryInvoker Create()
		{
			return new GetParticipantsQueryInvoker();
		}
		
        public GetParticipantsQueryInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
        public GetParticipantsQueryInvoker SetParticipants(Output<DataReferenceSet> Participants)
		{
			_args["Participants"] = Participants;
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
