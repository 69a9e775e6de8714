using System.Collections.Generic;


using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.IcePak.Core;

namespace Melmedex.IcePak.Queries
{
	/// <summary>
	/// SolutionPropertiesQuery
	/// </summary>
	[Query("GetSolutionPropertiesQuery", Namespace = "Icepak", Exposure = ExposureLevel.Hidden)]
	public class GetSolutionPropertiesQuery : IQuery
	{
        /// <summary>
        /// Backing fields for the Parameter properties below. The framework and the setters both go
        /// through the properties.
        /// </summary>
        private DataContainerReference container;

        private Output<DataReferenceSet> propertiesEntities;

        public bool _IsArgListProcessed_;

        private List<string> _argumentsList_;

        #region Input properties

        /// <summary>
        /// Input: the container that must hold the add-in's data object under
        /// Addin.IcepakContainerKey.
        /// </summary>
        [Parameter]
        public DataContainerReference Container
        {
            get
            {
                return container;
            }
            set
            {
                container = value;
            }
        }

        #endregion

        #region Output properties

        /// <summary>
        /// Output slot. Execute fills it with a set of three references.
        /// </summary>
        [Parameter]
        public Output<DataReferenceSet> PropertiesEntities
        {
            get
            {
                return propertiesEntities;
            }
            set
            {
                propertiesEntities = value;
            }
        }



        #endregion

        #region Methods

        /// <summary>
        /// Generate Show Solution Properties query
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // The result is cast straight to DataObjectContainer. If GetContainerObject returns
            // some other type, an InvalidCastException is thrown. No read lock is taken here,
            // unlike GetIcepakSetup.
            var container = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.IcepakContainerKey);
            // The order of the adds below decides the order in the result set: solve settings,
            // remote-update settings, then expert settings.
            var retValue= new List<DataReference>();

