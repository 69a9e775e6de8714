using System;
using System.CodeDom.Compiler;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core.Commands
{
	/// <!--
	/// NOTE: THIS IS IMPLEMENTATION CODE. DOCUMENTATION IS EXTRACTED FROM IEditModelDocumentation.cs. DO NOT MODIFY FOR THE PURPOSES OF DOCUMENTATION.
	/// -->	
	/// <documentation>
	/// <summary>
	///  <para>Opens the Mechanical editor and attaches geometry.</para>
	/// </summary>
	/// 
	/// <example>
	/// <para>
	/// To edit the model component with default optional parameter values:
	/// </para>
	/// <code>
	///   model.Edit()
	/// </code>
	/// <para>
	/// Or by specifying optional parameter values:
	/// </para>
	/// <code>
	///   model.Edit(Interactive=True)
	/// </code>
	/// </example>
	/// </documentation>	
	[DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "Edit")]
	[Command("EditModel", Namespace = "Mechanical", Exposure = ExposureLevel.API)]
	public partial class EditModel : CommandHelper
	{
		/// <!--
		/// NOTE: THIS IS IMPLEMENTATION CODE. DOCUMENTATION IS EXTRACTED FROM IEditModelDocumentation.cs. DO NOT MODIFY FOR THE PURPOSES OF DOCUMENTATION.
		/// -->
		/// <documentation>
		/// <param name="Container">
		/// DataContainerReference for the model component to open.
		/// </param>
		/// </documentation>		
		[Parameter]
		public DataContainerReference Container;
		
		/// <!--
		/// NOTE: THIS IS IMPLEMENTATION CODE. DOCUMENTATION IS EXTRACTED FROM IEditModelDocumentation.cs. DO NOT MODIFY FOR THE PURPOSES OF DOCUMENTATION.
		/// -->
		/// <documentation>
		/// <param name="Interactive">
		/// Specify if Mechanical will open in interactive mode.  The default value is true.
		/// </param>
		/// </documentation>		
		[Parameter(Default = true, IsOptional = true)]
		public bool Interactive;
		
		/// <!--
		/// NOTE: THIS IS IMPLEMENTATION CODE. DOCUMENTATION IS EXTRACTED FROM IEditModelDocumentation.cs. DO NOT MODIFY FOR THE PURPOSES OF DOCUMENTATION.
		/// -->
		/// <documentation>
		/// <param name="Hidden">
		/// Specify if Mechanical will open in hidden mode.  The default value is false.
		/// </param>
		/// </documentation>		
		[Parameter(Default = false, IsOptional = true)]
		public bool Hidden;
		
		/// <!--
		/// NOTE: THIS IS IMPLEMENTATION CODE. DOCUMENTATION IS EXTRACTED FROM IEditModelDocumentation.cs. DO NOT MODIFY FOR THE PURPOSES OF DOCUMENTATION.
		/// -->
		/// <documentation>
		/// <param name="StartAsReadOnly">
		/// Specify if Mechanical will open in read-only mode.  The default value is false.
		/// </param>
		/// </documentation>		
		[Parameter(Default = false, IsOptional = true)]
		public bool StartAsReadOnly;
		
		/// <summary>The command execution logic</summary>
		/// <param name="context">The execution context.</param>
		public override void ExecuteCommand(IFullContext context)
		{
			Addin.UpdateParentContextForJournal(context, Container);
			try
			{
				// Interactive launches go through the application manager only when one exists;
				// otherwise the direct start path below is used.
				if (Interactive && (Addin.StaticHelper.ApplicationManager != null))
				{
					// On this path StartAsReadOnly is not passed on, and the first settings
					// argument is always false because Interactive is true here.
					ExternalProcessHandlers.StartAndInitializeSimulationViaApplicationManager(context, 
					   Container, new MechanicalApplicationSettings(!Interactive, Hidden, false, null, null, null));
				}
				else
				{
					// The batch flag is the inverse of Interactive, so a non-interactive call
					// starts the editor in batch mode.
					ExternalProcessHandlers.StartAndInitializeSimulation(context, Container,
						!(Interactive), false, Hidden, StartAsReadOnly, false);
				}
			}
			catch (ApplicationBusyException)
			{
			}
			catch (Exception)
			{
				// A failed start leaves the editor partly open, so it is closed before the
				// exception is rethrown. A busy editor is not treated as a failure and the command
				// carries on.
				ExternalProcessHandlers.CloseSimulationEditor(context, Container);
				throw;
			}

			// Showing the model runs even after a busy start, and any failure here also closes the
			// editor before rethrowing.
			try
			{
				ViewModel(context, Container);
			}
			catch (Exception)
			{
				ExternalProcessHandlers.CloseSimulationEditor(context, Container);
				throw;
			}
			// A busy editor during refresh is ignored and the editor is left open, since the model
			// is already shown.
			try
			{
				Addin.ForceRefreshIfNotPreviouslyConsumed(context, Container);
			}
			catch (ApplicationBusyException)
			{
			}
		}

		/// <summary>
		/// Additional argument validation that are not done elsewhere
		/// </summary>
		/// <exception cref="InvalidOperationException"></exception>
		/// <param name="context">Execution context</param>
		public override void ValidateArguments(IFullContext context)
		{
			// The command only accepts a simulation model container, the same type named in the
			// journaling attribute.
			string container = context.Project.GetContainerType(Container);

			if(!container.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
		}

		private void ViewModel(IFullContext context, DataContainerReference modelContainer)
		{
                // Show model in Mechanical
				var helper = new DataSourceHelper(context);
                // The model entity's container holds the connection entity, so the second lookup
                // depends on the first.
                var dataReference = helper.GetEntity(modelContainer, "MechanicalModel");
                var processDataReference = helper.GetEntity(dataReference.Container, "SimulationConnection");

                var simulationConnection = Addin.GetSimulationConnectionObject(context, processDataReference);
                // With no connection, or no UI running, the geometry view and activation are
                // skipped without error.
                if (simulationConnection != null)
                {
                    if (simulationConnection.IsRunningUI())
                    {
                        var modelId = DataModelHelper.GetProperty<int>(context, dataReference, "ModelId");
                        try
                        {
                            // A busy editor only skips the geometry view; activation below still
                            // runs.
                            simulationConnection.MechanicalApplicationApi.ViewGeometry(modelId);
                        }
                        catch (ApplicationBusyException)
                        {
                        }
                        if (!Hidden)
                        {
                            // A hidden editor is never activated. The flag passed in is the
                            // inverse of Interactive.
                            simulationConnection.MechanicalApplicationApi.ActivateWB(!Interactive);
                        }
                    }
                }
		}
	}
}
