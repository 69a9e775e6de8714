using System.CodeDom.Compiler;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.IcePak.Commands {
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeletingSetupInvoker {
    	private ArgumentDictionary _args = new ArgumentDictionary();
    	
    	/// <summary> Document string </summary>
		public static string Name = "DeletingSetup";
        /// <param name="context">Context to invoke command in.</param>
		/// <param name="Container">Reference to the command input</param>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) {
			DeletingSetupInvoker invoker = new DeletingSetupInvoker ();
			invoker.SetContainer(Container);
			return context.InvokeAsync (DeletingSetupInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
			DeletingSetupInvoker invoker = new DeletingSetupInvoker ();
			invoker.SetContainer(Container);
			context.InvokeAsync (DeletingSetupInvoker.Name, invoker._args).Wait ();
        }

		public static DeletingSetupInvoker Create () {
			return new DeletingSetupInvoker ();
		}

		/// <param name="Container">Reference to the command input</param>
		public DeletingSetupInvoker SetContainer (DataContainerReference Container) {
			_args ["Container"] = Container;
			return this;
		}		
		/// <summary> Invoke in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public void InvokeAndWait(IProtectedContext context) {
			context.InvokeAsync(DeletingSetupInvoker.Name, _args).Wait();
        }
		
		/// <summary> Invoke asyncronously in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public CommandAsyncResult InvokeAsync(IProtectedContext context) {
			return context.InvokeAsync (DeletingSetupInvoker.Name, _args);
        }
	}
}
