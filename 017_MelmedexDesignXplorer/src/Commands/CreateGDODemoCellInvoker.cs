using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateGDODemoCellInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "CreateGDODemoCell";
		private ArgumentDictionary _args = new ArgumentDictionary();

        public CreateGDODemoCellInvoker SetName(System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CreateGDODemoCellInvoker SetSystem(Melmedex.Core.DataModel.DataReference System)
        {
            _args["System"] = System;
            return this;
        }

        public CreateGDODemoCellInvoker SetCreatedContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

		/// <summary>
		/// Invoke the CreateGDODemoCell command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String Name, Melmedex.Core.DataModel.DataReference System, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
		{
			CreateGDODemoCellInvoker invoker = new CreateGDODemoCellInvoker();
			invoker.SetName(Name);
			invoker.SetSystem(System);
			invoker.SetCreatedContainer(CreatedContainer);
			((IQueryContext)context).InvokeAsync(CreateGDODemoCellInvoker.Name, invoker._args ).Wait();
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((IQueryContext)context).InvokeAsync(Name, _args ).Wait();
		}

		/// <summary>
		/// Invoke the CreateGDODemoCell command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String Name, Melmedex.Core.DataModel.DataReference System, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
		{
			CreateGDODemoCellInvoker invoker = new CreateGDODemoCellInvoker();
			invoker.SetName(Name);
			invoker.SetSystem(System);
			invoker.SetCreatedContainer(CreatedContainer);
			return ((IQueryContext)context).InvokeAsync(CreateGDODemoCellInvoker.Name, invoker._args );
		}

		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((IQueryContext)context).InvokeAsync(Name, _args );
		}

        /// <summary>
        /// Create a new CreateGDODemoCell command invoker.
        /// </summary>
        public static CreateGDODemoCellInvoker Create()
        {
            return new CreateGDODemoCellInvoker();
        }
    }
}
