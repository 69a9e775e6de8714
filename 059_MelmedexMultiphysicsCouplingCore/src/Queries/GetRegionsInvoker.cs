namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetRegionsInvoker
	{
		public static string Name = "GetRegions";
		
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataReference Participant)
		{
			var invoker = new GetRegionsInvoker();
			invoker.SetParticipant(Participant);
            var Regions = new Output<DataReferenceSet>();
			invoker.SetRegions(Regions);
			
			context.InvokeAsync(Name, invoker._args);
			return Regions;
		}
		
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Participant)
		{
			var invoker = new GetRegionsInvoker();
			invoker.SetParticipant(Participant);
            var Regions = new Output<DataReferenceSet>();
			invoker.SetRegions(Regions);
			
			context.InvokeAsync(Name, invoker._args).Wait();
			return Regions.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetRegionsInvoker Create()
		{
			return new GetRegionsInvoker();
		}
		
        public GetRegionsInvoker SetParticipant(DataReference Participant)
		{
			_args["Participant"] = Participant;
			return this;
		}
		
        public GetRegionsInvoker SetRegions(Output<DataReferenceSet> Regions)
		{
			_args["Regions"] = Regions;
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
