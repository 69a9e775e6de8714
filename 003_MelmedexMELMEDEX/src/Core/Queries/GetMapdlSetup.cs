using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.MELMEDEX.Core.Queries
{
    /// <summary>
    /// <para>Query to return the reference to the container's MapdlSetup data entity.</para>
    /// </summary>
    [QueryAttribute("GetMapdlSetup", Exposure = ExposureLevel.Development, Namespace = "MAPDL")]
    [DataContainerMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "GetMapdlSetup")]
    public class GetMapdlSetup : IQuery
    {
        /// <summary>
        /// <para>Reference to the owning container.</para>
        /// </summary>
        [Parameter]
        public DataContainerReference Container
        {
            get { return container; }
            set { container = value; }
        }
        
        /// <summary>
        /// <para>A reference to the requested MechanicalModel data entity.</para>
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity
        {
            get { return dataEntity; }
            set { dataEntity = value; }
        }
        
        private DataContainerReference container;
        
        private Output<DataReference> dataEntity;
        
        /// <summary>
        /// <para>
        /// Executes the query that returns the reference to the container's MapdlSetup data entity.
        /// </para>
        /// </summary>
        /// <param name="context">
        /// The execution context.</param>
        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                foreach(DataReference data in context.Project.GetDataReferencesByType(Container, "MapdlSetup"))
                {
                    DataEntity.Set(data);
                    return;
                }
            }
            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does not contain the required entity type {1}.",
                                                              Container.Name,
                                                              "MapdlSetup"));
        }
        
        /// <summary>
        /// <para>Invokes this hook asynchronously with the specified arguments and returns immediately.</para>
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            ((IQueryContext)(context)).InvokeAsync(query);
            return DataEntity;
        }
        
        /// <summary>
        /// <para>Invokes this hook synchronously with the specified arguments and returns when the query completes.</para>
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            
            ((IQueryContext)(context)).InvokeAsync(config,query).Wait();
            return DataEntity.Get();
        }
        
        /// <summary>
        /// <para>Invokes this hook asynchronously with the specified arguments and returns immediately.</para>
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            ((IQueryContext)(context)).InvokeAsync(progressMonitor,query);
            return DataEntity;
        }
        
        /// <summary>
        /// <para>Invokes this hook synchronously with the specified arguments and returns when the query completes.</para>
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;

            config.ProgressMonitor = progressMonitor;
            
            ((IQueryContext)(context)).InvokeAsync(config,query).Wait();
            return DataEntity.Get();
        }
        
        /// <summary>
        /// <para>Invokes this hook asynchronously with the specified arguments and returns immediately.</para>
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="invokeConfiguration">The invocation configuration.</param>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            ((IQueryContext)(context)).InvokeAsync(invokeConfiguration,query);
            return DataEntity;
        }
        
        /// <summary>
        /// <para>Invokes this hook synchronously with the specified arguments and returns when the query completes.</para>
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="invokeConfiguration">The invocation configuration.</param>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            ((IQueryContext)(context)).InvokeAsync(invokeConfiguration,query).Wait();
            return DataEntity.Get();
        }
        
        /// <summary>
        /// <para>Invokes this hook asynchronously with the specified arguments and returns immediately.</para>
        /// </summary>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return DataEntity;
        }
        
        /// <summary>
        /// <para>Invokes this hook synchronously with the specified arguments and returns when the query completes.</para>
        /// </summary>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            
            CurrentContext.AsQueryContext.InvokeAsync(config,query).Wait();
            return DataEntity.Get();
        }
        
        /// <summary>
        /// <para>Invokes this hook asynchronously with the specified arguments and returns immediately.</para>
        /// </summary>
        /// <param name="invokeConfiguration">The invocation configuration.</param>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration,query);
            return DataEntity;
        }
        
        /// <summary>
        /// <para>Invokes this hook synchronously with the specified arguments and returns when the query completes.</para>
        /// </summary>
        /// <param name="invokeConfiguration">The invocation configuration.</param>
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration,query).Wait();
            return DataEntity.Get();
        }
        
        
        /// <summary>
        /// <para>Creates an instance of the GetMapdlSetup query.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMapdlSetup Create()
        {
            return new GetMapdlSetup();
        }
        
        /// <summary>
        /// <para>Creates an instance of the GetMapdlSetup query.</para>
        /// </summary>
        /// <param name="Container">Reference to the owning container.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMapdlSetup Create(DataContainerReference Container)
        {
            GetMapdlSetup query = new GetMapdlSetup();
            
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            
            return query;
        }
        
        /// <summary>
        /// <para>Sets the value of the Container parameter to new_Container, and marks it as specified.</para>
        /// </summary>
        /// <param name="new_Container">Reference to the owning container.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMapdlSetup SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        /// <summary>
        /// <para>Sets the value of the DataEntity parameter to new_DataEntity, and marks it as specified.</para>
        /// </summary>
        /// <param name="new_DataEntity">A reference to the requested MechanicalModel data entity.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMapdlSetup SetDataEntity(Output<DataReference> new_DataEntity)
        {
            this.DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }
        
        /// <summary>
        /// <para>Invokes the GetMapdlSetup query with the specified arguments, and waits until the query has completed execution to return.</para>
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            
            context.InvokeAsync(this).Wait();
            return DataEntity.Get();
        }
        
        /// <summary>
        /// <para>Invokes the GetMapdlSetup query with the specified arguments, and returns immediately.</para>
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            
            context.InvokeAsync(this);
            return DataEntity;
        }
        
        /// <summary>
        /// <para>Invokes the GetMapdlSetup query with the specified arguments, and waits until the query has completed execution to return.</para>
        /// </summary>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="context">The execution context.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            
            context.InvokeAsync(progressMonitor,this).Wait();
            return DataEntity.Get();
        }
        
        /// <summary>
        /// <para>Invokes the GetMapdlSetup query with the specified arguments, and returns immediately.</para>
        /// </summary>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="context">The execution context.</param>
        /// <returns>The output of this query.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            
            context.InvokeAsync(progressMonitor, this);
            return DataEntity;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        /// <summary>
        /// <para>True if the Arglist has been processed.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Boolean _IsArgListProcessed_;
        /// <summary>
        /// <para>The collection of arguments that have been specified individually via the corresponding public API (Set*) function.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
                
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
                
            }
        }
        
        /// <summary>
        /// <para>Returns the documentation for this command.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(System.String paramName)
        {
            if(paramName.Length == 0)
            {
                return "<summary>\r\n Query to return the reference to the container's MapdlSetup \r\n data entity.\r\n </summary>";
            }
            else if (paramName == "Container")
            {
                return "Reference to the owning container.";
            }
            else if (paramName == "DataEntity")
            {
                return "A reference to the requested MechanicalModel data entity.";
            }
            return null;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ { 
            get { 
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                
                return _argumentsList_;
                
            }
        }
    }
}
