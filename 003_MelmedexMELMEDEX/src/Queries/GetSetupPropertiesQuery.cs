using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml.Serialization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.Solving.Queries;

#pragma warning disable 1591

namespace Melmedex.MELMEDEX.Queries
{
    [Query("GetSetupProperties", Namespace = "MAPDL", Exposure = ExposureLevel.PublicDocumented)]
    public partial class GetSetupPropertiesQuery : global::Melmedex.Core.Commands.IQuery
    {

        global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container;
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

        global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> propertiesEntities;
        [global::Melmedex.Core.Commands.Parameter()]
        public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities
        {
            set
            {
                propertiesEntities = value;
            }
            get
            {
                return this.propertiesEntities;
            }
        }

        /// <summary>
        /// Executes the Query.
        /// </summary>
        /// <param name="context">The Query context object</param>
        public void Execute(IQueryContext context)
        {
            // The container object is obtained with the add-in key and cast; the three lookups
            // below all read from this same container.
            DataObjectContainer dataObjectContainer = (DataObjectContainer)((global::Melmedex.Core.IExecutionContext)context).Project.GetContainerObject(Container, Melmedex.MELMEDEX.Core.Addin.MelmedexMagicKey);

            // The setup entity is found by the type name "MapdlSetup" through the container
            // reference, not through the container object used by the other lookups.
            DataReference setupEntity = Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);

            // The set is built in a fixed order: solve settings, remote-update settings, expert
            // properties, then the setup entity.
            List<DataReference> list = new List<DataReference>();
            list.Add(BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataReference(context, dataObjectContainer));
            // The remote-update settings are requested under the type name
            // "ExtendedComponentSettingsForRsmDpUpdate" rather than a default type.
            list.Add(BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateDataReference(context, dataObjectContainer, "ExtendedComponentSettingsForRsmDpUpdate"));
            list.Add(BaseGetExpertPropertiesQuery.GetExpertPropertiesDataReference(context, dataObjectContainer));
            list.Add(setupEntity);
            // The output must have been attached by a setter or Create beforehand; this query
            // never creates its own holder, so a missing one fails here.
            PropertiesEntities.Set(new DataReferenceSet((IEnumerable<DataReference>)list));
        }



