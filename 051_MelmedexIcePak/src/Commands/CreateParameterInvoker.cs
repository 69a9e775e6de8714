using System.CodeDom.Compiler;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.IcePak.Commands {
	/// <summary>
    /// <summary> <para> Creates parameter under specified setup DataContainer with specified name and value.</para></summary>
    /// </summary>

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateParameterInvoker {
    	private ArgumentDictionary _args = new ArgumentDictionary();
    	
    	/// <summary> Document string </summary>
		public static string Name = "CreateParameter";
        /// <param name="context">Context to invoke command in.</param>
		/// <param name="Container">Reference to the command input</param>
		/// <param name="Name">The name for the new parameter.</param>
		/// <param name="Value">The value for the new parameter.</param>
		/// <param name="isOutput">Flag to determine whether this is an output parameter.</param>
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, double Value, object isOutput) {
			CreateParameterInvoker invoker = new CreateParameterInvoker ();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
			invoker.SetValue(Value);
			invoker.SetisOutput(isOutput);
			Output<DataReference> ParameterAdapterReference = new Output<DataReference> ();
			invoker.SetParameterAdapterReference(ParameterAdapterReference);
			context.InvokeAsync (CreateParameterInvoker.Name, invoker._args);
			return ParameterAdapterReference;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, double Value, object isOutput) {
			CreateParameterInvoker invoker = new CreateParameterInvoker ();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
			invoker.SetValue(Value);
			invoker.SetisOutput(isOutput);
			Output<DataReference> ParameterAdapterReference = new Output<DataReference> ();
			invoker.SetParameterAdapterReference(ParameterAdapterReference);
			context.InvokeAsync (CreateParameterInvoker.Name, invoker._args).Wait ();
			return ParameterAdapterReference.Get ();
        }

		public static CreateParameterInvoker Create () {
			return new CreateParameterInvoker ();
		}

		/// <param name="Container">Reference to the command input</param>
		public CreateParameterInvoker SetContainer (DataContainerReference Container) {
			_args ["Container"] = Container;
			return this;
		}
		/// <param name="Name">The name for the new parameter.</param>
		public CreateParameterInvoker SetName (string Name) {
			_args ["Name"] = Name;
			return this;
		}
		/// <param name="Value">The value for the new parameter.</param>
		public CreateParameterInvoker SetValue (double Value) {
			_args ["Value"] = Value;
			return this;
		}
		/// <param name="isOutput">Flag to determine whether this is an output parameter.</param>
		public CreateParameterInvoker SetisOutput (object isOutput) {
			_args ["isOutput"] = isOutput;
			return this;
		}
		public CreateParameterInvoker SetParameterAdapterReference (Output<DataReference> ParameterAdapterReference) {
			_args ["ParameterAdapterReference"] = ParameterAdapterReference;
			return this;
		}		
		/// <summary> Invoke in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public void InvokeAndWait(IProtectedContext context) {
			context.InvokeAsync(CreateParameterInvoker.Name, _args).Wait();
        }
		
		/// <summary> Invoke asyncronously in a context. </summary>
        /// <param name="context">Context to invoke command in.</param>
		public CommandAsyncResult InvokeAsync(IProtectedContext context) {
			return context.InvokeAsync (CreateParameterInvoker.Name, _args);
        }
	}
}
