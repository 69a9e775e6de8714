using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.UI;
using Melviren.IPC.Remoting.Server;
using Melmedex.Addins.Infrastructure.ApplicationManager;
using Melmedex.Addins.Infrastructure;
using System.CodeDom.Compiler;

namespace Melmedex.Meshing.Core.Commands
{
	/// <summary>
	/// Exports a .acmo file for the mesh in the model component.
	/// </summary>
	[DataContainerMethodForJournaling( "Melmedex.Meshing.Core.Addin:SimulationModel", "ExportMesh" )]
	[Command( "ExportMesh", Namespace = "Meshing", Exposure = default( ExposureLevel ) )]
	public class ExportMesh : ICommand
	{
		/// <summary>
		/// The system's container object of the item that is being saved
		/// </summary>
		[Parameter]
		public DataContainerReference Model;

		/// <summary>
		/// The path and name of the .acmo file to be written.
		/// </summary>
		[Parameter( SpecType = typeof( FilePathSpec ) )]
		public string FilePath;

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public bool _IsArgListProcessed_;

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		private List<string> _argumentsList_;

		/// <summary>
		/// Saves .acmo file of the mesh stored in the ME database.
		/// </summary>
		/// <param name="context">The context of the command.</param>
		public void Execute( IFullContext context )
		{
			DataSourceHelper helper = new DataSourceHelper( context );
			var meshingContainer = helper.GetEntity( this.Model, "MechanicalModel" );

			// We're exporting a mesh. Return if no mesh exists.
			if ( meshingContainer == null )
			{
				return;
			}

			var connectionEntity = helper.GetEntity( meshingContainer.Container, "SimulationConnection" );

			// Return if we're not connected to mechanical
			if ( connectionEntity == null )
			{
				return;
			}

			SimulationConnection connection = Addin.GetSimulationConnectionObject( context, connectionEntity );
			using ( new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper( context, this.Model, true ) )
			{
				connection.MeshingApplicationApi.ExportMeshASM( this.FilePath );
			}
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, DataContainerReference Model, string FilePath )
		{
			return context.InvokeAsync( Create( Model, FilePath ) );
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static void InvokeAndWait( IProtectedContext context, DataContainerReference Model, string FilePath )
		{
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync( configuration, Create( Model, FilePath ) ).Wait();
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Model, string FilePath )
		{
			return context.InvokeAsync( progressMonitor, Create( Model, FilePath ) );
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static void InvokeAndWait( IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Model, string FilePath )
		{
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync( configuration, Create( Model, FilePath ) ).Wait();
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Model, string FilePath )
		{
			return context.InvokeAsync( invokeConfiguration, Create( Model, FilePath ) );
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static void InvokeAndWait( IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Model, string FilePath )
		{
			ExportMesh command = Create( Model, FilePath );
			InvokeConfiguration configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync( configuration, command ).Wait();
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static CommandAsyncResult InvokeAsync( DataContainerReference Model, string FilePath )
		{
			return CurrentContext.AsCommandContext.InvokeAsync( Create( Model, FilePath ) );
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static void InvokeAndWait( DataContainerReference Model, string FilePath )
		{
			ExportMesh command = Create( Model, FilePath );
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync( configuration, command ).Wait();
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static CommandAsyncResult InvokeAsync( InvokeConfiguration invokeConfiguration, DataContainerReference Model, string FilePath )
		{
			return CurrentContext.AsCommandContext.InvokeAsync( invokeConfiguration, Create( Model, FilePath ) );
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static void InvokeAndWait( InvokeConfiguration invokeConfiguration, DataContainerReference Model, string FilePath )
		{
			ExportMesh command = Create( Model, FilePath );
			InvokeConfiguration configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync( configuration, command ).Wait();
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static ExportMesh Create()
		{
			return new ExportMesh();
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static ExportMesh Create( DataContainerReference Model, string FilePath )
		{
			return new ExportMesh().SetModel( Model ).SetFilePath( FilePath );
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public ExportMesh SetModel( DataContainerReference new_Model )
		{
			this.Model = new_Model;
			_arguments_.Add( "Model" );
			return this;
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public ExportMesh SetFilePath( string new_FilePath )
		{
			this.FilePath = new_FilePath;
			_arguments_.Add( "FilePath" );
			return this;
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public void InvokeAndWait( IProtectedContext context )
		{
			context.InvokeAsync( this ).Wait();
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public CommandAsyncResult InvokeAsync( IProtectedContext context )
		{
			return context.InvokeAsync( this );
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public void InvokeAndWait( IProgressMonitor progressMonitor, IProtectedContext context )
		{
			context.InvokeAsync( progressMonitor, this ).Wait();
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public CommandAsyncResult InvokeAsync( IProgressMonitor progressMonitor, IProtectedContext context )
		{
			return context.InvokeAsync( progressMonitor, this );
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>( value ); }
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		public static string _GetDocumentation_( string paramName )
		{
			if ( paramName.Length == 0 )
			{
				return "<summary>\r\n <para>Exports a .acmo file for the mesh in the model component.</para>\r\n </summary>";
			}

			if ( paramName == "Model" )
			{
				return "The system's container object of the item that is being saved";
			}

			if ( paramName == "FilePath" )
			{
				return "The path and name of the .acmo file to be written.";
			}

			return null;
		}

		[GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
		private List<string> _arguments_
		{
			get
			{
				if ( _argumentsList_ == null )
				{
					_argumentsList_ = new List<string>();
				}

				return _argumentsList_;
			}
		}
	}
}
