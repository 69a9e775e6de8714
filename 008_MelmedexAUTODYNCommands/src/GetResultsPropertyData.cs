/*
 * Defines a query command that takes a project container reference, finds the single AUTODYN
 * results data object inside that container, and writes the object's data reference into an output
 * slot. Execute does the lookup when a query context runs the command. The static and member
 * InvokeAsync and InvokeAndWait methods each make sure the command has Container set and an Output
 * attached, then submit the command to a query context. The async forms return the Output at once,
 * while the waiting forms block on the submission and return Output.Get(). Each Set method records
 * its parameter name in a lazily created list that is also exposed through _SpecifiedArguments_,
 * so the setters should run before the command is submitted.
 */
namespace Melmedex.AUTODYN.Commands
{
	/// <summary>
	///  Gets the list of properties defined for the analysis component.
	/// </summary>
	[global::Melmedex.Core.Commands.Query(
		"GetAnalysisPropertyData",
		Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.HideValues,
		Namespace = "Autodyn",
		DeprecatedAlias = "GetResultsPropertyData"
	)]
	public class GetResultsPropertyData : global::Melmedex.Core.Commands.IQuery
	{
		/// <summary>
		/// The Workbench reference to the container who's
		///  properties are required.
		/// </summary>
		[global::Melmedex.Core.Commands.Parameter]
		public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

		/// <summary>
		/// The Workbench reference for the properties.
		/// </summary>
		[global::Melmedex.Core.Commands.Parameter(IsOptional = true, IsReturnValue = true)]
		public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> PropertiesEntity;

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		#region Implementation of Melmedex.AUTODYN.Commands.GetResultsPropertyData

		/// <summary>
		/// Runs when a query context executes the command: it resolves Container to a project
		/// object, takes the single results object from it and hands that object's data reference
		/// to PropertiesEntity. If nothing was found for Container, PropertiesEntity is left unset.
		/// </summary>
		public void Execute(
			global::Melmedex.Core.Commands.IQueryContext context
		)
		{
			// The explicit cast lets a null result through but throws InvalidCastException if the
			// resolved object is some other type. The second argument is a fixed string passed
			// unchanged to GetContainerObject.
			global::Melmedex.Core.DataModel.DataObjects.DataObjectContainer container = (global::Melmedex.Core.DataModel.DataObjects.DataObjectContainer)context.Project.GetContainerObject(this.Container, "AUTODYN internal string constant");
			if (container != null)
			{
				// GetDataObjectsByType filters the container's objects down to the results type,
				// and GetSingleItem picks one item from that sequence.
				global::Melmedex.AUTODYN.DataModel.AUTODYNResultsDataObject resultsobject = global::Melmedex.Utilities.ListOperations.GetSingleItem<global::Melmedex.AUTODYN.DataModel.AUTODYNResultsDataObject>(container.GetDataObjectsByType<global::Melmedex.AUTODYN.DataModel.AUTODYNResultsDataObject>());
				// Output.SetIfNotNull is called with PropertiesEntity and the results object's
				// reference, so a caller holding the same Output instance sees the value once
				// execution finishes.
				global::Melmedex.Core.Commands.Output.SetIfNotNull<global::Melmedex.Core.DataModel.DataReference>(PropertiesEntity, resultsobject.GetDataReference());
			}
		}

		#endregion
		#region Overloads

		/// <summary>
		/// Every static overload follows the same steps. It builds a new command, sets Container,
		/// creates a fresh Output, attaches it with SetPropertiesEntity and then submits. Because
		/// the setters record "Container" and "PropertiesEntity", both show up in
		/// _SpecifiedArguments_ before the context sees the command.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			// The value returned by InvokeAsync is discarded and nothing waits on it, so the
			// Output returned here may not hold a value until execution completes.
			context.InvokeAsync(command);
			return PropertiesEntity;
		}

		/// <summary>
		/// Sets WillBeWaitedFor on a new configuration, blocks with Wait() until the submitted
		/// command finishes, and only then reads the result with PropertiesEntity.Get().
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			var invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Passes the progress monitor straight to the context's InvokeAsync overload that takes a
		/// monitor, without building an InvokeConfiguration.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			context.InvokeAsync(progressMonitor, command);
			return PropertiesEntity;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			var invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			// Here the monitor travels inside the configuration, because the waiting form needs
			// WillBeWaitedFor set on that same object.
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			// The caller's configuration is passed through unchanged, unlike the waiting version
			// below.
			context.InvokeAsync(invokeConfiguration, command);
			return PropertiesEntity;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			// WillBeWaitedFor is set on the value returned by Clone, not on the configuration the
			// caller passed in.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// With no context argument, the command goes to CurrentContext.AsQueryContext. These
		/// overloads therefore depend on a current context being available when they are called.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
			return PropertiesEntity;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			var invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
			return PropertiesEntity;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			var PropertiesEntity = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Returns a command with no arguments recorded. Container and PropertiesEntity stay null
		/// until their setters run.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.AUTODYN.Commands.GetResultsPropertyData Create()
		{
			return new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
		}

