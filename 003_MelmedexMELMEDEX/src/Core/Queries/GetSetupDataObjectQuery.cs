using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.MELMEDEX.Core;
using Melmedex.Utilities;

#pragma warning disable 1591

namespace Melmedex.MELMEDEX.Core.Queries
{
    /// <summary>
    /// Query to return the reference to the container's AnalysisSettings data entity.
    /// </summary>
    [Melmedex.Core.Commands.Query("GetAnalysisSettings", Exposure = ExposureLevel.Internal, Namespace = "MAPDL")]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "GetAnalysisSettings")]
    public partial class GetSetupDataObjectQuery : global::Melmedex.Core.Commands.IQuery
    {

        global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container;
        /// <summary>
        /// The owning container.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter()]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        {
            set
            {
                container = value;
            }
            get
            {
                return this.container;
            }
        }

        global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> dataEntity;
        /// <summary>
        /// The Data Entity containing settings for this component.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter(IsReturnValue = true)]
        public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> DataEntity
        {
            set
            {
                dataEntity = value;
            }
            get
            {
                return this.dataEntity;
            }
        }

        /// <summary>
        /// Executes the Query.
        /// </summary>
        /// <param name="context">The Query context object</param>
        public void Execute(IQueryContext context)
        {
            // The container object is looked up with the add-in key and cast directly, so a
            // container that is not a DataObjectContainer fails here with an InvalidCastException
            // before any setup check runs.
            DataObjectContainer dataObjectContainer = (DataObjectContainer)((global::Melmedex.Core.IExecutionContext)context).Project.GetContainerObject(Container, Melmedex.MELMEDEX.Core.Addin.MelmedexMagicKey);

            IEnumerable<SetupDataObject> setupDataObjects = dataObjectContainer.GetDataObjectsByType<SetupDataObject>();
            // A null result and an empty sequence are treated alike, so a container with no setup
            // entity always ends in the same InvalidOperationException.
            if(setupDataObjects == null || ListOperations.Count<SetupDataObject>(setupDataObjects) == 0)
            {
                throw new InvalidOperationException("The Container did not contain a SetupDataObject");
            }

            // Exactly one SetupDataObject is required; with two or more the query fails rather
            // than picking one, because the caller could not tell which entity it was given.
            if(ListOperations.Count<SetupDataObject>(setupDataObjects) > 1)
            {
                // The message carries the actual count, for example "Expected 1 SetupDataObject,
                // but found 2", so the duplicate can be traced in the container.
                throw new InvalidOperationException("Expected 1 SetupDataObject, but found " + ListOperations.Count<SetupDataObject>(setupDataObjects));
            }

            // By this point the count is exactly one, so First returns the only entity and its
            // reference becomes the query result.
            DataEntity.Set(ListOperations.First<SetupDataObject>(setupDataObjects).GetDataReference());
        }

        #region Properties and arguments management
    
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            // The list is created on first use, so the fluent setters can record arguments without
            // a constructor having to allocate it.
            get { if (_argumentsList_ == null) _argumentsList_ = new List<string>();
                  return _argumentsList_; }
        }

        #region Asynchronous invocations

        #region Asynchronous, default context
        /// <summary>
        /// Asynchronous invocation using the current Query Context.
        /// See <see cref="Melmedex.Core.Commands.CommandContext.Current" />.
        /// </summary>
        /// <param name="Container"></param>
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // Each static overload builds a fresh query, so no argument list or result holder is
            // shared between invocations.
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            // The result holder is created here and handed back before the query runs; its value
            // is only filled in when Execute reaches the final Set.
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);

            
            // The current context is used, so this overload requires a command context to be
            // active on the calling thread.
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return __command_result;
        }
        #endregion

        #region Synchronous, default context
        /// <summary>
        /// Synchronous invocation using the current Query Context.
        /// See <see cref="Melmedex.Core.Commands.CommandContext.Current" />.
        /// </summary>
        /// <param name="Container"></param>
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);
            // A new configuration is made for the synchronous path so that WillBeWaitedFor is set
            // without changing any shared configuration.
            var __invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            __invokeConfiguration.WillBeWaitedFor = true;

            // Wait blocks until the query finishes, so Get reads a value that Execute has already
            // set, or the query's exception surfaces here.
            CurrentContext.AsQueryContext.InvokeAsync(__invokeConfiguration, query).Wait();
           return __command_result.Get();
        }
        #endregion

        #region Asynchronous, default context with invoke configuration
        /// <summary>
        /// Asynchronous invocation using the current Query Context and an invoke configuration.
        /// See <see cref="Melmedex.Core.Commands.CommandContext.Current" />.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration of this invocation</param>
        /// <param name="Container"></param>
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return __command_result;
        }
        #endregion

        #region Synchronous, default context with invoke configuration
        /// <summary>
        /// Synchronous invocation using the current Query Context and an invoke configuration.
        /// See <see cref="Melmedex.Core.Commands.CommandContext.Current" />.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration of this invocation</param>
        /// <param name="Container"></param>
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);
            // The caller's configuration is cloned before WillBeWaitedFor is set, so the object
            // passed in is left unchanged for reuse.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return __command_result.Get();
        }
        #endregion


        #region Asynchronous, custom context
        /// <summary>
        /// Asynchronous invocation using a custom invocation context.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);
			context.InvokeAsync(query);
            return __command_result;
		}
        #endregion

        #region Synchronous, custom context
        /// <summary>
        /// Synchronous invocation using a custom invocation context.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);
            var __invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            __invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(__invokeConfiguration, query).Wait();
           return __command_result.Get();
		}
        #endregion

        #region Asynchronous, default context with progress monitor
        /// <summary>
        /// Asynchronous invocation using a custom invocation context and progress monitor.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="progressMonitor">The progress monitor to update with progress from this invocation</param>
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);

            context.InvokeAsync(progressMonitor, query);
            return __command_result;
        }
        #endregion

        #region Synchronous, default context with progress monitor
        /// <summary>
        /// Synchronous invocation using a custom invocation context and progress monitor.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="progressMonitor">The progress monitor to update with progress from this invocation</param>
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);
            var __invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            __invokeConfiguration.WillBeWaitedFor = true;
            // The progress monitor travels inside the configuration here, while the asynchronous
            // overload passes it to InvokeAsync directly.
            __invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(__invokeConfiguration, query).Wait();
            return __command_result.Get();
        }
        #endregion

        #region Asynchronous, custom context with progress monitor
        /// <summary>
        /// Asynchronous invocation using a custom invocation context and invoke configuration.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="invokeConfiguration">The configuration of this invocation</param>
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);
            context.InvokeAsync(invokeConfiguration, query);
            return __command_result;
        }
        #endregion

        #region Synchronous, custom context with progress monitor
        /// <summary>
        /// Synchronous invocation using a custom invocation context and invoke configuration.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="invokeConfiguration">The configuration of this invocation</param>
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
            GetSetupDataObjectQuery query = new GetSetupDataObjectQuery();
            query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            query.SetDataEntity(__command_result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, query).Wait();
           return __command_result.Get();
		}
        #endregion

        #region Query creation
        /// <summary>
        /// Factory method to create an instance of this Query type.
        /// </summary>
        /// <returns>A new instance of Query</returns>
        public static GetSetupDataObjectQuery Create()
        {
            return new GetSetupDataObjectQuery();
        }

        /// <summary>
        /// Factory method to create an instance of this Query type.
        /// </summary>
        /// <param name="Container"></param>
        /// <returns>A new instance of Query</returns>
        public static GetSetupDataObjectQuery Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // Unlike the parameterless Create, this one also attaches a result holder, so the
            // returned query can be invoked at once.
            GetSetupDataObjectQuery __query = new GetSetupDataObjectQuery();
            __query.SetContainer(Container);
            var __command_result = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            __query.SetDataEntity(__command_result);
            return __query;
        }

        /// <summary>
        /// Fluent setter for Container. 
        /// </summary>
        public GetSetupDataObjectQuery SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            // Each setter call appends the name again, so setting Container twice lists it twice
            // in the specified arguments.
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// Fluent setter for DataEntity. 
        /// </summary>
        public GetSetupDataObjectQuery SetDataEntity(global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }
        #endregion

        #region Query invocation
        /// <summary>
        /// Synchronous invocation of the query.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        public global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            // A query made with the parameterless Create has no result holder, so one is attached
            // here before invoking; one set beforehand is kept.
            if (DataEntity == null)
               SetDataEntity(new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>()); 
            context.InvokeAsync(this).Wait();
           // Because the call waited, DataEntity holds the single setup reference, or the failure
           // from Execute was already raised by Wait.
           return DataEntity.Get();
        }

        /// <summary>
        /// Asynchronous invocation of the query.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataEntity == null)
               SetDataEntity(new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(this);
            // The holder is returned before completion, so callers must wait on the invocation
            // before reading its value.
            return this.DataEntity;
        }

        /// <summary>
        /// Synchronous invocation of the query with a progress monitor.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="progressMonitor">The progress monitor to update with progress from this invocation</param>
        public global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataEntity == null)
               SetDataEntity(new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>()); 
            context.InvokeAsync(progressMonitor, this).Wait();
           return DataEntity.Get();
        }

        /// <summary>
        /// Asynchronous invocation of the query with a progress monitor.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="progressMonitor">The progress monitor to update with progress from this invocation</param>
        public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IQueryContext context)
        {

            if (DataEntity == null)
               SetDataEntity(new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return this.DataEntity;
        }
        #endregion
        #endregion
        #endregion
        #region Query querying
        /// <summary>
        /// List of manually specified arguments and output parameters. This list can be useful to determine if the corresponding
        /// argument of the command was manually specified, or if the default value is in effect
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<String> _SpecifiedArguments_
        {
            // This returns null until an argument has been set, because the backing list is only
            // created lazily.
            get { return _argumentsList_; }
            // The setter copies the incoming sequence into a new list, so later changes to the
            // caller's collection do not affect the recorded arguments; a null value throws.
            set { _argumentsList_ = new List<String>(value); }
        }
        #endregion

		#region Query documentation querying


        /// <summary>
        /// Gets the documentation of parameter with name <paramref name="paramName"/>. 
        /// If <paramref name="paramName"/> is not provided, gets the documentation of the query itself.
        /// Returns null if no documentation is available.
        /// </summary>
        /// <param name="paramName">Optional string parameter. Provide the name of the parameter to get its documentation.  
        /// If not provided, the documentation of the query itself will be obtained.</param>
        /// <returns>The request parameter's or query's documentation, if availalble; null otherwise.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static String _GetDocumentation_(string paramName)
		{
			// An empty name returns the query summary; a null name throws here, since Length is
			// read before any other check.
			if (paramName.Length == 0)
				return @"<summary>
 Query to return the reference to the container's AnalysisSettings data entity.
 </summary>";
			if(paramName == "Container")
				return @"The owning container.";
			if(paramName == "DataEntity")
				return @"The Data Entity containing settings for this component.";
			// Names other than the two parameters get null, meaning no documentation is available.
			return null;
		
		}

		#endregion

    }

}
