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
    /// Provides static methods to invoke the MELMEDEX.CFX.Foundation.SetInitCCL Protected command.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetInitCCLInvoker
    {
        ///<summary>
        /// Command name.
        ///</summary>
        public static string Name = "SetInitCCL";

        readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///<summary>
        /// Initializes an instance of the SetInitCCL command invoker class.
        ///</summary>
        public SetInitCCLInvoker()
        {
        }
        
        ///<summary>
        /// Static method to invoke the SetInitCCL command asynchronously.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container,
            string Command)
        {
            SetInitCCLInvoker invoker = new SetInitCCLInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);


            return context.InvokeAsync(Name, invoker._args);

        }
        
        ///<summary>
        /// Static method to invoke the SetInitCCL command and wait for return.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static void InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container,
            string Command)
        {
            SetInitCCLInvoker invoker = new SetInitCCLInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        ///<summary>
        /// Method to return a new instance of SetInitCCL command invoker class.
        ///</summary>
        public static SetInitCCLInvoker Create()
        {
            return new SetInitCCLInvoker();
        }
        
        ///<summary>
        /// Sets the Container argument.
        ///</summary>
        public SetInitCCLInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        ///<summary>
        /// Sets the Command argument.
        ///</summary>
        public SetInitCCLInvoker SetCommand(string Command) {
            _args["Command"] = Command;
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
