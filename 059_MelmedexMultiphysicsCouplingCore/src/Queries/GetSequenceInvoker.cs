namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSequenceInvoker
	{
		public static string Name = "GetSequence";
		
        public static Output<int> InvokeAsync(IQueryContext context, DataReference SequenceControls, DataReference Participant)
		{
			var invoker = new GetSequenceInvoker();
			invoker.SetSequenceControls(SequenceControls);
			invoker.SetParticipant(Participant);
            var Value = new Output<int>();
			invoker.SetValue(Value);
			
			context.InvokeAsync(Name, invoker._args);
			return Value;
		}
		
        public static int InvokeAndWait(IQueryContext context, DataReference SequenceControls, DataReference Participant)
		{
			var invoker = new GetSequenceInvoker();
			invoker.SetSequenceControls(SequenceControls);
			invoker.SetParticipant(Participant);
            var Value = new Output<int>();
			invoker.SetValue(Value);
			
			context.InvokeAsync(Name, invoker._args).Wait();
			return Value.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetSequenceInvoker Create()
		{
			return new GetSequenceInvoker();
		}
		
        public GetSequenceInvoker SetSequenceControls(DataReference SequenceControls)
		{
			_args["SequenceControls"] = SequenceControls;
			return this;
		}
		
        public GetSequenceInvoker SetParticipant(DataReference Participant)
		{
			_args["Participant"] = Participant;
			return this;
		}
		
        public GetSequenceInvoker SetValue(Output<int> Value)
		{
			_args["Value"] = Value;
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
