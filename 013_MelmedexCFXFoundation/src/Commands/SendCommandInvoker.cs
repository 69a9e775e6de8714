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
    /// Provides static methods to invoke the MELMEDEX.CFX.Foundation.SendCommand Protected command.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SendCommandInvoker
    {
        ///<summary>
        /// Command name.
        ///</summary>
        public static string Name = "SendCommand";

        readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///<summary>
        /// Initializes an instance of the SendCommand command invoker class.
        ///</summary>
        public SendCommandInvoker()
        {
        }
        
        ///<summary>
        /// Static method to invoke the SendCommand command asynchronously.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container,
            string Command)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);


            return context.InvokeAsync(Name, invoker._args);

        }
        
        ///<summary>
        /// Static method to invoke the SendCommand command and wait for return.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static void InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container,
            string Command)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetContainer(Container);
            invoker.SetCommand(Command);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        ///<summary>
        /// Method to return a new instance of SendCommand command invoker class.
        ///</summary>
        public static SendCommandInvoker Create()
        {
            return new SendCommandInvoker();
        }
        
        ///<summary>
        /// Sets the Container argument.
        ///</summary>
        public SendCommandInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        ///<summary>
        /// Sets the Command argument.
        ///</summary>
        public SendCommandInvoker SetCommand(string Command) {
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
