using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using A = Melmedex.Core;
#pragma warning restore 1591

namespace Melmedex.ExternalLoad.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateSetupInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        #region Execution methods
        /// <summary>
        /// The name of this command.
        /// </summary>
        public static string Name = "DuplicateSetup";

        /// <summary>
        /// Run this command asynchronously.
        /// </summary>
        /// <param name="context">A context in which to run the command.</param>
        /// <param name="Name"></param>
        /// <param name="Container"></param>
        /// <param name="UpstreamContainerMap"></param>
        /// <param name="CanDestroySourceData"></param>
        /// <param name="AllSystemProperties"></param>
        /// <returns>CreatedContainer</returns>
        public static A.Commands.Output<A.DataModel.ProjectSystem.DataContainerReference> InvokeAsync(A.Commands.IProtectedContext context, string Name, A.DataModel.ProjectSystem.DataContainerReference Container, Dictionary<A.DataModel.ProjectSystem.DataContainerReference,A.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
        {
            var invoker = new DuplicateSetupInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCanDestroySourceData(CanDestroySourceData);
            var _return_value = new A.Commands.Output<A.DataModel.ProjectSystem.DataContainerReference>();
            invoker.SetCreatedContainer(_return_value);
            invoker.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(DuplicateSetupInvoker.Name, invoker._args);
            return _return_value;
        }

        /// <summary>
        /// Run this command synchronously.
        /// </summary>
        /// <param name="context">A context in which to run the command.</param>
        /// <param name="Name"></param>
        /// <param name="Container"></param>
        /// <param name="UpstreamContainerMap"></param>
        /// <param name="CanDestroySourceData"></param>
        /// <param name="AllSystemProperties"></param>
        /// <returns>CreatedContainer</returns>
        public static A.DataModel.ProjectSystem.DataContainerReference InvokeAndWait(A.Commands.IProtectedContext context, string Name, A.DataModel.ProjectSystem.DataContainerReference Container, Dictionary<A.DataModel.ProjectSystem.DataContainerReference,A.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, object AllSystemProperties)
        {
            var invoker = new DuplicateSetupInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCanDestroySourceData(CanDestroySourceData);
            var _return_value = new A.Commands.Output<A.DataModel.ProjectSystem.DataContainerReference>();
            invoker.SetCreatedContainer(_return_value);
            invoker.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(DuplicateSetupInvoker.Name, invoker._args).Wait();
            return _return_value.Get();
        }

        /// <summary>
        /// Create an instance of the invoker, which can then be customized with specific argument values.
        /// </summary>
        public static DuplicateSetupInvoker Create()
        {
            return new DuplicateSetupInvoker();
        }
        #endregion
        #region Setters for each argument, which return the invoker itself
        public DuplicateSetupInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        public DuplicateSetupInvoker SetContainer(A.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public DuplicateSetupInvoker SetUpstreamContainerMap(Dictionary<A.DataModel.ProjectSystem.DataContainerReference, A.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }
        public DuplicateSetupInvoker SetCanDestroySourceData(bool CanDestroySourceData)
        {
            _args["CanDestroySourceData"] = CanDestroySourceData;
            return this;
        }
        public DuplicateSetupInvoker SetCreatedContainer(A.Commands.Output<A.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        public DuplicateSetupInvoker SetAllSystemProperties(object AllSystemProperties)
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
