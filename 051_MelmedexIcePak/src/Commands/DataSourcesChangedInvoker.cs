using System.CodeDom.Compiler;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.IcePak.Commands {
	/// <summary>
    /// <summary> <para> Sets the data source objects of the specified artifact container.</para></summary>
    /// </summary>

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataSourcesChangedInvoker {
    	private ArgumentDictionary _args = new ArgumentDictionary();
    	
    	/// <summary> Document string </summary>
		public static string Name = "DataSourcesChanged";
        /// <param name="context">Context to invoke command in.</param>
		/// <param name="Container">Reference to the command input</param>
		/// <param name="SourceContainers">A list that contains data sources of the container.</param>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object SourceContainers) {
			DataSourcesChangedInvoker invoker = new DataSourcesChangedInvoker ();
			invoker.SetContainer(Container);
			invoker.SetSourceContainers(SourceContainers);
			return context.InvokeAsync (DataSourcesChangedInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object SourceContainers) {
			DataSourcesChangedInvoker invoker = new DataSourcesChangedInvoker ();
			invoker.SetContainer(Container);
			invoker.SetSourceContainers(SourceContainers);
			context.InvokeAsync (DataSourcesChangedInvoker.Name, invoker._args).Wait ();
        }

		public static DataSourcesChangedInvoker Create () {
			return new DataSourcesChangedInvoker ();
		}

		/// <param name="Container">Reference to the command input</param>
		public DataSourcesChangedInvoker SetContainer (DataContainerReference Container) {
			_args ["Container"] = Container;
			return this;
		}
		/// <param name="SourceContainers">A list that contains data sources of the container.</param>
		public DataSourcesChangedInvoker SetSourceContainers (object SourceContainers) {
			_args ["SourceContainers"] = SourceContainers;
			return this;
		}		
		/// <summary> Invoke in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public void InvokeAndWait(IProtectedContext context) {
			context.InvokeAsync(DataSourcesChangedInvoker.Name, _args).Wait();
        }
		
		/// <summary> Invoke asyncronously in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public CommandAsyncResult InvokeAsync(IProtectedContext context) {
			return context.InvokeAsync (DataSourcesChangedInvoker.Name, _args);
        }
	}
}
