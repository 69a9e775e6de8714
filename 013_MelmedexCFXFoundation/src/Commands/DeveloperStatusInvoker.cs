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
    /// Provides static methods to invoke the MELMEDEX.CFX.Foundation.DeveloperStatus Protected command.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeveloperStatusInvoker
    {
        ///<summary>
        /// Command name.
        ///</summary>
        public static string Name = "DeveloperStatus";

        readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///<summary>
        /// Initializes an instance of the DeveloperStatus command invoker class.
        ///</summary>
        public DeveloperStatusInvoker()
        {
        }
        
        ///<summary>
        /// Static method to invoke the DeveloperStatus command asynchronously.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static Output<string> InvokeAsync(
            IQueryContext context,
            DataContainerReference Container)
        {
            DeveloperStatusInvoker invoker = new DeveloperStatusInvoker();
            invoker.SetContainer(Container);
            Output<string> _Status = new Output<string>();
            invoker.SetStatus(_Status);

            context.InvokeAsync(Name, invoker._args);

            return _Status;
        }
        
        ///<summary>
        /// Static method to invoke the DeveloperStatus command and wait for return.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static string InvokeAndWait(
            IQueryContext context,
            DataContainerReference Container)
        {
            DeveloperStatusInvoker invoker = new DeveloperStatusInvoker();
            invoker.SetContainer(Container);
            Output<string> _Status = new Output<string>();
            invoker.SetStatus(_Status);
            context.InvokeAsync(Name, invoker._args).Wait();

            return _Status.Get();
        }
        
        ///<summary>
        /// Method to return a new instance of DeveloperStatus command invoker class.
        ///</summary>
        public static DeveloperStatusInvoker Create()
        {
            return new DeveloperStatusInvoker();
        }
        
        ///<summary>
        /// Sets the Container argument.
        ///</summary>
        public DeveloperStatusInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        ///<summary>
        /// Sets the Status argument.
        ///</summary>
        public DeveloperStatusInvoker SetStatus(Output<string> Status) {
            _args["Status"] = Status;
            return this;
        }
        
        ///<summary>
        /// Invoke the command and wait for return.
        ///</summary>
        public void InvokeAndWait(IQueryContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        ///<summary>
        /// Invoke the command asynchronously.
        ///</summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context) {
            return context.InvokeAsync(Name, _args);
        }
    }
}
