using System.CodeDom.Compiler;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.IcePak.Commands {
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeletingSolutionInvoker {
    	private ArgumentDictionary _args = new ArgumentDictionary();
    	
    	/// <summary> Document string </summary>
		public static string Name = "DeletingSolution";
        /// <param name="context">Context to invoke command in.</param>
		/// <param name="Container">Reference to the command input</param>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) {
			DeletingSolutionInvoker invoker = new DeletingSolutionInvoker ();
			invoker.SetContainer(Container);
			return context.InvokeAsync (DeletingSolutionInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
			DeletingSolutionInvoker invoker = new DeletingSolutionInvoker ();
			invoker.SetContainer(Container);
			context.InvokeAsync (DeletingSolutionInvoker.Name, invoker._args).Wait ();
        }

		public static DeletingSolutionInvoker Create () {
			return new DeletingSolutionInvoker ();
		}

		/// <param name="Container">Reference to the command input</param>
		public DeletingSolutionInvoker SetContainer (DataContainerReference Container) {
			_args ["Container"] = Container;
			return this;
		}		
		/// <summary> Invoke in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public void InvokeAndWait(IProtectedContext context) {
			context.InvokeAsync(DeletingSolutionInvoker.Name, _args).Wait();
        }
		
		/// <summary> Invoke asyncronously in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public CommandAsyncResult InvokeAsync(IProtectedContext context) {
			return context.InvokeAsync (DeletingSolutionInvoker.Name, _args);
        }
	}
}
