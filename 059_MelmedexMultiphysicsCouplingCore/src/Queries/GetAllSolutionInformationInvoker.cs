namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetAllSolutionInformationInvoker
	{
		public static string Name = "GetAllSolutionInformation";
		
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			var invoker = new GetAllSolutionInformationInvoker();
			invoker.SetContainer(Container);
            var SolutionInformations = new Output<DataReferenceSet>();
			invoker.SetSolutionInformations(SolutionInformations);
			
			context.InvokeAsync(Name, invoker._args);
			return SolutionInformations;
		}
		
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			var invoker = new GetAllSolutionInformationInvoker();
			invoker.SetContainer(Container);
            var SolutionInformations = new Output<DataReferenceSet>();
			invoker.SetSolutionInformations(SolutionInformations);
			
			context.InvokeAsync(Name, invoker._args).Wait();
			return SolutionInformations.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetAllSolutionInformationInvoker Create()
		{
			return new GetAllSolutionInformationInvoker();
		}
		
        public GetAllSolutionInformationInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
        public GetAllSolutionInformationInvoker SetSolutionInformations(Output<DataReferenceSet> SolutionInformations)
		{
			_args["SolutionInformations"] = SolutionInformations;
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
