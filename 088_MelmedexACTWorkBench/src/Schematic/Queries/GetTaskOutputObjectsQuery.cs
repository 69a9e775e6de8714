using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	/// <summary>
	/// <para>
	/// This query obtains all data references representing the output types exposed
	/// on the task via the associated container.
	/// </para>
	/// </summary>
	[Melmedex.Core.Commands.Query("GetTaskOutputObjects", Namespace=@"ACT")]
	public class GetTaskOutputObjectsQuery : Melmedex.Core.Commands.IQuery
	{
		/// <summary>
		/// The task's container reference
		/// </summary>
		[Melmedex.Core.Commands.Parameter]
		public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		/// <summary>
		/// The set of Data references representing
		/// the task output types.
		/// </summary>
		[Melmedex.Core.Commands.Parameter(IsReturnValue=true)]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> Entities;
		/// <summary>Performs GetTaskOutputObjectsQuery operation on the server.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		public void Execute(Melmedex.Core.Commands.IQueryContext context)
		{
			// get the task definition for this container
			Melmedex.Core.DataModel.DataReference taskDef = Melmedex.ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(Container);
			
			Melmedex.Core.DataModel.DataReference templateRef = null;
			using(context.ContainerReadLock(taskDef.Container))
				templateRef = (DataReference)context.Project.GetProperty(taskDef, "Template");
			
			// get the output types
			System.Collections.Generic.List<string> types = null;
			using(context.ContainerReadLock(templateRef.Container))
				types = context.Project.Bind<Melmedex.ProjectSchematic.Data.ComponentTemplateEntity>(templateRef).OutputTypes.All();
			
			System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> refs = new System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>();
			
			foreach (string type in types)
			{
				using(context.ContainerReadLock(Container))
					refs.Add(context.Project.GetDataReferencesByType(Container, type)[0]);
			}
			
			Entities.SetIfNotNull(new Melmedex.Core.DataModel.DataReferenceSet(refs));
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			context.InvokeAsync(query);
			return result;
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			var invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfig, query).Wait();
			return result.Get();
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="progressMonitor">The progress monitor to cancel the command and display its progress.</param>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			context.InvokeAsync(progressMonitor, query);
			return result;
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="progressMonitor">The progress monitor to cancel the command and display its progress.</param>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			var invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			invokeConfig.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfig, query).Wait();
			return result.Get();
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="invokeConfiguration">The invocation configuration options.</param>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			context.InvokeAsync(invokeConfiguration, query);
			return result;
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="invokeConfiguration">The invocation configuration options.</param>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server asynchronously.</summary>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
			return result;
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			var invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, query).Wait();
			return result.Get();
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server asynchronously.</summary>
		/// <param name="invokeConfiguration">The invocation configuration options.</param>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
			Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return result;
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="invokeConfiguration">The invocation configuration options.</param>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}
		/// <summary>Creates an instance of the GetTaskOutputObjectsQuery.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetTaskOutputObjectsQuery Create()
		{
			return new GetTaskOutputObjectsQuery();
		}
		/// <summary>Creates an instance of the GetTaskOutputObjectsQuery.</summary>
		/// <param name="Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetTaskOutputObjectsQuery Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTaskOutputObjectsQuery();
			query.SetContainer(Container);
			var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
			query.SetEntities(result);
			return query;
		}
		/// <summary>Sets the Container parameter value and returns a handle to this instance.</summary>
		/// <param name="new_Container">The task's container reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public GetTaskOutputObjectsQuery SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		/// <summary>Sets the Entities parameter value and returns a handle to this instance.</summary>
		/// <param name="new_Entities">The set of Data references representing
		/// the task output types.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public GetTaskOutputObjectsQuery SetEntities(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> new_Entities)
		{
			Entities = new_Entities;
			_arguments_.Add("Entities");
			return this;
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
		{
			if (Entities == null)
				SetEntities(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
			context.InvokeAsync(this).Wait();
			return Entities.Get();
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
		{
			if (Entities == null)
				SetEntities(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
			context.InvokeAsync(this);
			return Entities;
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="progressMonitor">The progress monitor to cancel the command and display its progress.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		{
			if (Entities == null)
				SetEntities(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
			context.InvokeAsync(progressMonitor, this).Wait();
			return Entities.Get();
		}
		/// <summary>Performs the GetTaskOutputObjectsQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="progressMonitor">The progress monitor to cancel the command and display its progress.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		{
			if (Entities == null)
				SetEntities(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
			context.InvokeAsync(progressMonitor, this);
			return Entities;
		}
		/// <summary>Uses the previously provided argument list.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		/// <summary>Holds the names of the arguments previously specified for the operation.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;
		/// <summary>Gets or sets the names of the specified arguments for the operation.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_;}
			set { _argumentsList_ = new System.Collections.Generic.List<string>(value);}
		}
		/// <summary>
		/// Returns the XML documentation comments for this query.
		/// </summary>
		/// <param name="paramName">The optional parameter name.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return @"<summary>
 This query obtains all data references representing the output types exposed
 on the task via the associated container.
 </summary>";
			if (paramName == "Container")
				return @"The task's container reference";
			if (paramName == "Entities")
				return @"The set of Data references representing
 the task output types.";
			
			return null;
		}
		/// <summary>Gets the list of the names of arguments assigned.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new System.Collections.Generic.List<string>();
				return _argumentsList_;
			}
		}
	}
}
