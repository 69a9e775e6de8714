using System.CodeDom.Compiler;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.IcePak.Commands {
	/// <summary>
    /// <summary> <para> Creates solution DataContainer with specified name.</para></summary>
    /// </summary>

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSolutionContainerInvoker {
    	private ArgumentDictionary _args = new ArgumentDictionary();
    	
    	/// <summary> Document string </summary>
		public static string Name = "CreateSolutionContainer";
        /// <param name="context">Context to invoke command in.</param>
		/// <param name="Name">The name for the created container.</param>
		/// <param name="CreatedContainer">Created container.</param>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer) {
			CreateSolutionContainerInvoker invoker = new CreateSolutionContainerInvoker ();
			invoker.SetName(Name);
			invoker.SetCreatedContainer(CreatedContainer);
			return context.InvokeAsync (CreateSolutionContainerInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer) {
			CreateSolutionContainerInvoker invoker = new CreateSolutionContainerInvoker ();
			invoker.SetName(Name);
			invoker.SetCreatedContainer(CreatedContainer);
			context.InvokeAsync (CreateSolutionContainerInvoker.Name, invoker._args).Wait ();
        }

		public static CreateSolutionContainerInvoker Create () {
			return new CreateSolutionContainerInvoker ();
		}

		/// <param name="Name">The name for the created container.</param>
		public CreateSolutionContainerInvoker SetName (string Name) {
			_args ["Name"] = Name;
			return this;
		}
		/// <param name="CreatedContainer">Created container.</param>
		public CreateSolutionContainerInvoker SetCreatedContainer (Output<DataContainerReference> CreatedContainer) {
			_args ["CreatedContainer"] = CreatedContainer;
			return this;
		}		
		/// <summary> Invoke in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public void InvokeAndWait(IProtectedContext context) {
			context.InvokeAsync(CreateSolutionContainerInvoker.Name, _args).Wait();
        }
		
		/// <summary> Invoke asyncronously in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public CommandAsyncResult InvokeAsync(IProtectedContext context) {
			return context.InvokeAsync (CreateSolutionContainerInvoker.Name, _args);
        }
	}
}
