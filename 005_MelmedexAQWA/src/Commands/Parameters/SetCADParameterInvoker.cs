using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.Commands.Parameters
{
    /// <summary>
    /// This class exists for convenient invocation of the `SetCADParameter` command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetCADParameterInvoker
    {
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="ParameterId">The ID of the parameter to be set</param>
        /// <param name="Value">The value set as the new parameter value</param>
        /// <param name="SimulationConnection">Reference to the geometry connection system</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,
            string ParameterId,
            object Value,
            Melmedex.Core.DataModel.DataReference SimulationConnection)
        {
            SetCADParameterInvoker invoker = new SetCADParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetValue(Value);
            invoker.SetSimulationConnection(SimulationConnection);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="ParameterId">The ID of the parameter to be set</param>
        /// <param name="Value">The value set as the new parameter value</param>
        /// <param name="SimulationConnection">Reference to the geometry connection system</param>
        public static void InvokeAndWait(IProtectedContext context,
            string ParameterId,
            object Value,
            Melmedex.Core.DataModel.DataReference SimulationConnection)
        {
            SetCADParameterInvoker invoker = new SetCADParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetValue(Value);
            invoker.SetSimulationConnection(SimulationConnection);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Returns an invoker that can be used to invoke this command.
        /// </summary>
        public static SetCADParameterInvoker Create()
        {
            return new SetCADParameterInvoker();
        }

        /// <summary>
        /// This method sets the value for the named property 'ParameterId'.
        /// The ID of the parameter to be set
        /// </summary>
        public SetCADParameterInvoker SetParameterId(string ParameterId)
        {
            _args["ParameterId"] = ParameterId;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'Value'.
        /// The value set as the new parameter value
        /// </summary>
        public SetCADParameterInvoker SetValue(object Value)
        {
            _args["Value"] = Value;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'SimulationConnection'.
        /// Reference to the geometry connection system
        /// </summary>
        public SetCADParameterInvoker SetSimulationConnection(Melmedex.Core.DataModel.DataReference SimulationConnection)
        {
            _args["SimulationConnection"] = SimulationConnection;
            return this;
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <param name="context">Context used to invoke the command.</param>
        public CommandAsyncResult InvokeAsync(
            IProtectedContext context)
        {
            return context.InvokeAsync(
                Name,
                _args);
        }

        /// <summary>
        /// The name of the command being wrapped.
        /// </summary>
        public static string Name = "SetCADParameter";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
