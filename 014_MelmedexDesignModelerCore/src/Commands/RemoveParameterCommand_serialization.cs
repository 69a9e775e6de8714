using System;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignModeler.Core.Commands {
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RemoveParameterInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static string Name = "RemoveParameter";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference geomDataObjRef, string Name)
		{
			var invoker = new RemoveParameterInvoker();
			invoker.SetgeomDataObjRef(geomDataObjRef)
				   .SetName(Name);
			return ((IQueryContext)context).InvokeAsync(RemoveParameterInvoker.Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataReference geomDataObjRef, string Name)
		{
			var invoker = new RemoveParameterInvoker();
			invoker.SetgeomDataObjRef(geomDataObjRef)
				   .SetName(Name);
			((IQueryContext)context).InvokeAsync(RemoveParameterInvoker.Name, invoker._args).Wait();
		}

		public static RemoveParameterInvoker Create()
		{
			return new RemoveParameterInvoker();
		}

		public RemoveParameterInvoker SetgeomDataObjRef(DataReference geomDataObjRef)
		{
			_args["geomDataObjRef"] = geomDataObjRef;
			return this;
		}

		public RemoveParameterInvoker SetName(string Name)
		{
			_args["Name"] = Name;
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
	public class RemoveParameterCommandEntityReader {
		public const string TypeString = "RemoveParameterCommand";

		protected readonly DataReference _entity;
		private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public RemoveParameterCommandEntityReader(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type RemoveParameterCommand, got " + entityReference.Type, "entityReference");
			this._entity = entityReference;
			this._project = project;
		}
	}
}
