/*
 * Copies a chosen result file into the setup system's working directory and records it as a
 * reference file of the setup. Execute checks that the file exists and finds the setup data
 * reference in SetupContainer. It then looks up the setup's directory and copies the file there.
 * Under a write lock it creates the reference file object and adds its reference to the setup's
 * ReferenceFiles. Finally it returns that reference through FileReference and adds the original
 * path to the recently used files.
 */
namespace Melmedex.MELMEDEX.Commands
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.ProgressMonitoring;
	using Melmedex.Core.DataModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using Melmedex.MELMEDEX.Core;
	using Melmedex.MELMEDEX.DataModel;
	using System.IO;
	using Melmedex.ProjectSchematic.Queries;
	using Melmedex.Core.FileManagement;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.Units;
    using Melmedex.MELMEDEX.DataModel.Tools;

    [ Command( "AddFile", Namespace = "MAPDL",
           Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Client ) ]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "AddFile")]
	public partial class LoadResultFileCommand: ICommand
	{
		private DataContainerReference setupContainer;

		[ Parameter ]
		public DataContainerReference SetupContainer
		{
			get
			{
				return this.setupContainer;
			}
			set
			{
				this.setupContainer = value;
			}
		}

		private string filePath;

		[ Parameter( SpecType = typeof( Melmedex.Core.DataSpecs.FilePathSpec ) ) ]
		public string FilePath
		{
			get
			{
				return this.filePath;
			}
			set
			{
				this.filePath = value;
			}
		}

		private Output<DataReference> fileReference;

		[ Parameter( IsReturnValue = true ) ]
		public Melmedex.Core.Commands.Output<DataReference> FileReference
		{
			get
			{
				return this.fileReference;
			}
			set
			{
				this.fileReference = value;
			}
		}

		public void Execute( IFullContext context )
		{
			// Check parameters for invalid values
			if( !File.Exists( FilePath ) )
			{
				// A missing file is rejected here, before any directory lookup, copy or data
				// change.
				throw new CommandArgumentException( string.Format( CultureInfo.InvariantCulture,
					"Result file name '{0}' argument is not valid.", FilePath ) );
			}

			DataReference setupReference = Addin.GetMelmedexDataReferenceFromContainerByType(
				"MapdlSetup", SetupContainer );

			// Find the setup directory
			string uniqueSystemDirectoryName = Melmedex.ProjectSchematic.Queries.
				GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait( context,
				setupReference.Container );

			string setupDirectoryPath = context.Project.FileManager.
				GetActiveAddinDirectoryPath( uniqueSystemDirectoryName,
				"MELMEDEX" );
			// Only the source's file name is kept; for example, C:\in\run.rst with setup directory
			// D:\proj\MELMEDEX becomes D:\proj\MELMEDEX\run.rst. The copy below is skipped when
			// the source already sits in that directory, which avoids copying a file onto itself.
			// The check is a plain string comparison, so the same folder written another way still
			// gets copied. Copying overwrites an existing file of the same name.
			string newFileName = Path.Combine( setupDirectoryPath, new FileInfo( FilePath ).Name );

			// Copy file to the setup directory
			if( setupDirectoryPath != Path.GetDirectoryName( FilePath ) )
				File.Copy( FilePath, newFileName, true );

			// Create file reference and store setup data refernce
			ReferenceFileDataObject referenceFile = null;
			// The lock covers both creating the new data object in the setup container and
			// changing the setup's ReferenceFiles list.
			using( context.ContainerWriteLock(SetupContainer))
			{

				// Only the bare file name is stored, so the file is found relative to the setup
				// directory rather than by its original path.
				referenceFile = new ReferenceFileDataObject( "ResultFile",
					context.Project.GetContainerObject(SetupContainer, Addin.MelmedexMagicKey), 
					Path.GetFileName( newFileName ));

				context.Project.Bind<SetupDataObject>(setupReference).ReferenceFiles.Add(
					referenceFile.GetDataReference());
			}
            
			// The reference is set on the output after the lock is released.
			FileReference.Set( referenceFile.GetDataReference() );

            // The original path is recorded, not the path of the copy.
            RecentlyUsedFilesManager.AddFile(FilePath, "MELMEDEXReferenceFile");

        }
	}
}
