using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// This class exists for convenient invocation of the `RemoveParameter` command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveParameterInvoker
    {
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="ParameterId">The ID of the Parameter</param>
        /// <param name="Modelref">Reference to the Schematic Model that contains the parameter</param>
        /// <param name="Container">The ID of the Data Model Container of the Parameter</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,
            string ParameterId,
            Melmedex.Core.DataModel.DataReference Modelref,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RemoveParameterInvoker invoker = new RemoveParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetModelref(Modelref);
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="ParameterId">The ID of the Parameter</param>
        /// <param name="Modelref">Reference to the Schematic Model that contains the parameter</param>
        /// <param name="Container">The ID of the Data Model Container of the Parameter</param>
        public static void InvokeAndWait(IProtectedContext context,
            string ParameterId,
            Melmedex.Core.DataModel.DataReference Modelref,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RemoveParameterInvoker invoker = new RemoveParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetModelref(Modelref);
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Returns an invoker that can be used to invoke this command.
        /// </summary>
        public static RemoveParameterInvoker Create()
        {
            return new RemoveParameterInvoker();
        }

        /// <summary>
        /// This method sets the value for the named property 'ParameterId'.
        /// The ID of the Parameter
        /// </summary>
        public RemoveParameterInvoker SetParameterId(string ParameterId)
        {
            _args["ParameterId"] = ParameterId;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'Modelref'.
        /// Reference to the Schematic Model that contains the parameter
        /// </summary>
        public RemoveParameterInvoker SetModelref(Melmedex.Core.DataModel.DataReference Modelref)
        {
            _args["Modelref"] = Modelref;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'Container'.
        /// The ID of the Data Model Container of the Parameter
        /// </summary>
        public RemoveParameterInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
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
        public static string Name = "RemoveParameter";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
