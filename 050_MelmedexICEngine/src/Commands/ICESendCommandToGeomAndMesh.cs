/*
 * Defines two internal commands that forward a text command either to the geometry container or to
 * the mesh container of the system that owns a given container. Each Execute maps contRef to its
 * system reference and asks that system for a component container by name. It then packs the
 * container and the command text into an ArgumentDictionary and runs a named command through the
 * context, blocking until it finishes. The static InvokeAsync and InvokeAndWait overloads and the
 * Create factories build a fresh instance through the Set builders, which also record each
 * parameter name in the specified-arguments list. Execute returns without invoking anything when
 * no matching container is found, and the mesh command also stops for the Forte SMG container
 * type.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEngine.Commands
{
	/// <summary>
	/// The command "ICESendCommandToGeom" allows the user to send a command to the geometry component and view the result
	/// in the property window.
	/// [Internal]
	/// </summary>
	[Command("ICESendCommandToGeom", Namespace = "ICEngine", Exposure = ExposureLevel.Internal)]
	public class ICESendCommandToGeom : ICommand, ICommandBase
	{

		// Input properties:
		//==================

		/// <summary>
		/// DataContainerReference to a geometry component.
		/// </summary>
		[Parameter]
		public DataContainerReference contRef;

		/// <summary>
		/// The command to execute.
		/// </summary>
		[Parameter]
		public string command;


		public bool _IsArgListProcessed_;

		/// <summary>
		/// Runs the command. It resolves contRef to its system reference and looks up that system's
		/// "Geometry" container. If one exists, it invokes DesignModeler.SendCommand with the
		/// container and the command text and returns only after that command has completed.
		/// </summary>
		public void Execute(IFullContext context)
		{

			DataReference componentRef = null;
			DataContainerReference geoContainer = null;

			// When contRef does not map to a system, the lookup yields null, the container query
			// below is skipped, and geoContainer stays null.
			componentRef = Addin.GetSystemReferenceFromContainerReference(context, contRef);
			if (componentRef != null)
			{
				// The string argument selects which of the system's component containers is
				// returned; a system with no geometry component leaves geoContainer null.
				geoContainer = GetContainerForSystemComponentQuery.InvokeAndWait(componentRef, "Geometry");
			}

			// The keys GeometryContainer and Command must match the parameter names of
			// DesignModeler.SendCommand, which is invoked by a string name rather than a typed
			// call, so a mismatch is not caught at compile time.
			var arguments = new ArgumentDictionary();
			arguments.Add("GeometryContainer", geoContainer);
			arguments.Add("Command", command);

			// Send command only if has geometry.
			if (geoContainer != null)
			{
				// Wait blocks until the invoked command finishes, so Execute returns only after
				// the geometry side has handled the command text.
				var cont = context.InvokeAsync("DesignModeler.SendCommand", arguments);
				cont.Wait();
			}
		}

		// Consolidated string list of specified arguments.
		private System.Collections.Generic.List<string> _argumentsList_;




	// Static command call methods 
	// *************************************************
	// *************************************************

		#region Command Extensions
		#region ProtectedContext.InvokeAsync
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
			Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			// Every static overload follows the same pattern: create an instance, set contRef and
			// then command through the builders so both names are recorded, and hand the instance
			// to the context.
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return context.InvokeAsync( c );
		}
		#endregion

		#region ProtectedContext.InvokeAndWait
		public static void InvokeAndWait(
			Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			// A new InvokeConfiguration with WillBeWaitedFor set tells the context that the caller
			// blocks on the result, which it does right after invoking.
			Melmedex.Core.Commands.InvokeConfiguration options = new Melmedex.Core.Commands.InvokeConfiguration();
			options.WillBeWaitedFor = true;
			context.InvokeAsync( options, c ).Wait();
		}
		#endregion

		#region ProtectedContext.InvokeAsync with IProgressMonitor
		/// <summary>
		/// The progress monitor goes straight to the context's matching overload; nothing is waited
		/// for here.
		/// </summary>
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
			Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return context.InvokeAsync( progressMonitor, c );
		}
		#endregion

		#region ProtectedContext.InvokeAndWait with IProgressMonitor
		public static void InvokeAndWait(
			Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			// WillBeWaitedFor and the caller's progress monitor both go on one new configuration,
			// because the InvokeAsync overload used here takes only options and the command.
			Melmedex.Core.Commands.InvokeConfiguration options = new Melmedex.Core.Commands.InvokeConfiguration();
			options.WillBeWaitedFor = true;
			options.ProgressMonitor = progressMonitor;
			context.InvokeAsync( options, c ).Wait();
		}
		#endregion

		#region ProtectedContext.InvokeAsync with InvokeConfiguration
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
			Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			// The caller's configuration is passed on as given, without setting WillBeWaitedFor.
			return context.InvokeAsync( invokeConfiguration, c );
		}
		#endregion

		#region ProtectedContext.InvokeAndWait with InvokeConfiguration
		public static void InvokeAndWait(
			Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			// The caller's configuration is cloned before WillBeWaitedFor is set, so the object
			// passed in keeps its original value and can still be reused for an invocation that is
			// not waited for.
			invokeConfiguration = ( Melmedex.Core.Commands.InvokeConfiguration )invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync( invokeConfiguration, c ).Wait();
		}
		#endregion

		#region Current Context InvokeAsync
		/// <summary>
		/// Overloads without a context parameter use whatever CurrentContext.AsCommandContext
		/// returns at the time of the call in place of an explicit context.
		/// </summary>
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command )
		{
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync( c );
		}
		#endregion

		#region Current Context InvokeAndWait
		public static void InvokeAndWait( Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command )
		{
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			// Same waiting setup as the explicit-context overload, applied to the current context.
			Melmedex.Core.Commands.InvokeConfiguration options = new Melmedex.Core.Commands.InvokeConfiguration();
			options.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync( options, c ).Wait();
		}
		#endregion

		#region Current Context InvokeAsync with InvokeConfiguration
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync( invokeConfiguration, c );
		}
		#endregion

		#region Current Context InvokeAndWait with InvokeConfiguration
		public static void InvokeAndWait(
			Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			// Cloned for the same reason as in the explicit-context overload: the caller's
			// configuration must not pick up WillBeWaitedFor.
			invokeConfiguration = ( Melmedex.Core.Commands.InvokeConfiguration )invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync( invokeConfiguration, c ).Wait();
		}
		#endregion
		#endregion

		#region Object Construction Extensions
		/// <summary>
		/// Returns an instance with no parameters set. Its _SpecifiedArguments_ stays null until a
		/// Set method or the property setter runs.
		/// </summary>
		public static ICESendCommandToGeom Create()
		{
			return new ICESendCommandToGeom();
		}

		/// <summary>
		/// Create an instance of a ICESendCommandToGeom command and set all required parameters.
		/// </summary>
		public static ICESendCommandToGeom Create(
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			// Because contRef is set before command, _SpecifiedArguments_ on the result yields
			// "contRef" then "command", in that order.
			ICESendCommandToGeom c = new ICESendCommandToGeom();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return c;
		}
		#endregion

		#region Builder methods
		/// <summary>
		/// Set "contRef" parameter.
		/// </summary>
		public ICESendCommandToGeom SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_contRef)
		{
			// Builders return this so calls can be chained, for example
			// Create().SetcontRef(r).Setcommand(s).
			this.contRef = new_contRef;
			// The name is appended even if it is already present, so calling SetcontRef twice
			// lists "contRef" twice.
			_arguments_.Add("contRef");
			return this;
		}

		/// <summary>
		/// Set "command" parameter.
		/// </summary>
		public ICESendCommandToGeom Setcommand(string new_command)
		{
			this.command = new_command;
			_arguments_.Add("command");
			return this;
		}

		/// <summary>
		/// Invoke the command as synchronous with the given context.
		/// </summary>
		public void InvokeAndWait( Melmedex.Core.Commands.IProtectedContext context )
		{
			// Unlike the static InvokeAndWait overloads, this passes no InvokeConfiguration and so
			// does not set WillBeWaitedFor; it just blocks on the returned result.
			var cont = context.InvokeAsync( this );
			cont.Wait();
		}
		/// <summary>
		/// Invoke the command with the given context.
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( Melmedex.Core.Commands.IProtectedContext context )
		{
			return context.InvokeAsync( this );
		}
		/// <summary>
		/// Invoke the command as synchronous with the given context.
		/// </summary>
		public void InvokeAndWait( Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context )
		{
			// The parameter order here is monitor then context, the reverse of the static
			// overloads that take both.
			var cont = context.InvokeAsync( progressMonitor, this );
			cont.Wait();
		}
		/// <summary>
		/// Invoke the command with the given context.
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context )
		{
			return context.InvokeAsync( progressMonitor, this );
		}
		#endregion

		#region SpecifiedArguments
		/// <summary>
		/// A parameter is specified if it's value was set explicitly during the construction of the command instance,
		/// possibly to its default value.
		/// </summary>
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			// Returns the backing list itself, not a copy. It is null for an instance on which no
			// builder or setter has run, because only _arguments_ or this setter creates the list.
			get { return _argumentsList_; }
			// The setter copies the sequence into a new list, so later changes to the source do
			// not show here. A null value makes the List constructor throw ArgumentNullException.
			set { _argumentsList_ = new System.Collections.Generic.List<string>( value ); }
		}

		// Consolidated string list of specified arguments.
		private System.Collections.Generic.List<string> _arguments_
		{
			// Creates the backing list on first use so the builders can always append to it,
			// whichever one runs first.
			get { if (_argumentsList_ == null) { _argumentsList_ = new System.Collections.Generic.List<string>(); } return _argumentsList_; }
		}
		#endregion

		#region Command Documentation
		/// <summary>
		/// Process and display online command documentation.
		/// </summary>
		public static string _GetDocumentation_( string paramName )
		{
			// No parameter has documentation: every name, including null, falls to default and
			// yields null.
			switch( paramName )
			{
				default:
					return null;
			}
		}
		#endregion
	}



	/// <summary>
	/// The command "ICESendCommandToMesh" allows the user to send a command to the mesh component and view the result
	/// in the property window.
	/// [Internal]
	/// </summary>
	[Command("ICESendCommandToMesh", Namespace = "ICEngine", Exposure = ExposureLevel.Internal) ]
	public class ICESendCommandToMesh : ICommand, ICommandBase
	{

		// Input properties:
		//==================

		/// <summary>
		/// DataContainerReference of a component with a geometry component.
		/// </summary>
		[Parameter]
		public DataContainerReference contRef;

		/// <summary>
		/// The command to send to the mesher.
		/// </summary>
		[Parameter]
		public string command;


		public bool _IsArgListProcessed_;

		/// <summary>
		/// Same flow as ICESendCommandToGeom.Execute, but it queries the "Mesh" container, invokes
		/// Meshing.SendCommand, and passes the container under the key Container rather than
		/// GeometryContainer.
		/// </summary>
		public void Execute(IFullContext context)
		{
			DataReference componentRef = null;
			DataContainerReference meshContainer = null;

			// A contRef that does not map to a system leaves meshContainer null, so the later
			// checks send nothing.
			componentRef = Addin.GetSystemReferenceFromContainerReference(context, contRef);
			if (componentRef != null)
			{
				// A system with no mesh component leaves meshContainer null.
				meshContainer = GetContainerForSystemComponentQuery.InvokeAndWait(componentRef, "Mesh");
			}

			// Do not process Forte SMG.
			if (meshContainer != null && meshContainer.Type == "Melmedex.ForteAddin.Addin:ForteSMGContainer")
			{
				// Example: a mesh container whose Type equals the Forte SMG container string ends
				// Execute here, so Meshing.SendCommand is never called for it. The null test comes
				// first so that reading Type never touches a missing container.
				return;
			}

			// The keys Container and Command must match the parameter names Meshing.SendCommand
			// expects, since it is invoked by a string name.
			var arguments = new ArgumentDictionary();
			arguments.Add("Container", meshContainer);
			arguments.Add("Command", command);

			// Send command only if has mesh.
			if (meshContainer != null)
			{
				// Wait blocks until the mesher has handled the command, so Execute does not return
				// before then.
				var cont = context.InvokeAsync("Meshing.SendCommand", arguments);
				cont.Wait();

			}
		}

		// Consolidated string list of specified arguments.
		private System.Collections.Generic.List<string> _argumentsList_;




	// Static command call methods 
	// *************************************************
	// *************************************************

		#region Command Extensions
		#region ProtectedContext.InvokeAsync
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
			Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			// The static overloads mirror those of ICESendCommandToGeom: build through the
			// builders, then hand off to the given context.
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return context.InvokeAsync( c );
		}
		#endregion

		#region ProtectedContext.InvokeAndWait
		public static void InvokeAndWait(
			Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			Melmedex.Core.Commands.InvokeConfiguration options = new Melmedex.Core.Commands.InvokeConfiguration();
			// The caller blocks on the result right after invoking, which WillBeWaitedFor
			// announces to the context.
			options.WillBeWaitedFor = true;
			context.InvokeAsync( options, c ).Wait();
		}
		#endregion

		#region ProtectedContext.InvokeAsync with IProgressMonitor
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
			Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return context.InvokeAsync( progressMonitor, c );
		}
		#endregion

		#region ProtectedContext.InvokeAndWait with IProgressMonitor
		public static void InvokeAndWait(
			Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			Melmedex.Core.Commands.InvokeConfiguration options = new Melmedex.Core.Commands.InvokeConfiguration();
			options.WillBeWaitedFor = true;
			// The monitor is carried on the same new configuration as WillBeWaitedFor.
			options.ProgressMonitor = progressMonitor;
			context.InvokeAsync( options, c ).Wait();
		}
		#endregion

		#region ProtectedContext.InvokeAsync with InvokeConfiguration
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
			Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return context.InvokeAsync( invokeConfiguration, c );
		}
		#endregion

		#region ProtectedContext.InvokeAndWait with InvokeConfiguration
		public static void InvokeAndWait(
			Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			// Cloning keeps the caller's configuration from picking up WillBeWaitedFor.
			invokeConfiguration = ( Melmedex.Core.Commands.InvokeConfiguration )invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync( invokeConfiguration, c ).Wait();
		}
		#endregion

		#region Current Context InvokeAsync
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			// Uses the current command context at call time instead of an explicit one.
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync( c );
		}
		#endregion

		#region Current Context InvokeAndWait
		public static void InvokeAndWait( Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			Melmedex.Core.Commands.InvokeConfiguration options = new Melmedex.Core.Commands.InvokeConfiguration();
			options.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync( options, c ).Wait();
		}
		#endregion

		#region Current Context InvokeAsync with InvokeConfiguration
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync( invokeConfiguration, c );
		}
		#endregion

		#region Current Context InvokeAndWait with InvokeConfiguration
		public static void InvokeAndWait(
			Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			c.SetcontRef( contRef );
			c.Setcommand( command );
			// Cloned before the flag is set, as in the explicit-context overload.
			invokeConfiguration = ( Melmedex.Core.Commands.InvokeConfiguration )invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync( invokeConfiguration, c ).Wait();
		}
		#endregion
		#endregion

		#region Object Construction Extensions
		public static ICESendCommandToMesh Create()
		{
			// No parameter names are recorded, so _SpecifiedArguments_ stays null until a builder
			// runs.
			return new ICESendCommandToMesh();
		}

		/// <summary>
		/// Create an instance of a ICESendCommandToMesh command and set all required parameters.
		/// </summary>
		public static ICESendCommandToMesh Create(
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,
			string command )
		{
			ICESendCommandToMesh c = new ICESendCommandToMesh();
			// Setting contRef first makes the recorded order "contRef", "command".
			c.SetcontRef( contRef );
			c.Setcommand( command );
			return c;
		}
		#endregion

		#region Builder methods
		/// <summary>
		/// Set "contRef" parameter.
		/// </summary>
		public ICESendCommandToMesh SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_contRef)
		{
			this.contRef = new_contRef;
			// Appends the name again on each call, so repeated calls produce duplicate entries.
			_arguments_.Add("contRef");
			return this;
		}

		/// <summary>
		/// Set "command" parameter.
		/// </summary>
		public ICESendCommandToMesh Setcommand(string new_command)
		{
			this.command = new_command;
			// Same recording rule as SetcontRef: one name appended per call.
			_arguments_.Add("command");
			return this;
		}

		/// <summary>
		/// Invoke the command as synchronous with the given context.
		/// </summary>
		public void InvokeAndWait( Melmedex.Core.Commands.IProtectedContext context )
		{
			// No InvokeConfiguration is passed, so WillBeWaitedFor is not set; the method simply
			// blocks on the returned result.
			var cont = context.InvokeAsync( this );
			cont.Wait();
		}
		/// <summary>
		/// Invoke the command with the given context.
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( Melmedex.Core.Commands.IProtectedContext context )
		{
			return context.InvokeAsync( this );
		}
		/// <summary>
		/// Invoke the command as synchronous with the given context.
		/// </summary>
		public void InvokeAndWait( Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context )
		{
			// Takes the monitor before the context, the reverse of the static overloads.
			var cont = context.InvokeAsync( progressMonitor, this );
			cont.Wait();
		}
		/// <summary>
		/// Invoke the command with the given context.
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context )
		{
			return context.InvokeAsync( progressMonitor, this );
		}
		#endregion

		#region SpecifiedArguments
		/// <summary>
		/// A parameter is specified if it's value was set explicitly during the construction of the command instance,
		/// possibly to its default value.
		/// </summary>
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			// Returns the live backing list, or null when nothing has been set on this instance.
			get { return _argumentsList_; }
			// Copies the given sequence into a new list; passing null throws ArgumentNullException
			// from the List constructor.
			set { _argumentsList_ = new System.Collections.Generic.List<string>( value ); }
		}

		// Consolidated string list of specified arguments.
		private System.Collections.Generic.List<string> _arguments_
		{
			// Creates the list lazily so the builders can append without a prior null check.
			get { if (_argumentsList_ == null) { _argumentsList_ = new System.Collections.Generic.List<string>(); } return _argumentsList_; }
		}
		#endregion

		#region Command Documentation
		/// <summary>
		/// Process and display online command documentation.
		/// </summary>
		public static string _GetDocumentation_( string paramName )
		{
			// Every parameter name, including null, reaches default, so no documentation text is
			// ever returned.
			switch( paramName )
			{
				default:
					return null;
			}
		}
		#endregion
	}

}
