using System;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ExternalLoad.Core.Queries
{
    /// <summary>
    /// Query to return the reference to the container's ExternalLoadData data entity.
    /// </summary>
    [Query("GetExternalLoadData", Namespace = "ExternalLoad", Exposure = ExposureLevel.Private)]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "GetExternalLoadData")]
    public class GetExternalLoadData : IQuery
    {
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// A reference to the requested ExternalLoadData data entity.
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalLoadData")]
        public Output<DataReference> LoadData;
        /// <summary>
        /// Main method for execution of this Query.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IQueryContext context)
        { 
            // Looks up entities of type ExternalLoadData inside the container; the container is
            // expected to hold at most one, since only the first is used.
            IEnumerable<DataReference> dataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalLoadData");
            // The loop is used only to take the first element of a possibly lazy sequence without
            // requiring a list.
            foreach (DataReference loadData in dataReferences)
            {
                // Any further ExternalLoadData entities in the container are ignored.
                LoadData.Set(loadData);
                return;
            }
            // Thrown when the container holds no ExternalLoadData entity, so callers see a clear
            // failure naming the container instead of an unset result.
            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "ExternalLoadData"));
        }

        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            context.InvokeAsync(query);
            return query.LoadData;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            // The wait flag tells the context this call is blocked on, matching the immediate
            // Wait.
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, query).Wait();
            return query.LoadData.Get();
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, query);
            return query.LoadData;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            // Monitor and wait flag are combined into one configuration so both apply to the same
            // invocation.
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, query).Wait();
            return query.LoadData.Get();
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            context.InvokeAsync(invokeConfiguration, query);
            return query.LoadData;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            // Cloning keeps the caller's configuration free of the forced wait flag, so it can
            // still be passed to asynchronous overloads later.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return query.LoadData.Get();
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            // Without a context argument the ambient query context is used, which must be
            // available at the time of the call.
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.LoadData;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            CurrentContext.AsQueryContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, query).Wait();
            return query.LoadData.Get();
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.LoadData;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container).SetLoadData(new Output<DataReference>());
            // Same cloning rule as the context overload; the caller's configuration is never
            // modified.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return query.LoadData.Get();
        }
        /// <summary>
        /// The Factory methods enable instances of this class to be created by the scripting engine.
        /// </summary>
        public static GetExternalLoadData Create()
        {
            return new GetExternalLoadData();
        }
        /// <summary>
        /// The Factory methods enable instances of this class to be created by the scripting engine.
        /// </summary>
        public static GetExternalLoadData Create(DataContainerReference Container)
        {
            // Setting both parameters through the setters records them as specified arguments for
            // the invocation.
            GetExternalLoadData query = new GetExternalLoadData();
            query.SetContainer(Container);
            query.SetLoadData(new Output<DataReference>());
            return query;
        }
        /// <summary>
        /// Sets the value of the Container to be used when invoking the query.
        /// </summary>
        public GetExternalLoadData SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            // Every call appends the name, so repeated calls leave duplicates in the
            // specified-argument list.
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// Sets the value of the LoadData to be used when invoking the query.
        /// </summary>
        public GetExternalLoadData SetLoadData(Output<DataReference> new_LoadData)
        {
            LoadData = new_LoadData;
            _arguments_.Add("LoadData");
            return this;
        }
        /// <summary>
        ///  Waits for the query to finish executing and returns the result.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns>A reference to the requested ExternalLoadData data entity.</returns>
        public DataReference InvokeAndWait(IQueryContext context)
        {
            // Instances from the empty Create have no output; one is created so Execute can store
            // the result.
            if (LoadData == null)
            {
                SetLoadData(new Output<DataReference>());
            }
            // This instance overload waits without setting WillBeWaitedFor, unlike the static
            // waiting overloads.
            context.InvokeAsync(this).Wait();
            return LoadData.Get();
        }
        /// <summary>
        /// Invokes the query and immediately returns an Output object from which the result can be extracted.
        /// </summary>
        /// <param name="context">The execution context.</param>
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (LoadData == null)
            {
                SetLoadData(new Output<DataReference>());
            }
            // Returns before completion; Get on the output should only follow completion of the
            // query.
            context.InvokeAsync(this);
            return LoadData;
        }
        /// <summary>
        ///  Waits for the query to finish executing and returns the result.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns>A reference to the requested ExternalLoadData data entity.</returns>
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (LoadData == null)
            {
                SetLoadData(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return LoadData.Get();
        }
        /// <summary>
        /// Invokes the query and immediately returns an Output object from which the result can be extracted.
        /// </summary>
        /// <param name="context">The execution context.</param>
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (LoadData == null)
            {
                SetLoadData(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return LoadData;
        }
        private List<string> _argumentsList_;
        /// <summary>
        /// GetExternalLoadData method doc.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            // Empty string selects the query summary; a null argument throws because Length is
            // read first.
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Query to return the reference to the container's ExternalLoadData \r\n data entity.\r\n </summary>";
            }
            else if (paramName == "Container")
            {
                return "Reference to the owning container.";
            }
            else if (paramName == "LoadData")
            {
                return "A reference to the requested ExternalLoadData data entity.";
            }
            // Names that are not parameters of this query yield null.
            return null;
        }
        /// <summary>
        /// Flag indicating whether arguments with default values have been processed.
        /// </summary>
        public bool _IsArgListProcessed_;
        /// <summary>
        /// Lists the arguments that have been specified for this instance of the command.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get => _argumentsList_;
            // Assigning copies the sequence into a new list; passing null throws.
            set => _argumentsList_ = new List<string>(value);
        }
        private List<string> _arguments_
        {
            get
            {
                // Lazily created so setters can record arguments; the public getter stays null
                // until one is recorded or assigned.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
