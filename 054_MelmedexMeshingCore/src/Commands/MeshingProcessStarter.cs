/*
 * Launches the meshing editor as a child process and builds the remoting connection to it. Start
 * opens a ServerToClientConnection whose OnStartClient callback fills in the executable, command
 * line, environment and working directory according to the start mode and platform. Once
 * connected, SetupSimulationProcessConnection obtains the remote IMeshingHelper and wraps it in a
 * MeshingProcessConnection. It optionally marshals event handlers so that the editor can call
 * back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Melmedex.Addins.Infrastructure;
using Melviren.IPC.Remoting.Server;
using Melviren.IPC.Remoting.Common;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Meshing.Core.Commands
{
	public class MeshingProcessStarter
	{
		private MeshingStartMode startMode;
		private IEnumerable<string> licenseCapabilityList;

		public MeshingProcessStarter( MeshingStartMode startMode, IEnumerable<string> licenseCapabilityList )
		{
			this.startMode = startMode;
			this.licenseCapabilityList = licenseCapabilityList;
		}

		public MeshingProcessConnection Start()
		{
			return this.Start( true );
		}

		public MeshingProcessConnection StartWithoutApplicationToAddinEvents()
		{
			return this.Start( false );
		}

		/// <summary>
		/// connectEvents decides whether SimulationEventHandlers are created and marshaled to the
		/// editor.
		/// </summary>
		private MeshingProcessConnection Start( bool connectEvents )
		{
			ServerToClientConnection serverToClientConnection;
			if ( this.startMode == MeshingStartMode.NinjaMode )
			{
				serverToClientConnection = new ServerToClientConnection( true );
			}
			else
			{
				serverToClientConnection = new ServerToClientConnection();
			}

			serverToClientConnection.OnStartClient += new StartClientEventHandler( simulationConnection_OnStartClient );
			ConnectionResult result = ConnectionResult.UnknownError;

			// On Unix the connection attempt is given an explicit 300 seconds, which is 5 minutes;
			// elsewhere the library's default overload is used.
			if ( Environment.OSVersion.Platform == PlatformID.Unix )
			{
				// Try connecting to the @Melviren.Wb.Meshing application for 5 mins.
				result = serverToClientConnection.OpenClientAndConnect( TimeSpan.FromSeconds( 300 ), true );
			}
			else
			{
				result = serverToClientConnection.OpenClientAndConnect( true );
			}

			// Any result other than Success becomes an AddinUserException carrying the same text
			// that StartProcessErrorOccurred compares against.
			if ( result != ConnectionResult.Success )
			{
				string message = Melmedex.Core.Locale.Message.Format( "Unable to start the Meshing editor." );
				throw new Addins.Infrastructure.Exceptions.AddinUserException( message );
			}

			// Batch-mode processes are not registered with the process monitor.
			if ( this.startMode != MeshingStartMode.BatchMode )
			{
				Singleton<Melmedex.Core.ServiceProviders.ProcessMonitor>.Instance.RegisterExternalProcess( serverToClientConnection.ClientProcess );
			}

			return SetupSimulationProcessConnection( serverToClientConnection, connectEvents );
		}

		private void simulationConnection_OnStartClient( IServerToClientConnection sender, StartClientEventArgs eventArgs )
		{
			string arguments = null;

			string mMelmedexWbuExeLocation = getWBExeFilePath();

			// For example, a port of 5000 starts the line as "-MeshingMode -nosplash -notabctrl
			// -port 5000", followed directly by the feature flag argument.
			arguments = "-MeshingMode -nosplash -notabctrl -port " + eventArgs.PortToConnectTo + FeatureFlagHelper.WB1FlagsArgument;

			if ( Addin.StaticHelper.MelmedexWBUCallstackFilePath != null )
			{
				arguments += " -callstack \"" + Addin.StaticHelper.MelmedexWBUCallstackFilePath + "\"";
			}

			// Only on non-Unix systems is a key generated, encrypted and passed with -wbkey.
			if ( !Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsUnix )
			{
				CryptoHelper cryptoHelper = new CryptoHelper();
				string key = cryptoHelper.GenerateKey();
				string coded = cryptoHelper.Encrypt( key );
				arguments += " -wbkey " + coded;
			}

			if ( this.startMode == MeshingStartMode.BatchMode )
			{
				arguments += " -b";
				// BatchProcess on the event arguments is set together with the -b flag.
				eventArgs.BatchProcess = true;
			}

			if ( this.startMode == MeshingStartMode.NinjaMode )
			{
				arguments += " -ajnin";
			}

			// Capabilities become one " -cap X" pair each, but never in NinjaMode and never when
			// the list is null.
			if ( this.startMode != MeshingStartMode.NinjaMode )
			{
				if ( this.licenseCapabilityList != null )
				{
					foreach ( var licenseCapability in this.licenseCapabilityList )
					{
						arguments += " -cap " + licenseCapability;
					}
				}
			}

			// On Unix the executable is built from the install directory; elsewhere the quoted
			// path from getWBExeFilePath is used.
			if ( Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsUnix )
			{
				var executable = PathHelper.InstallDirectory;
				executable = System.IO.Path.Combine( executable, "aisol" );
				executable = System.IO.Path.Combine( executable, ".workbench" );
				eventArgs.ProcessStartInfo.FileName = executable;
				eventArgs.ProcessStartInfo.Arguments = arguments;
			}
			else
			{
				eventArgs.ProcessStartInfo.Arguments = arguments;
				eventArgs.ProcessStartInfo.FileName = mMelmedexWbuExeLocation;
			}

			eventArgs.ProcessStartInfo.UseShellExecute = false;
			eventArgs.ProcessStartInfo.UseShellExecute = false;
			// These two variables are removed from the child's environment only, not from this
			// process.
			eventArgs.ProcessStartInfo.EnvironmentVariables.Remove( "cue_global_data_dir" );
			eventArgs.ProcessStartInfo.EnvironmentVariables.Remove( "cfx_data_dir" );

			eventArgs.ProcessStartInfo.WorkingDirectory = PathHelper.MelmedexWBBinDirectory;
		}

		string getWBExeFilePath()
		{
			string directory = PathHelper.MelmedexWBBinDirectory;

			directory = System.IO.Path.Combine( directory, "MelmedexWBU.exe" );
			// Returns the bin directory joined with the executable name and wrapped in double
			// quotes.
			directory = "\"" + directory + "\"";
			return directory;
		}


		private MeshingProcessConnection SetupSimulationProcessConnection( ServerToClientConnection addinToApplicationConnection, bool connectEvents )
		{
			// The connection's Connect result is cast with as, so the wrapper receives null if the
			// remote object is not an IMeshingHelper.
			ISimulationHelperWrapper simulationHelperWrapper = new ISimulationHelperWrapper(
				addinToApplicationConnection.Connect( typeof( Melviren.Meshing.RemoteItf.IMeshingHelper ) ) as Melviren.Meshing.RemoteItf.IMeshingHelper );

			MeshingProcessConnection processConnection = null;
			if ( connectEvents )
			{
				processConnection = new MeshingProcessConnection(
					addinToApplicationConnection,
					simulationHelperWrapper,
					new SimulationEventHandlers() );
			}
			else
			{
				processConnection = new MeshingProcessConnection(
					addinToApplicationConnection,
					simulationHelperWrapper,
					null );
			}

			// Waits for remoting on the new connection to initialize before any event handlers are
			// marshaled.
			processConnection.melvirenHelper.WaitForRemotingInitialization();

			if ( connectEvents )
			{
				// Exposes the handlers to the editor under the ISimulationEventHandlers interface;
				// without connectEvents there are none to expose.
				processConnection.AddinToApplicationConnection.MarshalObject(
					processConnection.ApplicationToAddinEventHandlers,
					typeof( Melviren.Meshing.RemoteItf.ISimulationEventHandlers ) );
			}

			return processConnection;
		}
	}
}