    #region Properties and arguments management
    
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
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
        /// <param name="PropertiesEntities"></param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            // Here the caller supplies the output holder and gets back only the async result, so
            // the caller keeps the holder to read the set later.
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            
            return CurrentContext.AsQueryContext.InvokeAsync(query);
        }
        #endregion

        #region Synchronous, default context
        /// <summary>
        /// Synchronous invocation using the current Query Context.
        /// See <see cref="Melmedex.Core.Commands.CommandContext.Current" />.
        /// </summary>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            var __invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            __invokeConfiguration.WillBeWaitedFor = true;

            // The synchronous forms return nothing; the set arrives through the PropertiesEntities
            // holder the caller passed in.
            CurrentContext.AsQueryContext.InvokeAsync(__invokeConfiguration, query).Wait();
        }
        #endregion

        #region Asynchronous, default context with invoke configuration
        /// <summary>
        /// Asynchronous invocation using the current Query Context and an invoke configuration.
        /// See <see cref="Melmedex.Core.Commands.CommandContext.Current" />.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration of this invocation</param>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);

            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        }
        #endregion

        #region Synchronous, default context with invoke configuration
        /// <summary>
        /// Synchronous invocation using the current Query Context and an invoke configuration.
        /// See <see cref="Melmedex.Core.Commands.CommandContext.Current" />.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration of this invocation</param>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            // The caller's configuration is cloned first so that setting WillBeWaitedFor does not
            // change it.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        }
        #endregion


        #region Asynchronous, custom context
        /// <summary>
        /// Asynchronous invocation using a custom invocation context.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
		{
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
			
			return context.InvokeAsync(query);
		}
        #endregion

        #region Synchronous, custom context
        /// <summary>
        /// Synchronous invocation using a custom invocation context.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
		{
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            var __invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            __invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(__invokeConfiguration, query).Wait();
		}
        #endregion

        #region Asynchronous, default context with progress monitor
        /// <summary>
        /// Asynchronous invocation using a custom invocation context and progress monitor.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        /// <param name="progressMonitor">The progress monitor to update with progress from this invocation</param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            
            return context.InvokeAsync(progressMonitor, query);
        }
        #endregion

        #region Synchronous, default context with progress monitor
        /// <summary>
        /// Synchronous invocation using a custom invocation context and progress monitor.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        /// <param name="progressMonitor">The progress monitor to update with progress from this invocation</param>
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            var __invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            __invokeConfiguration.WillBeWaitedFor = true;
            __invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(__invokeConfiguration, query).Wait();
        }
        #endregion

        #region Asynchronous, custom context with progress monitor
        /// <summary>
        /// Asynchronous invocation using a custom invocation context and invoke configuration.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        /// <param name="invokeConfiguration">The configuration of this invocation</param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
		{
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
			
            return context.InvokeAsync(invokeConfiguration, query);
		}
        #endregion

        #region Synchronous, custom context with progress monitor
        /// <summary>
        /// Synchronous invocation using a custom invocation context and invoke configuration.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        /// <param name="invokeConfiguration">The configuration of this invocation</param>
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
		{
            GetSetupPropertiesQuery query = new GetSetupPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, query).Wait();
		}
        #endregion

        #region Query creation
        /// <summary>
        /// Factory method to create an instance of this Query type.
        /// </summary>
        /// <returns>A new instance of Query</returns>
        public static GetSetupPropertiesQuery Create()
        {
            // The parameterless Create leaves PropertiesEntities unset, and the invocation methods
            // below do not attach a holder, so it must be set before invoking.
            return new GetSetupPropertiesQuery();
        }

        /// <summary>
        /// Factory method to create an instance of this Query type.
        /// </summary>
        /// <param name="Container"></param>
        /// <param name="PropertiesEntities"></param>
        /// <returns>A new instance of Query</returns>
        public static GetSetupPropertiesQuery Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            GetSetupPropertiesQuery __query = new GetSetupPropertiesQuery();
            __query.SetContainer(Container);
            __query.SetPropertiesEntities(PropertiesEntities);
            return __query;
        }

        /// <summary>
        /// Fluent setter for Container. 
        /// </summary>
        public GetSetupPropertiesQuery SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// Fluent setter for PropertiesEntities. 
        /// </summary>
        public GetSetupPropertiesQuery SetPropertiesEntities(global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReferenceSet> new_PropertiesEntities)
        {
            PropertiesEntities = new_PropertiesEntities;
            // The name is appended on every call, so repeated setting records duplicates in the
            // specified arguments.
            _arguments_.Add("PropertiesEntities");
            return this;
        }
        #endregion

        #region Query invocation
        /// <summary>
        /// Synchronous invocation of the query.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            // Unlike the other query, no output holder is supplied here, so Execute fails unless
            // PropertiesEntities was set before this call.
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Asynchronous invocation of the query.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Synchronous invocation of the query with a progress monitor.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="progressMonitor">The progress monitor to update with progress from this invocation</param>
        public void InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Asynchronous invocation of the query with a progress monitor.
        /// </summary>
        /// <param name="context">The context to invoke the query.</param>
        /// <param name="progressMonitor">The progress monitor to update with progress from this invocation</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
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
            get { return _argumentsList_; }
            // The value is copied into a new list; passing null throws.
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
			// An empty name returns the query summary, which is empty apart from its tags; a null
			// name throws when Length is read.
			if (paramName.Length == 0)
				return @"<summary>
 
 </summary>";
			// Both parameters are known but have empty documentation, which is different from the
			// null returned for unknown names.
			if(paramName == "Container")
				return @"";
			if(paramName == "PropertiesEntities")
				return @"";
			return null;
		
		}

		#endregion

    }

}
