using System;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignModeler.Core.Commands {
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RenameDMParameterInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static string Name = "RenameDMParameter";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference GeometryDataRef, string ParameterName, string NewName)
		{
			var invoker = new RenameDMParameterInvoker();
			invoker.SetGeometryDataRef(GeometryDataRef)
				   .SetParameterName(ParameterName)
				   .SetNewName(NewName);
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataReference GeometryDataRef, string ParameterName, string NewName)
		{
			var invoker = new RenameDMParameterInvoker();
			invoker.SetGeometryDataRef(GeometryDataRef)
				   .SetParameterName(ParameterName)
				   .SetNewName(NewName);
			((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
		}

		public static RenameDMParameterInvoker Create()
		{
			return new RenameDMParameterInvoker();
		}

		public RenameDMParameterInvoker SetGeometryDataRef(DataReference GeometryDataRef)
		{
			_args["GeometryDataRef"] = GeometryDataRef;
			return this;
		}

		public RenameDMParameterInvoker SetParameterName(string ParameterName)
		{
			_args["ParameterName"] = ParameterName;
			return this;
		}

		public RenameDMParameterInvoker SetNewName(string NewName)
		{
			_args["NewName"] = NewName;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			((IQueryContext)context).InvokeAsync(Name, _args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return ((IQueryContext)context).InvokeAsync(Name, _args);
		}
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RenameDMParameterCommandEntityReader {
		public const string TypeString = "RenameDMParameterCommand";

		protected readonly DataReference _entity;
		private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public RenameDMParameterCommandEntityReader(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type RenameDMParameterCommand, got " + entityReference.Type, "entityReference");
			this._entity = entityReference;
			this._project = project;
		}
	}
}
