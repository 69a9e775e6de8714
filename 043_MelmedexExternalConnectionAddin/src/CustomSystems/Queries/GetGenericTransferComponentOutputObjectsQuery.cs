using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities.Collections;

using Melmedex.ProjectSchematic.Queries;


namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    /// <summary>
    /// This query obtains all data references representing the output types exposed
    /// on the component template corresponding the component represented by the supplied
    /// container.
    /// </summary>
    [Query("GetGenericTransferComponentOutputObjects")]
    public class GetGenericTransferComponentOutputObjectsQuery : IQuery
    {
        /// <summary>
        /// The component container's reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The set of Data references representing
        /// the component output types.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReferenceSet> Entities;

        /// <summary>
        /// Query processor
        /// </summary>
        /// <param name="context">Query context class</param>
        public void Execute(IQueryContext context)
        {
            // Get Master Component from Container
            DataReference masterComponentRef = GetMasterComponentForContainerQuery.InvokeAndWait(Container);

            //  Use Master component to obtain the Template Reference 
            DataReference templateRef = null;
            using (context.ContainerReadLock(masterComponentRef.Container))
            {
                templateRef = (DataReference)context.Project.GetProperty(masterComponentRef, "Template");
            }

            //  Get the list of output types from the template
            List<string> outputTypeLIst = null;
            using (context.ContainerReadLock(templateRef.Container))
            {
                ReadOnlyDictionary<string, object> outputTypesPropertyDefWithValue = context.Project.GetProperty(templateRef, "OutputTypes")
                                                        as ReadOnlyDictionary<string, object>;

                if (outputTypesPropertyDefWithValue != null)
                {
                    IEnumerable<IList<string>> outputTypesValue =
                                    outputTypesPropertyDefWithValue["OutputTypes"] as IEnumerable<IList<string>>;

                    if (outputTypesValue != null)
                    {
                        ComponentOutputTypeCollection componentOutputTypes = new ComponentOutputTypeCollection(outputTypesValue);
                        outputTypeLIst = componentOutputTypes.All();
                    }
                }
            }

            // From Output Type list and Master Component, Obtain the data references for the output objects 
            List<DataReference> outputReferenceList = new List<DataReference>();

            if (outputTypeLIst != null)
            {
                foreach(string outputType in outputTypeLIst)
                {
                    using (context.ContainerReadLock(Container))
                    {
                        outputReferenceList.Add(context.Project.GetDataReferencesByType(Container, outputType)[0]);
                    }
                }
            }

            Output.SetIfNotNull(Entities, new DataReferenceSet(outputReferenceList));
        }

#region RLMT_FUNCTIONALITY

        /// <summary>
        ///  Executes the command asynchronously with the specified arguments.  Command will not be waited for.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);

            context.InvokeAsync(instance);
            return Entities;
        }

        /// <summary>
        ///  Executes the command synchronously with the specified arguments.  Command will block until it returns to the user.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);


            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, instance).Wait();
            return Entities.Get();
        }

        /// <summary>
        ///  Executes the command asynchronously with the specified arguments.  Command will not be waited for.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);

            context.InvokeAsync(progressMonitor, instance);
            return Entities;
        }

        /// <summary>
        ///  Executes the command, waiting for it to complete.  Command will block until it returns to the user.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);


            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, instance).Wait();
            return Entities.Get();
        }

        /// <summary>
        ///  Executes the command asynchronously with the specified arguments and invoke configuration.  Command will not be waited for.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);

            context.InvokeAsync(invokeConfiguration, instance);
            return Entities;
        }

        /// <summary>
        ///  Executes the command, waiting for it to complete.  Command will block until it returns to the user.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, instance).Wait();
            return Entities.Get();
        }

        /// <summary>
        ///  Executes the command asynchronously with the specified arguments within the current context.  Command will not be waited for.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(instance);
            return Entities;
        }

        /// <summary>
        /// Executes the command synchronously with the specified arguments within the current context.  Command will block until it returns to the user.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);


            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance).Wait();
            return Entities.Get();
        }

        /// <summary>
        ///  Executes the command asynchronously with the specified arguments and invoke configuration within the current context.  Command will not be waited for.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
            return Entities;
        }

        /// <summary>
        ///  Executes the command synchronously with the specified arguments and invoke configuration within the current context.  Command will block until it returns to the user.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);

            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance).Wait();
            return Entities.Get();
        }

        /// <summary>
        /// Creates an instance of this query with no arguments.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetGenericTransferComponentOutputObjectsQuery Create()
        {
           return new GetGenericTransferComponentOutputObjectsQuery();
        }

        /// <summary>
        /// Creates an instance of this query with the Container argument set to the referenced argument.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetGenericTransferComponentOutputObjectsQuery Create(DataContainerReference Container)
        {
            GetGenericTransferComponentOutputObjectsQuery instance = new GetGenericTransferComponentOutputObjectsQuery();
            instance.SetContainer(Container);
            Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
            instance.SetEntities(Entities);
            return instance;
        }

        /// <summary>
        /// Sets the Container argument.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGenericTransferComponentOutputObjectsQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the Entities argument.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGenericTransferComponentOutputObjectsQuery SetEntities(Output<DataReferenceSet> new_Entities)
        {
            Entities = new_Entities;
            _arguments_.Add("Entities");
            return this;
        }

        /// <summary>
        ///  Executes the command synchronously.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            if (this.Entities == null)
            {
                SetEntities(new Output<DataReferenceSet>());
            }

            context.InvokeAsync(this).Wait();
            return Entities.Get();
        }

        /// <summary>
        ///  Executes the command asynchronously.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(IQueryContext context)
        {
            if (this.Entities == null)
            {
                SetEntities(new Output<DataReferenceSet>());
            }

            context.InvokeAsync(this);
            return Entities;
        }

        /// <summary>
        ///  Executes the command synchronously with the current synchronization providers and supplied progress monitor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.Entities == null)
            {
                SetEntities(new Output<DataReferenceSet>());
            }

            context.InvokeAsync(progressMonitor, this).Wait();
            return Entities.Get();
        }

        /// <summary>
        ///  Executes the command asynchronously with the current synchronization providers and supplied progress monitor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.Entities == null)
            {
                SetEntities(new Output<DataReferenceSet>());
            }

            context.InvokeAsync(progressMonitor, this);
            return Entities;
        }

        /// <summary>
        /// Gets or sets the list of arguments used to invoke this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
          get { return _argumentsList_; }
          set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// Returns documentation per parameter.  If paramName is an empty string, then return
        ///  documentation for the query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This query obtains all data references representing the output types exposed\r\n on the component template corresponding the component represented by the supplied\r\n container.\r\n </summary>";
            }
            if (paramName == "Container"){ return "The component container's reference"; }
            if (paramName == "Entities"){ return "The set of Data references representing\r\n the component output types."; }
            return null;
        }

        /// <summary>
        /// Argument List
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        /// <summary>
        /// Whether the argument list has been processed.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// List of argument names.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        #endregion
    }
}
