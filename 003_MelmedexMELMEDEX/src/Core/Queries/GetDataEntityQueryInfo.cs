using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MELMEDEX.Core.Queries
{

    [Query("GetDataEntityQueryInfo", Namespace = "MAPDL", Exposure = ExposureLevel.Job)]
    [DataContainerMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "GetDataEntityQueryInfo")]
    public class GetDataEntityQueryInfo : IQuery
    {

        /// <summary>
        /// The owning container.
        /// </summary>
        private DataContainerReference container;

        /// <summary>
        /// The owning container.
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
                this.container = value;
            }
        }

        /// <summary>
        /// The entity of interest.
        /// </summary>
        private DataReference entity;

        /// <summary>
        /// The entity of interest.
        /// </summary>
        [Parameter]
        public DataReference Entity
        {
            get
            {
                return entity;
            }
            set
            {
                this.entity = value;
            }
        }

        /// <summary>
        /// The query to use for accessing the container.
        /// </summary>
        private Output<CommandReference> query;

        /// <summary>
        /// The query to use for accessing the container.
        /// </summary>
        [Parameter]
        public Output<CommandReference> Query
        {
            get
            {
                return query;
            }
            set
            {
                this.query = value;
            }
        }

        /// <summary>
        /// The query arguments to use for accessing the container.
        /// </summary>
        private Output<ArgumentDictionary> queryArguments;

        /// <summary>
        /// The query arguments to use for accessing the container.
        /// </summary>
        [Parameter]
        public Output<ArgumentDictionary> QueryArguments
        {
            get
            {
                return queryArguments;
            }
            set
            {
                this.queryArguments = value;
            }
        }

        /// <summary>
        /// Executes the specified context.
        /// </summary>
        /// <param name="context">The context to execute against.</param>
        public void Execute(IQueryContext context)
        {
            if (Query == null)
            {
                Query = new Output<CommandReference>();
            }
            if (QueryArguments == null)
            {
                QueryArguments = new Output<ArgumentDictionary>();
            }
            CommandReference commandReferenceToReturn = null;
            ArgumentDictionary argsToReturn = new ArgumentDictionary();
            using (IDisposable containerLock = context.ContainerReadLock(this.Container))
            {
                DataReference dataReferenceToUse;
                switch (Entity.Type)
                {
                    case "MapdlInputFile":
                        dataReferenceToUse = GetCorrectInputFileDataObjectReference(context);
                        argsToReturn.Add("Name", dataReferenceToUse.Name);
                        commandReferenceToReturn = new CommandReference(typeof(GetMapdlInputFile));
                        break;
                    case "MapdlSetup":
                        commandReferenceToReturn = new CommandReference(typeof(GetSetupDataObjectQuery));
                        break;
                    case "ComponentSolveSettingsForAddin":
                        commandReferenceToReturn = new CommandReference(typeof(GetSolutionSettingsQuery));
                        break;
                    case "ExtendedComponentSettingsForRsmDpUpdate":
                        commandReferenceToReturn = new CommandReference(typeof(GetComponentSettingsForRsmDpUpdateQuery));
                        break;
                    case "HiddenPollingComponentSolveSettings":
                        commandReferenceToReturn = new CommandReference(typeof(GetSolutionSettingsQuery));
                        break;
                    case "ExpertProperties":
                        commandReferenceToReturn = new CommandReference(typeof(GetExpertPropertiesQuery));
                        break;

                }
            }
            argsToReturn.Add("Container", Container);
            Query.Set(commandReferenceToReturn);
            QueryArguments.Set(argsToReturn);
        }

        private DataReference GetCorrectInputFileDataObjectReference(IQueryContext context)
        {
            IList<DataReference> inputFileDataReferences = context.Project.GetDataReferencesByType(Container, "MapdlInputFile");
            foreach (DataReference dataReferenceObject in inputFileDataReferences)
            {
                if (dataReferenceObject.Name == entity.Name)
                {
                    return dataReferenceObject;
                }
            }
            return null;
        }




        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(instance);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, instance).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(progressMonitor, instance);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, instance).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, instance);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, instance).Wait();
        }
        /// <summary>
        /// Invokes the command without a context.
        /// </summary>
        /// <returns>The async result to use to wait with.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(instance);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance).Wait();
        }
        /// <summary>
        /// Invokes the command without a context and with an invoke configuration.
        /// </summary>
        /// <returns>The async result to use to wait with.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance).Wait();
        }
        /// <summary>
        /// Creates the this instance.
        /// </summary>
        /// <returns>The command instance that was created.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create()
        {
            return new GetDataEntityQueryInfo();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) //GetDataEntityQueryInfo
        {

            var instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            return instance;
        }
        /// <summary>
        /// Sets Container in arguments and on the instance.
        /// </summary>
        /// <returns>The command instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {

            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// Sets Entity in arguments and on the instance.
        /// </summary>
        /// <returns>The command instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetEntity(Melmedex.Core.DataModel.DataReference new_Entity)
        {

            this.Entity = new_Entity;
            this._arguments_.Add("Entity");
            return this;
        }
        /// <summary>
        /// Sets Query in arguments and on the instance.
        /// </summary>
        /// <returns>The command instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQuery(Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> new_Query)
        {

            this.Query = new_Query;
            this._arguments_.Add("Query");
            return this;
        }
        /// <summary>
        /// Sets QueryArguments in arguments and on the instance.
        /// </summary>
        /// <returns>The command instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQueryArguments(Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> new_QueryArguments)
        {

            this.QueryArguments = new_QueryArguments;
            this._arguments_.Add("QueryArguments");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(this);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }
        /// <summary>
        /// Gets the documentation for the specified parameter.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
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
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
