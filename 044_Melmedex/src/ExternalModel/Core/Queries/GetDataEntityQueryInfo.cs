using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ExternalModel.Core.Queries
{
    /// <summary>
    /// Return the specific query used to access the given mechanical entity.
    /// </summary>
    /// <param name="Container">The owning container.</param>
    /// <param name="Entity">The entity of interest.</param>
    /// <param name="Query">The query to use for accessing the container.</param>
    /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
    [Query("GetDataEntityQueryInfo", Namespace="ExternalModel")]
    [DataContainerMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "GetDataEntityQueryInfo")]
    public class GetDataEntityQueryInfo: IQuery	
	{ 
		[Parameter]
		public DataContainerReference Container;
		
		[Parameter]
		public DataReference Entity;
		
		[Parameter]
		public Output<CommandReference> Query;
		
		[Parameter]
		public Output<ArgumentDictionary> QueryArguments;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
		    {
                return "<summary>\r\n Return the specific query used to access the given mechanical entity.\r\n </summary>";
            }
		    if (paramName == "Container")
		    {
		        return "The owning container.";
		    }
            if (paramName == "Entity")
		    {
		        return "The entity of interest.";
		    }
            if (paramName == "Query")
		    {
		        return "The query to use for accessing the container.";
		    }
            if (paramName == "QueryArguments")
		    {
		        return "The query arguments to use for accessing the container.";
		    }
		    return null;
        }
		
		public void Execute(IQueryContext context)
        {

            if (Query == null)
            {
                Query = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference>();
            }
            if (QueryArguments == null)
            {
                QueryArguments = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary>();
            }

            CommandReference query = null;
            ArgumentDictionary args = new ArgumentDictionary();

            switch (Entity.Type)
            {
                case "ExternalModelData":
                    GetExternalModelData(ref query, args);
                    break;

                // ExternalModelFileData
                case "ExternalModelFileData":
                    GetExternalModelFileData(context, ref query, args);
                    break;

                // ExternalModelFileDataProperty
                case "ExternalModelFileDataProperty":
                    GetExternalModelFileDataProperty(context, ref query, args);
                    break;

                case "ExternalDataOutput":
                    query = new CommandReference(typeof(GetExternalModelOutput));
                    args.Add("Container", Container);
                    break;

            }

            Query.Set(query);
            QueryArguments.Set(args);
        }

        private void GetExternalModelData(ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetExternalLoadData));
            args.Add("Container", Container); 
        }

        private void GetExternalModelFileData(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetExternalModelFileData));
            DataReference loadData = null;
            IEnumerable<DataReference> dataReferences =
            ProjectSchematicHelper.GetDataReferencesByType(context, Entity.Container, "ExternalModelData");
            foreach (DataReference dataReference in dataReferences)
            {
                IEnumerable<DataReference> fileDataReferences =
                    DataModelHelper.GetProperty<List<DataReference>>(context, dataReference, "FilesData");

                foreach (DataReference fileData in fileDataReferences)
                {
                    if (fileData.Name == Entity.Name)
                    {
                        loadData = dataReference;
                        break;
                    }
                }

                if (loadData != null)
                {
                    break;
                }
            }

            if (loadData == null)
            {
                throw new InvalidOperationException("Could not find the owner LoadData : " + Entity.Name);
            }

            args.Add("LoadData", loadData);
            args.Add("Name", Entity.Name);
        }

        private void GetExternalModelFileDataProperty(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetExternalModelFileDataProperty));
            DataReference fileData = null;
            IEnumerable<DataReference> dataReferences =
                ProjectSchematicHelper.GetDataReferencesByType(context, Entity.Container, "ExternalModelFileData");
            foreach (DataReference dataReference in dataReferences)
            {
                DataReference fileDataProp = DataModelHelper.GetProperty<DataReference>(context, dataReference, "FileDataProperty");
                if (fileDataProp == null)
                {
                    throw new InvalidOperationException("Could not get FileDataProperty");
                }

                if (fileDataProp.Name == Entity.Name)
                {
                    fileData = dataReference;
                    break;
                }
            }

            if (fileData == null)
            {
                throw new InvalidOperationException("Could not find the owner FileData : " + Entity.Name);
            }

            args.Add("FileData", fileData);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync((IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync(progressMonitor, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync(invokeConfiguration, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create()
        {
            return new GetDataEntityQueryInfo();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetEntity(DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQuery(Output<CommandReference> new_Query)
        {
            Query = new_Query;
            _arguments_.Add("Query");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQueryArguments(Output<ArgumentDictionary> new_QueryArguments)
        {
            QueryArguments = new_QueryArguments;
            _arguments_.Add("QueryArguments");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync((IQuery)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync((IQuery)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, (IQuery)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
	}	
}
