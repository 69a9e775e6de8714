using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Preference.Queries;
using Melmedex.MSExcel.DataModel;
using Melmedex.Utilities;

namespace Melmedex.MSExcel.Commands
{
   [ Command("ResetComponent", Exposure = ExposureLevel.Internal, Namespace = "MSExcel" )]
   [ArgumentList( new string[] { "Container" } )]
   public partial class ResetComponentCommand : Melmedex.Core.Commands.ICommand
   {
      // Reference to the component whose published ranges, workbook files and setup object are all
      // reset by this command.
      [Parameter]
      public DataContainerReference Container;

         
      // The steps run in a fixed order: first unpublish ranges, then disconnect workbooks, then
      // unregister files, and last rebuild the setup. Ranges are collected under a read lock first
      // so that parameters are not deleted while ranges are enumerated.
      public void Execute( IFullContext context )
      {
            // Create a list to store all Excel files and ranges
            var fileRanges = new List<Pair<DataReference, DataReference>>();

            // Get all published Excel ranges and their Excel files (if any)
            using ( context.ContainerReadLock( Container ) )
            {
                // Excel ranges 
                var ranges = context.Project.GetDataReferencesByType( Container, "MSExcelRange" );                
                // For all Excel ranges ...
                foreach ( DataReference range in ranges )
                {
                    // if the range is published (i.e. it's a Parameter) ...
                    if ( (bool)context.Project.GetProperty( range, "IsPublished" ) )
                    {
                        // store the Excel file and range      
                        fileRanges.Add( Pair.Make( (DataReference)context.Project.GetProperty( range, "ExcelFile" ), range ) );
                    }                    
                }
            }  // release read lock

            // Unpublish (i.e. "unparameterize") all Excel ranges
            foreach ( var fileRange in fileRanges )
            {
                // Runs outside any lock, because the unpublish command takes its own write lock on
                // the range's container and deletes parameters.
                UnpublishParameterInvoker.InvokeAndWait( context, fileRange.First, fileRange.Second );
            }
                  
            // Prepare the deleting of Excel files from the component
            DataObjectContainer dataObjectContainer;
            // Clean up excel files
            using ( context.ContainerWriteLock( Container ) )
            {
                // Get the DataObjectContainer for the MSExcel component ('MSExcel_MagicKey')
                dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject( Container, "MSExcel_MagicKey" );

                // Get MSExcelSetup from DOC
                var setupRef = new TypeNamePair( "MSExcelSetup", "Setup" );
                // The setup object is fetched once and passed to every workbook below, so each
                // file detaches from the same setup instance.
                var dataObject = dataObjectContainer.GetDataObject( setupRef );
                // Go through all Excel files
                foreach ( var dataObj in dataObjectContainer.GetDataObjectsByType<MSExcelFileDataObject>() )
                {
                    // Disconnect Excel file from Setup, as this calls DisconnectSetupEvents and 
                    // SetupMergedColumns, which tries to dereference filenames.
                    dataObj.DisconnectFromSetupEvents( dataObject );
                    // Disconnect MSExcelObject from Excel, that is the Excel application
                    dataObj.DisconnectFromExcel();
                }
            }   // release write lock

            // Get and go through all registered Excel files
            var files1 = GetFilesForContainerQuery.InvokeAndWait( context, Container );

			// The file list is taken after the workbooks are disconnected, so unregistering a file
			// cannot reach a live application connection.
			foreach (DataReference file in files1)
            {
				// Unregister ...
                UnregisterFileCommand.InvokeAndWait( context, file, true, true );

                // ...and disassociate from component
                DisassociateFileWithContainerCommand.InvokeAndWait( context, file, Container );
            }

            // Create a new Setup with the default range name key       
            var rangeNamesFilter = (string)GetPreferenceValueQuery.InvokeAndWait( context, "MSExcel_Setup_NamedRangesFilter" );

            // Add new Setup as a data object to container
            using ( context.ContainerWriteLock( Container ) )
            {                
                // Delete everything
                dataObjectContainer.DeleteAllDataObjects();
                // Mind the spelling: 'Setup'
                var setup = new MSExcelSetupDataObject( "Setup", dataObjectContainer ) { NamedRangeKey = rangeNamesFilter };
              	// signal change in outputs
                dataObjectContainer.SignalOutputsReset(); 
            }  // release write lock 
		} 
   }
}
