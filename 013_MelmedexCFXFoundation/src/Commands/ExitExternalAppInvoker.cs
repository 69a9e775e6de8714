using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.CFX.Foundation.Commands
{
    ///<summary>
    /// Provides static methods to invoke the MELMEDEX.CFX.Foundation.ExitExternalApp Protected command.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExitExternalAppInvoker
    {
        ///<summary>
        /// Command name.
        ///</summary>
        public static string Name = "ExitExternalApp";

        readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///<summary>
        /// Initializes an instance of the ExitExternalApp command invoker class.
        ///</summary>
        public ExitExternalAppInvoker()
        {
        }
        
        ///<summary>
        /// Static method to invoke the ExitExternalApp command asynchronously.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container)
        {
            ExitExternalAppInvoker invoker = new ExitExternalAppInvoker();
            invoker.SetContainer(Container);


            return context.InvokeAsync(Name, invoker._args);

        }
        
        ///<summary>
        /// Static method to invoke the ExitExternalApp command and wait for return.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static void InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container)
        {
            ExitExternalAppInvoker invoker = new ExitExternalAppInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        ///<summary>
        /// Method to return a new instance of ExitExternalApp command invoker class.
        ///</summary>
        public static ExitExternalAppInvoker Create()
        {
            return new ExitExternalAppInvoker();
        }
        
        ///<summary>
        /// Sets the Container argument.
        ///</summary>
        public ExitExternalAppInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        ///<summary>
        /// Invoke the command and wait for return.
        ///</summary>
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        ///<summary>
        /// Invoke the command asynchronously.
        ///</summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
    }
}
