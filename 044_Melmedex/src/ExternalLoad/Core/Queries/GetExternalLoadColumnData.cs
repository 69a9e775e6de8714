using System;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ExternalLoad.Core.Queries
{
    /// <summary>
    /// Query to return the reference to a named ExternalLoadColumnData data entity of an imported file.
    /// </summary>
    [Query("GetExternalLoadColumnData", Namespace = "ExternalLoad", Exposure = ExposureLevel.Private)]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "GetColumnData")]
    public class GetExternalLoadColumnData : IQuery
    {
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataReference FileDataProperty;
        /// <summary>
        /// Name of the ExternalLoadColumnData entity
        /// </summary>
        [Parameter]
        public string Name;
        /// <summary>
        /// A reference to the requested ExternalLoadFileData data entity.
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalLoadColumnData")]
        public Output<DataReference> DataEntity;
        /// <summary>
        /// Main method for execution of this Query.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IQueryContext context)
        {
            // Reads the ColumnsData property of the file data entity; each entry names one column,
            // so the match below is made on the reference name rather than on loaded column
            // content.
            List<DataReference> dataReferences = DataModelHelper.GetProperty<List<DataReference>>(context, FileDataProperty, "ColumnsData");
            foreach (DataReference columnData in dataReferences)
            {
                // Comparison is ordinal and case-sensitive through string equality, so "Fx" and
                // "fx" are different columns; a null Name matches only an entry whose name is also
                // null.
                if (columnData.Name == Name)
                {
                    // The first entry with a matching name wins; if two columns share a name,
                    // later ones are never returned.
                    DataEntity.Set(columnData);
                    // Returning here is what keeps the throw below from running once a match has
                    // been stored.
                    return;
                }
            }
            // Reached when the list is empty or no name matches; the caller gets an exception
            // instead of an unset output, and the message names the file data entity, not the
            // missing column.
            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does not contain the required entity type {1}.", FileDataProperty.Name, "ExternalLoadColumnData"));
        }

        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(query);
            return query.DataEntity;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            // WillBeWaitedFor is set because the caller blocks on Wait right away; Get after Wait
            // reads a value already stored by Execute.
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, query).Wait();
            return query.DataEntity.Get();
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, query);
            return query.DataEntity;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            // Progress monitor and wait flag travel in one configuration, so the monitor is not
            // lost when the wait flag is added.
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, query).Wait();
            return query.DataEntity.Get();
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(invokeConfiguration, query);
            return query.DataEntity;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            // The configuration is cloned before the wait flag is forced on, so the caller's own
            // object is left unchanged and can be reused for asynchronous calls.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return query.DataEntity.Get();
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            // Static overloads without a context use the ambient query context, so they only work
            // where a current context exists, such as from scripts.
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.DataEntity;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            CurrentContext.AsQueryContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, query).Wait();
            return query.DataEntity.Get();
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.DataEntity;
        }
        /// <summary>
        /// Convenience method analogous to GetExternalLoadColumnData constructor, for invoking this query.
        /// </summary>
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty).SetName(Name).SetDataEntity(new Output<DataReference>());
            // Cloned for the same reason as the context overload: forcing WillBeWaitedFor must not
            // alter the instance passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return query.DataEntity.Get();
        }
        /// <summary>
        /// The Factory methods enable instances of this class to be created by the scripting engine.
        /// </summary>
        public static GetExternalLoadColumnData Create()
        {
            return new GetExternalLoadColumnData();
        }
        /// <summary>
        /// The Factory methods enable instances of this class to be created by the scripting engine.
        /// </summary>
        public static GetExternalLoadColumnData Create(DataReference FileDataProperty, string Name)
        {
            // Each setter also records its argument as specified, so a query built here reports
            // FileDataProperty, Name and DataEntity as given.
            GetExternalLoadColumnData query = new GetExternalLoadColumnData();
            query.SetFileDataProperty(FileDataProperty);
            query.SetName(Name);
            query.SetDataEntity(new Output<DataReference>());
            return query;
        }
        /// <summary>
        /// Sets the value of the FileDataProperty to be used when invoking the query.
        /// </summary>
        public GetExternalLoadColumnData SetFileDataProperty(DataReference new_FileDataProperty)
        {
            FileDataProperty = new_FileDataProperty;
            // Recording the name marks the argument as explicitly supplied; calling the setter
            // twice adds the name twice to the list.
            _arguments_.Add("FileDataProperty");
            return this;
        }
        /// <summary>
        /// Sets the value of the Name to be used when invoking the query.
        /// </summary>
        public GetExternalLoadColumnData SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }
        /// <summary>
        /// Sets the value of the DataEntity to be used when invoking the query.
        /// </summary>
        public GetExternalLoadColumnData SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }
        /// <summary>
        ///  Waits for the query to finish executing and returns the result.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns>A reference to the requested ExternalLoadFileData data entity.</returns>
        public DataReference InvokeAndWait(IQueryContext context)
        {
            // A query made by the empty Create has no output yet, so one is supplied before
            // invoking; otherwise Execute would have nowhere to store the result.
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            // Unlike the static waiting overloads, this one does not set WillBeWaitedFor even
            // though it waits.
            context.InvokeAsync(this).Wait();
            return DataEntity.Get();
        }
        /// <summary>
        /// Invokes the query and immediately returns an Output object from which the result can be extracted.
        /// </summary>
        /// <param name="context">The execution context.</param>
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            // The returned Output may not yet hold a value; callers must wait for completion
            // before calling Get.
            context.InvokeAsync(this);
            return DataEntity;
        }
        /// <summary>
        ///  Waits for the query to finish executing and returns the result.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns>A reference to the requested ExternalLoadFileData data entity.</returns>
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return DataEntity.Get();
        }
        /// <summary>
        /// Invokes the query and immediately returns an Output object from which the result can be extracted.
        /// </summary>
        /// <param name="context">The execution context.</param>
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return DataEntity;
        }
        private List<string> _argumentsList_;
        /// <summary>
        /// GetExternalLoadColumnData method doc.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            // An empty name selects the summary for the whole query; a null name throws here
            // because Length is read before any comparison.
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Query to return the reference to the container's ExternalLoaColumndData \r\n data entity.\r\n </summary>";
            }
            else if (paramName == "FileDataProperty")
            {
                return "Reference to the owning container.";
            }
            else if (paramName == "Name")
            {
                return "Name of the ExternalLoadColumnData entity";
            }
            else if (paramName == "DataEntity")
            {
                return "A reference to the requested ExternalLoadFileData data entity.";
            }
            // Unknown parameter names return null rather than throwing.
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
            // The setter copies the supplied sequence, so later changes to the caller's collection
            // do not affect this query; a null value throws in the List constructor.
            set => _argumentsList_ = new List<string>(value);
        }
        private List<string> _arguments_
        {
            get
            {
                // Created lazily so the setters can add names without a constructor; the public
                // getter still returns null until something is specified.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
