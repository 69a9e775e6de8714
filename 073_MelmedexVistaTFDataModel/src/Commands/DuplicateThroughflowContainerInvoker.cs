namespace Melmedex.VistaTF.DataModel.Commands
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: DuplicateThroughflowContainer
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateThroughflowContainerInvoker
    {
		public static string Name = "DuplicateThroughflowContainer";

        /// <summary>
        /// Asynchronous invoke of the command 'DuplicateThroughflowContainer' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference,DataContainerReference> UpstreamContainerMap, object AllSystemProperties, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new DuplicateThroughflowContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            return ((IQueryContext)context).InvokeAsync(DuplicateThroughflowContainerInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'DuplicateThroughflowContainer'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference,DataContainerReference> UpstreamContainerMap, object AllSystemProperties, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new DuplicateThroughflowContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            ((IQueryContext)context).InvokeAsync(DuplicateThroughflowContainerInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'DuplicateThroughflowContainer'
        /// </summary>
        public static DuplicateThroughflowContainerInvoker Create()
        {
            return new DuplicateThroughflowContainerInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Name', of type 'String'
        /// </summary>
        public DuplicateThroughflowContainerInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        /// <summary>
        ///  Set argument 'Container', of type 'DataContainerReference'
        /// </summary>
        public DuplicateThroughflowContainerInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        ///  Set argument 'UpstreamContainerMap', of type 'Dictionary&lt;DataContainerReference,DataContainerReference&gt;'
        /// </summary>
        public DuplicateThroughflowContainerInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference,DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }

        /// <summary>
        ///  Set argument 'AllSystemProperties', of type 'Object'
        /// </summary>
        public DuplicateThroughflowContainerInvoker SetAllSystemProperties(Object AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
            return this;
        }

        /// <summary>
        ///  Set argument 'CreatedContainer', of type 'DataContainerReference'
        /// </summary>
        public DuplicateThroughflowContainerInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'DuplicateThroughflowContainer'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(DuplicateThroughflowContainerInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'DuplicateThroughflowContainer' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(DuplicateThroughflowContainerInvoker.Name, _args);
        }
    }
}
