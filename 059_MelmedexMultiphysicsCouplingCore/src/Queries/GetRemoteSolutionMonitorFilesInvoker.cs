namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using System.Collections.Generic;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetRemoteSolutionMonitorFilesInvoker
	{
		public static string Name = "GetRemoteSolutionMonitorFiles";
		
        public static Output<List<string>> InvokeAsync(IQueryContext context, DataContainerReference Container, Output<string> AddinDirectoryName)
		{
			var invoker = new GetRemoteSolutionMonitorFilesInvoker();
			invoker.SetContainer(Container);
			invoker.SetAddinDirectoryName(AddinDirectoryName);
            var MonitorFiles = new Output<List<string>>();
			invoker.SetMonitorFiles(MonitorFiles);
			
			context.InvokeAsync(Name, invoker._args);
			return MonitorFiles;
		}
		
        public static List<string> InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<string> AddinDirectoryName)
		{
			var invoker = new GetRemoteSolutionMonitorFilesInvoker();
			invoker.SetContainer(Container);
			invoker.SetAddinDirectoryName(AddinDirectoryName);
            var MonitorFiles = new Output<List<string>>();
			invoker.SetMonitorFiles(MonitorFiles);
			
			context.InvokeAsync(Name, invoker._args).Wait();
			return MonitorFiles.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetRemoteSolutionMonitorFilesInvoker Create()
		{
			return new GetRemoteSolutionMonitorFilesInvoker();
		}
		
        public GetRemoteSolutionMonitorFilesInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
        public GetRemoteSolutionMonitorFilesInvoker SetAddinDirectoryName(Output<string> AddinDirectoryName)
		{
			_args["AddinDirectoryName"] = AddinDirectoryName;
			return this;
		}
		
        public GetRemoteSolutionMonitorFilesInvoker SetMonitorFiles(Output<List<string>> MonitorFiles)
		{
			_args["MonitorFiles"] = MonitorFiles;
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
