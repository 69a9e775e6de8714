using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.CFX.Foundation.Queries
{
    ///<summary>
    /// Provides static methods to invoke the MELMEDEX.CFX.Foundation.GetCellState query command.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCellStateInvoker
    {
        ///<summary>
        /// Command name.
        ///</summary>
        public static string Name = "GetCellState";

        readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///<summary>
        /// Initializes an instance of the GetCellState command invoker class.
        ///</summary>
        public GetCellStateInvoker()
        {
        }
        
        ///<summary>
        /// Static method to invoke the GetCellState command asynchronously.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static Output<ComponentState> InvokeAsync(
            IQueryContext context,
            DataContainerReference Container,
            Dictionary<string, object> DefaultState)
        {
            GetCellStateInvoker invoker = new GetCellStateInvoker();
            invoker.SetContainer(Container);
            invoker.SetDefaultState(DefaultState);
            Output<ComponentState> _State = new Output<ComponentState>();
            invoker.SetState(_State);

            context.InvokeAsync(Name, invoker._args);

            return _State;
        }
        
        ///<summary>
        /// Static method to invoke the GetCellState command and wait for return.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static ComponentState InvokeAndWait(
            IQueryContext context,
            DataContainerReference Container,
            Dictionary<string, object> DefaultState)
        {
            GetCellStateInvoker invoker = new GetCellStateInvoker();
            invoker.SetContainer(Container);
            invoker.SetDefaultState(DefaultState);
            Output<ComponentState> _State = new Output<ComponentState>();
            invoker.SetState(_State);
            context.InvokeAsync(Name, invoker._args).Wait();

            return _State.Get();
        }
        
        ///<summary>
        /// Method to return a new instance of GetCellState command invoker class.
        ///</summary>
        public static GetCellStateInvoker Create()
        {
            return new GetCellStateInvoker();
        }
        
        ///<summary>
        /// Sets the Container argument.
        ///</summary>
        public GetCellStateInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        ///<summary>
        /// Sets the DefaultState argument.
        ///</summary>
        public GetCellStateInvoker SetDefaultState(Dictionary<string, object> DefaultState) {
            _args["DefaultState"] = DefaultState;
            return this;
        }
        
        ///<summary>
        /// Sets the State argument.
        ///</summary>
        public GetCellStateInvoker SetState(object State) {
            _args["State"] = State;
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
