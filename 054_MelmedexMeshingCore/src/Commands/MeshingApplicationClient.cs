/*
 * Manages the external meshing editor processes on behalf of the application manager, which calls
 * back into it to start, show, hide and exit them. StartProcess launches an editor and records its
 * connection in startedProcesses, and Show, ExitProcess and CloseAllHiddenMeshingEditors later
 * look that connection up again by its Process. Show and Hide share showHideLock, so attaching and
 * detaching a container never overlap. When a process exits, OnProcessExited runs under
 * processExitLock. It releases the matching container's connection and forwards the exit to
 * ProcessExited subscribers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Addins.Infrastructure.ApplicationManager;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Meshing.Core.Commands
{
	/// <summary>
	/// Implements callback methods for the ApplicationManager. These methods
	/// are called at the right moments in time when a client needs to be refreshed.
	/// </summary>
	public class MeshingApplicationClient : IApplicationClient
	{
		#region Private Fields

		/// <summary>
		/// The context represents the caller of a command in Commands assembly. It gets 
		/// saved here for callbacks. With it it's possible to query the Project
		/// or use the Commands assembly's UserInterfaceHelper. 
		/// </summary>
		private IFullContext callbackContext;

		/// <summary>
		/// Backing delegate for the explicitly implemented ShownApplicationWantsToHide event; it is
		/// raised by MeshingWantsToHide.
		/// </summary>
		private EventHandler<ShownApplicationWantsToHideEventArgs> shownApplicationWantsToHide;

		/// <summary>
		/// Backing delegate for ProcessExited. OnProcessExited raises it, and removing a handler
		/// takes the same lock.
		/// </summary>
		private EventHandler<ProcessExitedEventArgs> processExited;

		/// <summary>
		/// Connections for every process started by StartProcess and not yet removed by
		/// ExitProcess. GetConnection searches only this list.
		/// </summary>
		private List<MeshingProcessConnection> startedProcesses = new List<MeshingProcessConnection>();

		#endregion

		#region Public Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="callbackContext">The context represents the caller of a command in the Commands assembly.
		/// It gets saved here for callbacks. With it it's possible to query the Project
		/// or use the Commands assembly's UserInterfaceHelper.</param>
		public MeshingApplicationClient( IFullContext callbackContext )
		{
			// Stored for later callbacks such as Show, Hide and OnProcessExited, which run outside
			// the command that built this client.
			this.callbackContext = callbackContext;
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Raises ShownApplicationWantsToHide with a null sender and a null second argument.
		/// Nothing happens when there are no subscribers.
		/// </summary>
		public void MeshingWantsToHide( DataContainerReference containerReference )
		{
			if( shownApplicationWantsToHide != null )
			{
				ShownApplicationWantsToHideEventArgs eventArgs =
					new ShownApplicationWantsToHideEventArgs( containerReference, null );
				shownApplicationWantsToHide( null, eventArgs );
			}
		}

		/// <summary>
		/// Exits each started process that the application manager does not report as shown for a
		/// container.
		/// </summary>
		public void CloseAllHiddenMeshingEditors( bool waitForExit )
		{
			// Processes are collected first and exited afterwards because ExitProcess removes
			// entries from startedProcesses. Removing them inside the foreach over that list would
			// throw.
			List<Process> shownProcesses = new List<Process>();
			foreach ( MeshingProcessConnection processConnection in startedProcesses )
			{
				if ( Addin.StaticHelper.ApplicationManager.GetContainerForShownProcess( processConnection.AddinToApplicationConnection.ClientProcess ) == null )
				{
					shownProcesses.Add( processConnection.AddinToApplicationConnection.ClientProcess );
				}
			}

			foreach ( var process in shownProcesses )
			 {
				 // ExitProcess looks the process up again by reference, so each collected process
				 // is found exactly once.
				 ExitProcess( process, waitForExit );
			}
		}
		#endregion

		#region IApplicationClient Implementation

		event EventHandler<ShownApplicationWantsToHideEventArgs>
			IApplicationClient.ShownApplicationWantsToHide
		{
			add { shownApplicationWantsToHide += value; }
			remove { shownApplicationWantsToHide -= value; }
		}

		private readonly object showHideLock = new object();
		private readonly object processExitLock = new object();

		event EventHandler<ProcessExitedEventArgs> IApplicationClient.ProcessExited
		{
			add { processExited += value; }
			remove
			{
				// Taking processExitLock here makes a removal wait while OnProcessExited is
				// notifying handlers.
				lock ( processExitLock )
				{
					processExited -= value;
				}
			}
		}
		
		void IApplicationClient.ExitProcess( Process process )
		{
			// The application manager's exit request always waits, so closing is bounded by the
			// 30-second timeout in ExitProcess.
			ExitProcess( process, true );
		}

		void IApplicationClient.Hide( DataContainerReference containerReference, ApplicationSettings applicationSettings )
		{
			// Shares showHideLock with Show, so a hide cannot interleave with a show of any
			// container.
			lock ( showHideLock )
			{
				string type = callbackContext.Project.GetContainerType( containerReference );
				// Only SimulationModel containers are accepted; any other type throws before the
				// connection is touched.
				if ( type != "Melmedex.Meshing.Core.Addin:SimulationModel" ) // Direct string comparison instead of string.compare().
				{
					throw new InvalidOperationException(
						string.Format( "The argument containerRefrence must be of type {0} but it is of type {1}.",
							"Melmedex.Meshing.Core.Addin:SimulationModel", callbackContext.Project.GetContainerType( containerReference ) ) );
				}

				SimulationConnection connection = Addin.GetSimulationConnectionObject( callbackContext, containerReference );

				using ( new HideInProgressHelper( connection ) )
				{
					// Cleanup runs whether or not the editor process is still alive.
					ExternalProcessHandlers.DoCleanupForMechanicalClose( callbackContext, containerReference );
					// The remote calls are made only while the editor is running. The journal and
					// connection data below are cleared either way.
					if ( connection.IsRunning() )
					{
						using ( CurrentContext.Use( callbackContext ) )
						{
							// Cell state events are blocked while the window is hidden, the
							// database closed and the license released, in that order.
							using ( new SimulationEventHandlers.BlockCellStateEventsHelper( callbackContext, containerReference ) )
							{
								connection.MeshingApplicationApi.HideApplicationWindow();
								connection.MeshingApplicationApi.CloseDSDB();
								connection.MeshingApplicationApi.ReleaseLicense();
							}
						}
					}

					ExternalProcessHandlers.JournalExit( containerReference );
					// Clearing the connection data last keeps it available to JournalExit above.
					connection.ClearMechanicalProcessConnectionData();
				}
			}
		}

		void IApplicationClient.Show( Process process, DataContainerReference containerReference, ApplicationSettings applicationSettings )
		{
			lock ( showHideLock )
			{
				string type = callbackContext.Project.GetContainerType( containerReference );
				if ( type != "Melmedex.Meshing.Core.Addin:SimulationModel" ) // Direct string comparison instead of string.compare().
				{
					throw new InvalidOperationException(
						string.Format( "The argument containerRefrence must be of type {0} but it is of type {1}.",
							"Melmedex.Meshing.Core.Addin:SimulationModel", callbackContext.Project.GetContainerType( containerReference ) ) );
				}

				// Throws InvalidOperationException if the process was not started by this client's
				// StartProcess.
				MeshingProcessConnection processConnection = GetConnection( process );
				SimulationConnection connection = Addin.GetSimulationConnectionObject( callbackContext, containerReference );
				// Marks the connection as owned by the application manager before any remoting is
				// set up.
				connection.IsConnectionHandledByApplicationManager = true;

				DataSourceHelper helper = new DataSourceHelper( callbackContext );
				var mechanicalModel = helper.GetEntity( containerReference, "MechanicalModel");
				// Creates the model data objects when the container has none yet, then reads the
				// entity again so it is not null below.
				if ( mechanicalModel == null )
				{
                                    CreateModelContainer.CreateDataObjects( callbackContext, containerReference );
					mechanicalModel = helper.GetEntity( containerReference, "MechanicalModel" );
				}

				// The remoting connection must exist before any MeshingApplicationApi call that
				// follows.
				ExternalProcessHandlers.SetupSimulationRemotingConnection( callbackContext, connection, processConnection, false );
				var licenseCapabilites = string.Empty;
				var licenseCapabilityList = LicenseHelper.GetRequiredLicenseCapabilites( callbackContext, containerReference );
				foreach ( var item in licenseCapabilityList )
				{
					// Builds a comma-separated list. For example, capabilities A and B give
					// "A,B,", which the TrimEnd below turns into "A,B". An empty list leaves an
					// empty string.
					licenseCapabilites += item + ",";
				}

				licenseCapabilites = licenseCapabilites.TrimEnd( ',' );

				connection.MeshingApplicationApi.CheckoutDefaultLicense(licenseCapabilites);
				connection.MeshingApplicationApi.LoadPreferences();
				// Records whether the editor reports a license, before the licensing rules are
				// enforced on the next line.
				connection.MeshingApplicationApi.MechanicalHasLicense = connection.MeshingApplicationApi.MechanicalEditorHasLicense();
				ExternalProcessHandlers.EnforceMeshingLicensing( callbackContext, containerReference, connection, true, false);

				connection.MeshingApplicationApi.ActivateWB();
				// The simulation database is opened last, after the license checkout and
				// activation.
				ExternalProcessHandlers.OpenSimulationDatabase( callbackContext, mechanicalModel, connection.GetDataReference(), false );
			}
		}

		Process IApplicationClient.StartProcess()
		{
			// NinjaMode with a null capability list; the starter adds no -cap arguments in this
			// mode anyway.
			MeshingProcessStarter processStarter = new MeshingProcessStarter(MeshingStartMode.NinjaMode, null);
			MeshingProcessConnection processConnection = processStarter.Start();
			// Recording the connection is what lets Show and ExitProcess find this process later.
			this.startedProcesses.Add( processConnection );
			processConnection.AddinToApplicationConnection.ClientProcess.Exited += OnProcessExited;

			return processConnection.AddinToApplicationConnection.ClientProcess;
		}

		void IApplicationClient.StartProcessErrorOccurred( Exception errorDuringStartProcess )
		{
			var defaultMessage = Message.Format( "Unable to start the Meshing editor." );
			var detailedMessage = Message.Format( "Unable to start the Meshing editor: {0}", errorDuringStartProcess.Message );

			string message;
			// Avoids repeating the text. For example, when Start fails with "Unable to start the
			// Meshing editor.", the message is published once instead of being prefixed with
			// itself.
			if ( defaultMessage == errorDuringStartProcess.Message )
			{
				message = defaultMessage;
			}
			else
			{
				message = detailedMessage;
			}

			ErrorHelper.PublishErrorMessage( message );
		}

		MeshingProcessConnection GetConnection( Process process )
		{
			foreach ( var processConnection in this.startedProcesses )
			{
				// Matches by Process reference, so only the exact object returned from
				// StartProcess is found.
				if ( processConnection.AddinToApplicationConnection.ClientProcess == process )
				{
					return processConnection;
				}
			}

			throw new InvalidOperationException(
				string.Format( "The process {0} was not found in the list of started processes.", process ) );
		}

		private void OnProcessExited( object sender, EventArgs e )
		{
			lock ( processExitLock )
			{
				try
				{
					// With no subscribers the handler does nothing, and stays attached to the
					// process.
					if ( processExited != null )
					{
						Process meshingAppProcess = sender as Process;
						// Detaches this handler so the same process cannot trigger it again.
						meshingAppProcess.Exited -= OnProcessExited;

						DataContainerReference containerReference = Addin.StaticHelper.ApplicationManager.GetContainerForShownProcess( meshingAppProcess );
						// A process not shown for any container has no simulation connection to
						// dispose.
						if ( containerReference != null )
						{
							SimulationConnection connection = Addin.GetSimulationConnectionObject( callbackContext, containerReference );
							connection.DisposeProcessConnection();
						}

						ProcessExitedEventArgs eventArgs = new ProcessExitedEventArgs( meshingAppProcess );
						processExited( null, eventArgs );
					}
				}
				catch ( Exception exception )
				{
					// Any failure is published as an error message, so exceptions never leave the
					// Exited handler.
					ErrorHelper.PublishExceptionMessage( Message.Format( "An unexpected error occurred: {0}", exception.Message ), exception );
				}
			}
		}

		private void ExitProcess( Process process, bool waitForExit )
		{
			MeshingProcessConnection processConnection = GetConnection( process );
			// Removed before closing, so the connection is forgotten even if closing fails.
			startedProcesses.Remove( processConnection );
			processConnection.ApplicationToAddinEventHandlers.Dispose();

			if ( !waitForExit )
			{
				processConnection.AddinToApplicationConnection.CloseClientAndDisconnect();
			}
			else
			{
				// TimeSpan(0, 0, 0, 30) is 0 days, 0 hours, 0 minutes and 30 seconds.
				processConnection.AddinToApplicationConnection.CloseClientAndDisconnect( new TimeSpan( 0, 0, 0, 30 ) );
			}
		}

		#endregion
	}
}
