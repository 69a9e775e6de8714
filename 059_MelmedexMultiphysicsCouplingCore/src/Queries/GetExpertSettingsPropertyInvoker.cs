namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetExpertSettingsPropertyInvoker
	{
		public static string Name = "GetExpertSettingsProperty";
		
        public static Output<string> InvokeAsync(IQueryContext context, DataReference ExpertSettings, string Property)
		{
			var invoker = new GetExpertSettingsPropertyInvoker();
			invoker.SetExpertSettings(ExpertSettings);
			invoker.SetProperty(Property);
            var Value = new Output<string>();
			invoker.SetValue(Value);
			
			context.InvokeAsync(Name, invoker._args);
			return Value;
		}
		
        public static string InvokeAndWait(IQueryContext context, DataReference ExpertSettings, string Property)
		{
			var invoker = new GetExpertSettingsPropertyInvoker();
			invoker.SetExpertSettings(ExpertSettings);
			invoker.SetProperty(Property);
            var Value = new Output<string>();
			invoker.SetValue(Value);
			
			context.InvokeAsync(Name, invoker._args).Wait();
			return Value.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetExpertSettingsPropertyInvoker Create()
		{
			return new GetExpertSettingsPropertyInvoker();
		}
		
        public GetExpertSettingsPropertyInvoker SetExpertSettings(DataReference ExpertSettings)
		{
			_args["ExpertSettings"] = ExpertSettings;
			return this;
		}
		
        public GetExpertSettingsPropertyInvoker SetProperty(string Property)
		{
			_args["Property"] = Property;
			return this;
		}
		
        public GetExpertSettingsPropertyInvoker SetValue(Output<string> Value)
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
