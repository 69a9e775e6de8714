#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public class SolutionCanUseTransferDataInvoker
	{
		public static string Name = "SolutionCanUseTransferData";
		private ArgumentDictionary _args = new ArgumentDictionary();
		public SolutionCanUseTransferDataInvoker()
		{
		}
		public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
		{
			var invoker = new SolutionCanUseTransferDataInvoker();
			invoker.SetSourceComponentTemplate(SourceComponentTemplate);
			invoker.SetTargetComponentTemplate(TargetComponentTemplate);
			invoker.SetTransferName(TransferName);
			invoker.SetSourceSystemProperties(SourceSystemProperties);
			invoker.SetTargetSystemProperties(TargetSystemProperties);
			invoker.SetTransferDataTypes(TransferDataTypes);
			var CanUseDataTypes = new Output<List<string>>();
			invoker.SetCanUseDataTypes(CanUseDataTypes);
			context.InvokeAsync(Name, invoker._args);
			return CanUseDataTypes;
		}
		public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
		{
			var invoker = new SolutionCanUseTransferDataInvoker();
			invoker.SetSourceComponentTemplate(SourceComponentTemplate);
			invoker.SetTargetComponentTemplate(TargetComponentTemplate);
			invoker.SetTransferName(TransferName);
			invoker.SetSourceSystemProperties(SourceSystemProperties);
			invoker.SetTargetSystemProperties(TargetSystemProperties);
			invoker.SetTransferDataTypes(TransferDataTypes);
			var CanUseDataTypes = new Output<List<string>>();
			invoker.SetCanUseDataTypes(CanUseDataTypes);
			context.InvokeAsync(Name, invoker._args).Wait();
			return CanUseDataTypes.Get();
		}
		public static SolutionCanUseTransferDataInvoker Create()
		{
			return new SolutionCanUseTransferDataInvoker();
		}
		public SolutionCanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
		{
			_args["SourceComponentTemplate"] = SourceComponentTemplate;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
		{
			_args["TargetComponentTemplate"] = TargetComponentTemplate;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetTransferName(string TransferName)
		{
			_args["TransferName"] = TransferName;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetSourceSystemProperties(object SourceSystemProperties)
		{
			_args["SourceSystemProperties"] = SourceSystemProperties;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetTargetSystemProperties(object TargetSystemProperties)
		{
			_args["TargetSystemProperties"] = TargetSystemProperties;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetTransferDataTypes(object TransferDataTypes)
		{
			_args["TransferDataTypes"] = TransferDataTypes;
			return this;
		}
		public SolutionCanUseTransferDataInvoker SetCanUseDataTypes(Output<List<string>> CanUseDataTypes)
		{
			_args["CanUseDataTypes"] = CanUseDataTypes;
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
