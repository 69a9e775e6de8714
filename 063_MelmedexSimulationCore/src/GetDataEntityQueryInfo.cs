using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Simulation.Core.Queries;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Return the specific query used to access the given mechanical entity.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSetup", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationResults", "GetDataEntityQueryInfo")]    
    [Query("GetDataEntityQueryInfo", Namespace = "Mechanical")]
    public class GetDataEntityQueryInfo : IQuery

    {

		/// <summary>
		/// The owning container.
		/// </summary>
		[Parameter]
		public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

		/// <summary>
		/// The entity of interest.
		/// </summary>
		[Parameter]
		public global::Melmedex.Core.DataModel.DataReference Entity;

		/// <summary>
		/// The query to use for accessing the container.
		/// </summary>
		[Parameter]
		public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query;

		/// <summary>
		/// The query arguments to use for accessing the container.
		/// </summary>
		[Parameter]
		public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments;

		#region Question asking

		#endregion
        

        

        #region Execution
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            
            if(Query == null)
            	Query = new Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference>();
            if(QueryArguments == null)
            	QueryArguments = new Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary>();
            CommandReference queryReference = null;
            ArgumentDictionary temp_queryArguments = new ArgumentDictionary();
            switch (Entity.Type)
            {
                case "MechanicalSystemType":
                    queryReference = new CommandReference(typeof(GetMechanicalSystemType));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "PhysicsType":
                    queryReference = new CommandReference(typeof(GetPhysicsType));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "MechanicalModel":
                    queryReference = new CommandReference(typeof(GetMechanicalModel));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "MechanicalMesh":
                    queryReference = new CommandReference(typeof(GetMechanicalMesh));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "SimulationGeneratedMesh":
                    queryReference = new CommandReference(typeof(GetSimulationGeneratedMeshQuery));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "MechanicalMeshFile":
                    queryReference = new CommandReference(typeof(GetMechanicalMeshFile));
                     temp_queryArguments.Add("Container", Container);
                    break;
                case "MeshConversionOptionsEntity":
                    queryReference = new CommandReference(typeof(GetMeshConversionOptions));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "SimulationImportOptions":
                    queryReference = new CommandReference(typeof(GetSimulationImportOptions));
                    temp_queryArguments.Add("Container", Container);
                    temp_queryArguments.Add("Name", Entity.Name);
                    break;
                case "ACPImportOptions":
                    queryReference = new CommandReference(typeof(GetACPImportOptions));
                    temp_queryArguments.Add("Container", Container);
                    temp_queryArguments.Add("Name", Entity.Name);
                    break;
                case "ModelOutputSettingsForACP":
                    queryReference = new CommandReference(typeof(GetModelOutputSettingsForACP)); 
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "GeneralModelAssemblyProperties":
                    queryReference = new CommandReference(typeof(GetGeneralModelAssemblyProperties)); 
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "SimulationSetupFile":
                    queryReference = new CommandReference(typeof(GetSimulationSetupFileQuery));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "SimulationSolutionSettings":
                    queryReference = new CommandReference(typeof(GetSolutionSettings));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "ExtendedComponentSettingsForRsmDpUpdate":
                    queryReference = new CommandReference(typeof(GetComponentSettingsForRsmDpUpdateQuery));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "ExpertProperties":
                    queryReference = new CommandReference(typeof(GetExpertPropertiesQuery));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "SimulationResultFile":
                    queryReference = new CommandReference(typeof(GetSimulationResultFileQuery));
                    temp_queryArguments.Add("Container", Container);
                    break;            
                case "SimulationImportOptionsForResult":
                    queryReference = new CommandReference(typeof(GetSimulationImportOptionsForResultQuery));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "StaticOptionsForCdb":
                    queryReference = new CommandReference(typeof(GetStaticOptionsForCdbQuery));
                    temp_queryArguments.Add("Container", Container);
                    break;
                case "ModalOptionsForCdb":
                    queryReference = new CommandReference(typeof(GetModalOptionsForCdbQuery));
                    temp_queryArguments.Add("Container", Container);
                    break;
                
                case "SimulationMeshProperties":
                    queryReference = new CommandReference(typeof(GetSimulationMeshPropertiesQuery));
                    temp_queryArguments.Add("Container", Container);
                    break;
                
                case "StaticUpdateOptionsForCdbTransfer":
                    queryReference = new CommandReference(typeof(GetStaticUpdateOptionsForCdbTransferQuery)); 
                    temp_queryArguments.Add("Container", Container);
                    temp_queryArguments.Add("Name", Entity.Name);
                    break;
                    
                case "ModalUpdateOptionsForCdbTransfer":
                    queryReference = new CommandReference(typeof(GetModalUpdateOptionsForCdbTransferQuery)); 
                    temp_queryArguments.Add("Container", Container);
                    temp_queryArguments.Add("Name", Entity.Name);
                    break;
                    
            
                case "RBDUpdateOptionsForMechdbTransfer":
                    queryReference = new CommandReference(typeof(GetRBDUpdateOptionsForMechdbTransferQuery)); 
                    temp_queryArguments.Add("Container", Container);
                    temp_queryArguments.Add("Name", Entity.Name);
                    break;
            }

            Query.Set(queryReference);
            QueryArguments.Set(temp_queryArguments);
        }

        
        #region Context-less API
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context
        , global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context
        , global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, IProgressMonitor progressMonitor
        , global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(progressMonitor, query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, IProgressMonitor progressMonitor
        , global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
        , global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
        , global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
        }

        #endregion
        
        #region Context-bound API

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
        , global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
        , global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        , global::Melmedex.Core.DataModel.DataReference Entity
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query
        , global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments
)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        }

        #endregion
        #endregion
        
        #region Code generation
        #region Overloaded initialization methods
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create()
        {
            return new GetDataEntityQueryInfo();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create(
		global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
		global::Melmedex.Core.DataModel.DataReference Entity, 
		global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> Query, 
		global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) 
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return query;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetContainer(
		global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetEntity(
		global::Melmedex.Core.DataModel.DataReference new_Entity)
        {
            this.Entity = new_Entity;
            this._arguments_.Add("Entity");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQuery(
		global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.CommandReference> new_Query)
        {
            this.Query = new_Query;
            this._arguments_.Add("Query");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQueryArguments(
		global::Melmedex.Core.Commands.Output<global::Melmedex.Core.Commands.ArgumentDictionary> new_QueryArguments)
        {
            this.QueryArguments = new_QueryArguments;
            this._arguments_.Add("QueryArguments");
            return this;
        }

        #endregion

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		#region Instance-based API
        #region Instance-based synchronous invocation methods

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
		{
			return context.InvokeAsync(this);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		#endregion
		#endregion

		#region Utility and setup

        #endregion

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		#region Argument list implementation
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); }
		}
		#endregion
        
        #region Documentation
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)return 
"<summary>\r\n Return the specific query used to access the given mechanical entity.\r\n </summary>";
            if (paramName == "Container")return "The owning container.";
            if (paramName == "Entity")return "The entity of interest.";
            if (paramName == "Query")return "The query to use for accessing the container.";
            if (paramName == "QueryArguments")return "The query arguments to use for accessing the container.";
            return null;
        }

        #endregion
        #endregion
    }
}
