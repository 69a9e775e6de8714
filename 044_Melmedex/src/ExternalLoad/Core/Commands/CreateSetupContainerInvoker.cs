using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using A = Melmedex.Core;
#pragma warning restore 1591

namespace Melmedex.ExternalLoad.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSetupContainerInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        #region Execution methods
        /// <summary>
        /// The name of this command.
        /// </summary>
        public static string Name = "CreateSetupContainer";

        /// <summary>
        /// Run this command asynchronously.
        /// </summary>
        /// <param name="context">A context in which to run the command.</param>
        /// <param name="Name"></param>
        /// <param name="System"></param>
        /// <param name="CreatedContainer"></param>
        /// <param name="AllSystemProperties"></param>
        public static A.Commands.CommandAsyncResult InvokeAsync(A.Commands.IProtectedContext context, string Name, A.DataModel.DataReference System, A.Commands.Output<A.DataModel.ProjectSystem.DataContainerReference> CreatedContainer, object AllSystemProperties)
        {
            var invoker = new CreateSetupContainerInvoker();
            invoker.SetName(Name);
            invoker.SetSystem(System);
            invoker.SetCreatedContainer(CreatedContainer);
            invoker.SetAllSystemProperties(AllSystemProperties);
            return context.InvokeAsync(CreateSetupContainerInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Run this command synchronously.
        /// </summary>
        /// <param name="context">A context in which to run the command.</param>
        /// <param name="Name"></param>
        /// <param name="System"></param>
        /// <param name="CreatedContainer"></param>
        /// <param name="AllSystemProperties"></param>
        public static void InvokeAndWait(A.Commands.IProtectedContext context, string Name, A.DataModel.DataReference System, A.Commands.Output<A.DataModel.ProjectSystem.DataContainerReference> CreatedContainer, object AllSystemProperties)
        {
            var invoker = new CreateSetupContainerInvoker();
            invoker.SetName(Name);
            invoker.SetSystem(System);
            invoker.SetCreatedContainer(CreatedContainer);
            invoker.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(CreateSetupContainerInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an instance of the invoker, which can then be customized with specific argument values.
        /// </summary>
        public static CreateSetupContainerInvoker Create()
        {
            return new CreateSetupContainerInvoker();
        }
        #endregion
        #region Setters for each argument, which return the invoker itself
        public CreateSetupContainerInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        public CreateSetupContainerInvoker SetSystem(A.DataModel.DataReference System)
        {
            _args["System"] = System;
            return this;
        }
        public CreateSetupContainerInvoker SetCreatedContainer(A.Commands.Output<A.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        public CreateSetupContainerInvoker SetAllSystemProperties(object AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
            return this;
        }
        #endregion
        #region IQueryExecution method implementations that call the static methods on Name
        public void InvokeAndWait(A.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public A.Commands.CommandAsyncResult InvokeAsync(A.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        #endregion
    }
}