		/// <summary>
		/// Sets only Container. A later member InvokeAsync or InvokeAndWait call attaches an
		/// Output, because PropertiesEntity is still null at that point.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.AUTODYN.Commands.GetResultsPropertyData Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new global::Melmedex.AUTODYN.Commands.GetResultsPropertyData();
			command.SetContainer(Container);
			return command;
		}
	
		#endregion
		/// <summary>
		/// The Workbench reference to the container who's
		///  properties are required.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::Melmedex.AUTODYN.Commands.GetResultsPropertyData SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			// Besides assigning the field, the setter appends the name through _arguments_, which
			// creates the list on first use. Calling it twice adds "Container" twice, since
			// List.Add keeps duplicates. Returning this allows chaining, as in
			// Create().SetContainer(reference).
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
	
		/// <summary>
		/// The Workbench reference for the properties.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::Melmedex.AUTODYN.Commands.GetResultsPropertyData SetPropertiesEntity(global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> new_PropertiesEntity)
		{
			PropertiesEntity = new_PropertiesEntity;
			_arguments_.Add("PropertiesEntity");
			return this;
		}
	
		#region Member Query Methods

		/// <summary>
		/// A PropertiesEntity the caller already set is kept and reused; only a null one is
		/// replaced by a new Output. That replacement goes through the setter, so
		/// "PropertiesEntity" is also recorded as specified. The call blocks on Wait() and then
		/// returns the Output's value.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::Melmedex.Core.DataModel.DataReference InvokeAndWait(
			global::Melmedex.Core.Commands.IQueryContext context
		)
		{
			if (this.PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return this.PropertiesEntity.Get();
		}

		/// <summary>
		/// Same Output handling as the waiting form, but it returns the Output itself without
		/// waiting, so the value may not be there yet.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(
			global::Melmedex.Core.Commands.IQueryContext context
		)
		{
			if (this.PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(this);
			return this.PropertiesEntity;
		}

		/// <summary>
		/// The argument order here is progress monitor first and context second, the reverse of the
		/// static overloads that take both.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::Melmedex.Core.DataModel.DataReference InvokeAndWait(
			global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
			global::Melmedex.Core.Commands.IQueryContext context
		)
		{
			if (this.PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.PropertiesEntity.Get();
		}

		/// <summary>
		/// Returns the attached Output right after submission. Its value depends on the command
		/// having finished.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(
			global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
			global::Melmedex.Core.Commands.IQueryContext context
		)
		{
			if (this.PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.PropertiesEntity;
		}

		#endregion

		#region Inverse ArgList access

		/// <summary>
		/// Backing store for the names of the arguments that have been set. It stays null until a
		/// setter runs or _SpecifiedArguments_ is assigned, and both paths share this one list.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private global::System.Collections.Generic.List<string> _argumentsList_ = null;

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			// Reads the field directly instead of going through _arguments_, so it returns null
			// when nothing has been set. For example, Create() followed by this getter gives null,
			// while Create(reference) gives a list holding "Container".
			get
			{
				return this._argumentsList_;
			}
			set
			{
				// Copies the given sequence into a new List, so later changes to the caller's
				// sequence do not reach the command. The List constructor throws
				// ArgumentNullException when value is null.
				this._argumentsList_ = new global::System.Collections.Generic.List<string>(value);
			}
		}

		#endregion

		#region Documentation

		/// <summary>
		/// Maps a parameter name to its documentation text. A name of length zero selects the
		/// command's own summary, and the two parameter names select their descriptions. The string
		/// == comparison is ordinal and case-sensitive, so "container" matches nothing and falls
		/// through to the null return.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length==0)
			{
				return @"<summary>
 Gets the list of properties defined for the analysis component.
 </summary>";
		}
			if (paramName =="Container")
			{
				return @"The Workbench reference to the container who's
 properties are required.";
		}
			if (paramName =="PropertiesEntity")
			{
				return @"The Workbench reference for the properties.";
		}
		
			// Any name other than the three handled above ends up here.
			return null;
		}

		#endregion

		/// <summary>
		/// Lazily creates the argument list so the setters can call Add without a null check. After
		/// the first setter call, _SpecifiedArguments_ returns this same list instead of null.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private global::System.Collections.Generic.List<string> _arguments_ {
			get {
				if (this._argumentsList_ == null)
				{
					this._argumentsList_ = new global::System.Collections.Generic.List<string>();
				}
				return this._argumentsList_;
			}
		}
	}
}
