namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetRegionInvoker
	{
		public static string Name = "GetRegion";
		
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Participant, string Name)
		{
			var invoker = new GetRegionInvoker();
			invoker.SetParticipant(Participant);
			invoker.SetName(Name);
            var Region = new Output<DataReference>();
			invoker.SetRegion(Region);
			
			context.InvokeAsync(GetRegionInvoker.Name, invoker._args);
			return Region;
		}
		
        public static DataReference InvokeAndWait(IQueryContext context, DataReference Participant, string Name)
		{
			var invoker = new GetRegionInvoker();
			invoker.SetParticipant(Participant);
			invoker.SetName(Name);
            var Region = new Output<DataReference>();
			invoker.SetRegion(Region);
			
			context.InvokeAsync(GetRegionInvoker.Name, invoker._args).Wait();
			return Region.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetRegionInvoker Create()
		{
			return new GetRegionInvoker();
		}
		
        public GetRegionInvoker SetParticipant(DataReference Participant)
		{
			_args["Participant"] = Participant;
			return this;
		}
		
        public GetRegionInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		
        public GetRegionInvoker SetRegion(Output<DataReference> Region)
		{
			_args["Region"] = Region;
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