            // Add General Settings for solving
            retValue.Add(BaseGetComponentSolveSettingsQuery
                .GetComponentSolveSettingsDataReference(context, container));
            // Add Settings for RSM update
            retValue.Add(BaseGetComponentSettingsForRsmDpUpdateQuery
                .GetComponentSettingsForRsmDpUpdateDataReference(context, container, "ComponentSettingsForRsmDpUpdate"));
            // Add Expert Settings specific to this physics
            retValue.Add(BaseGetExpertPropertiesQuery
                .GetExpertPropertiesDataReference(context, container));
            // The set always holds three entries, one per add, whatever each helper returned.
            PropertiesEntities.Set(new DataReferenceSet(retValue));

        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Create an instance of this query and invoke it asynchronously.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IQueryContext context
                                                    ,DataContainerReference Container
                                                    ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            return context.InvokeAsync(query);
        }

        /// <summary>
        /// Create an instance of this query and invoke it synchronously.
        /// </summary>
        public static void InvokeAndWait(IQueryContext context
                                        ,DataContainerReference Container
                                        ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            // WillBeWaitedFor marks the call as blocked on by the caller, matching the Wait that
            // follows.
            var waitConfiguration = new InvokeConfiguration();
            waitConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(waitConfiguration, query).Wait();
        }

        /// <summary>
        /// Create an instance of this query and invoke it asynchronously.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IQueryContext context
                                                    ,IProgressMonitor progressMonitor
                                                    ,DataContainerReference Container
                                                    ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            return context.InvokeAsync(progressMonitor, query);
        }

        /// <summary>
        /// Create an instance of this query and invoke it synchronously.
        /// </summary>
        public static void InvokeAndWait(IQueryContext context
                                        ,IProgressMonitor progressMonitor
                                        ,DataContainerReference Container
                                        ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            var waitConfiguration = new InvokeConfiguration();
            waitConfiguration.WillBeWaitedFor = true;
            // The monitor is carried in the configuration because this InvokeAsync overload takes
            // only a configuration.
            waitConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(waitConfiguration, query).Wait();
        }

        /// <summary>
        /// Create an instance of this query and invoke it asynchronously.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IQueryContext context
                                                    ,InvokeConfiguration invokeConfiguration
                                                    ,DataContainerReference Container
                                                    ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            return context.InvokeAsync(invokeConfiguration, query);
        }

        /// <summary>
        /// Create an instance of this query and invoke it synchronously.
        /// </summary>
        public static void InvokeAndWait(IQueryContext context
                                        ,InvokeConfiguration invokeConfiguration
                                        ,DataContainerReference Container
                                        ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            // Cloning keeps the caller's configuration free of the wait flag.
            var waitConfiguration = invokeConfiguration.Clone();
            waitConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(waitConfiguration, query).Wait();
        }

        /// <summary>
        /// Create an instance of this query and invoke it asynchronously in the current context.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container
                                                    ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            // Needs an ambient current context that can act as a query context.
            return CurrentContext.AsQueryContext.InvokeAsync(query);
        }

        /// <summary>
        /// Create an instance of this query and invoke it synchronously in the current context.
        /// </summary>
        public static void InvokeAndWait(DataContainerReference Container
                                        ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            var waitConfiguration = new InvokeConfiguration();
            waitConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(waitConfiguration, query).Wait();
        }

        /// <summary>
        /// Create an instance of this query and invoke it asynchronously in the current context.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration
                                                    ,DataContainerReference Container
                                                    ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        }

        /// <summary>
        /// Create an instance of this query and invoke it synchronously in the current context.
        /// </summary>
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration
                                        ,DataContainerReference Container
                                        ,Output<DataReferenceSet> PropertiesEntities)
        {
            var query = new GetSolutionPropertiesQuery();
            query.SetContainer(Container);
            query.SetPropertiesEntities(PropertiesEntities);
            var waitConfiguration = invokeConfiguration.Clone();
            waitConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(waitConfiguration, query).Wait();
        }

        /// <summary>
        /// Create an instance of this query.
        /// </summary>
        public static GetSolutionPropertiesQuery Create()
        {
            // No arguments are recorded. _SpecifiedArguments_ returns null until a setter runs.
            return new GetSolutionPropertiesQuery();
        }

        /// <summary>
        /// Create an instance of this query with its arguments set.
        /// </summary>
        public static GetSolutionPropertiesQuery Create(DataContainerReference Container
                                                       ,Output<DataReferenceSet> PropertiesEntities)
        {
            // The setters return this, so the calls can be chained. Each one records its parameter
            // name.
            return new GetSolutionPropertiesQuery()
                .SetContainer(Container)
                .SetPropertiesEntities(PropertiesEntities);
        }

        /// <summary>
        /// Sets the value of the Container parameter.
        /// </summary>
        public GetSolutionPropertiesQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            // The name is added on every call, so setting a value twice lists it twice.
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the value of the PropertiesEntities output.
        /// </summary>
        public GetSolutionPropertiesQuery SetPropertiesEntities(Output<DataReferenceSet> new_PropertiesEntities)
        {
            PropertiesEntities = new_PropertiesEntities;
            _arguments_.Add("PropertiesEntities");
            return this;
        }

        /// <summary>
        /// Invoke this query synchronously.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invoke this query asynchronously.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invoke this query synchronously.
        /// </summary>
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            // Blocks until completion without setting WillBeWaitedFor.
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invoke this query asynchronously.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion

        #region Utilities

        /// <summary>
        /// The names of the arguments that were set.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            // Returns null rather than an empty sequence when nothing was set.
            get { return _argumentsList_; }
            // Copies the given sequence. A null value makes the List constructor throw.
            set { _argumentsList_ = new List<string>(value); }
        }

        public static string _GetDocumentation_(string paramName)
        {
            // Known parameter names give an empty description. Any other name gives null, so
            // callers can tell the two apart.
            switch (paramName)
            {
                case "Container":
                    return "";
                case "PropertiesEntities":
                    return "";
                default:
                    return null;
            }
        }

        private List<string> _arguments_
        {
            get
            {
                // Creates the list on first access. This is the only place the setters get it
                // from.
                return _argumentsList_ ?? (_argumentsList_ = new List<string>());
            }
        }

        #endregion
    }
}
