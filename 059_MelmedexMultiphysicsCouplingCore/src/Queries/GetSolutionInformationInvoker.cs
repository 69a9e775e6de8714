namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSolutionInformationInvoker
	{
		public static string Name = "GetSolutionInformation";
		
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container, string Name)
		{
			var invoker = new GetSolutionInformationInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
            var SolutionInformation = new Output<DataReference>();
			invoker.SetSolutionInformation(SolutionInformation);
			
			context.InvokeAsync(GetSolutionInformationInvoker.Name, invoker._args);
			return SolutionInformation;
		}
		
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container, string Name)
		{
			var invoker = new GetSolutionInformationInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
            var SolutionInformation = new Output<DataReference>();
			invoker.SetSolutionInformation(SolutionInformation);
			
			context.InvokeAsync(GetSolutionInformationInvoker.Name, invoker._args).Wait();
			return SolutionInformation.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetSolutionInformationInvoker Create()
		{
			return new GetSolutionInformationInvoker();
		}
		
        public GetSolutionInformationInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
        public GetSolutionInformationInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		
        public GetSolutionInformationInvoker SetSolutionInformation(Output<DataReference> SolutionInformation)
		{
			_args["SolutionInformation"] = SolutionInformation;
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
