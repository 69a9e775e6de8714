using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Persistence;
using System.IO;

using Melmedex.FEModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    ///  This command will save the FEModeler database (.fedb file) and will trigger the save of the 
    ///  Mesh Morphing database as well (.rsx file).
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "Save")]
    [Command("Save", Namespace = "FEModeler", Exposure = ExposureLevel.Internal)]
    public class SaveCommand : FEMCommand
    {
        /// <summary>
        /// The Container object which internal data are being saved
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The FEDB file path argument
        /// </summary>
        [Parameter]
        public string FEMFilePath = "";
        /// <summary>
        /// The RSX file path argument
        /// </summary>
        [Parameter]
        public string RSXFilePath = "";
        /// <summary>
        /// The created reference for the FE Modeler file
        /// </summary>
        [Parameter(IsOptional=true)]
        public Output<DataReference> SavedFEMFile;
        /// <summary>
        /// The created reference for the Geometry Synthesis file
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<DataReference> SavedRSXFile;

        /// <summary>
        /// performs this command
        /// </summary>
        /// <param name="context">The query context used to query the request objects</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // The two path arguments must be given together or both left empty; a single path
            // would leave the pair of files inconsistent.
            if ( (string.IsNullOrEmpty(FEMFilePath) && !string.IsNullOrEmpty(RSXFilePath)) ||
                (!string.IsNullOrEmpty(FEMFilePath) && string.IsNullOrEmpty(RSXFilePath)) )
            {
                throw new CommandArgumentException("The FEMFilePath and RSXFilePath arguments should be either set or null/empty (the two of them)");
            }

            //Check that the editor isn't busy with another task processing
            CheckForEditorBusyness(context, Container);
           
             // Get the current object
            DataReference dr = Addin.GetFEMModel(context, Container);
            // get all relevant file references
            DataReference currentFEMFileRef = DataModelHelper.GetProperty<DataReference>(context, dr, "FEMFile");
            DataReference currentRSXFileRef = DataModelHelper.GetProperty<DataReference>(context, dr, "RSXFile");
            // The model must hold both file references or neither, because later steps read their
            // locations as a pair.
            if((currentFEMFileRef == null && currentRSXFileRef != null) ||
                (currentFEMFileRef != null && currentRSXFileRef == null))
            {
                throw new InvalidOperationException("The FEMFile and RSXFile references should be either null or set (the two of them)");
            }
            //
            bool isRunning = false;
            // When no connection exists or the editor is not running, the command does nothing and
            // sets no outputs.
            EditorConnection editorConn = Addin.GetFEMEditorConnection(context, Container);
            if (editorConn != null)
            {
                isRunning = editorConn.IsRunning;
            }
            //
            if (isRunning)
            {
                // Since the commands 'ImportLoadCase' and 'LaunchGrid' can create new versions of .fedb/.rsx (new names each time)
                // we need to persistently catch the location of the files still being used.
                string currFemFileLocation = "";
                string currRsxFileLocation = "";
                // Locations stay empty unless both references exist; empty locations later mean
                // "nothing saved yet" and lead to computing default paths.
                if( (currentFEMFileRef != null) && (currentRSXFileRef != null) )
                {
                    currFemFileLocation = DataModelHelper.GetProperty<string>(context, currentFEMFileRef, "Location");
                    currRsxFileLocation = DataModelHelper.GetProperty<string>(context, currentRSXFileRef, "Location");
                }

                string newFEMFilePath = "";
                string newRSXFilePath = "";
                // Get Arguments new File Path(s) or already computed File Path(s) 
                if (string.IsNullOrEmpty(FEMFilePath) && string.IsNullOrEmpty(RSXFilePath))
                {
                    // Both locations are read together, so they are empty or filled as a pair
                    // here; with no earlier save the container supplies fresh default paths.
                    if (string.IsNullOrEmpty(currFemFileLocation) && string.IsNullOrEmpty(currRsxFileLocation))
                    {
                        newFEMFilePath = Addin.GetFEMFilePath(context, Container);
                        newRSXFilePath = Addin.GetRSXFilePath(context, Container);
                    }
                    else
                    {
                        newFEMFilePath = currFemFileLocation;
                        newRSXFilePath = currRsxFileLocation;
                    }
                }
                else
                {
                    newFEMFilePath = FEMFilePath;
                    newRSXFilePath = RSXFilePath;
                }
                // Only fails when both are empty; the first check guarantees the arguments are set
                // or empty as a pair.
                if(string.IsNullOrEmpty(newFEMFilePath) && string.IsNullOrEmpty(newRSXFilePath))
                {
                    throw new InvalidOperationException("We cannot find valid File Paths for the Save Operation");
                }
                //
                // Orphan previously created .fedb/.rsx files if they differ from the current Editor File path
                // We need to delete the FEDB/RSX from the disk too
                if(!string.IsNullOrEmpty(currFemFileLocation) && currFemFileLocation != newFEMFilePath)
                {
                    // A registered file is detached and unregistered through the project, which
                    // also removes it from disk; a file known only by location is deleted
                    // directly.
                    if(currentFEMFileRef != null)
                    {
                        // The currentFEMFileRef points to an existing file name
                        DisassociateFileWithContainerCommand.InvokeAndWait(context, currentFEMFileRef, dr.Container);
                        UnregisterFileCommand.InvokeAndWait(context, currentFEMFileRef, true, true);
                    }
                    else
                    {
                        // Delete the *.fedb file from the file system (e.g. following a 'ImportLoadCase' operation)
                        if (File.Exists(currFemFileLocation))
                        {
                            File.Delete(currFemFileLocation);
                        }
                    }
                }
                //
                if (!string.IsNullOrEmpty(currRsxFileLocation) && currRsxFileLocation != newRSXFilePath)
                {
                    // The RSX branch is chosen by the FEM reference; since both references are
                    // checked to be null together or set together, this test matches
                    // currentRSXFileRef != null.
                    if (currentFEMFileRef != null)
                    {
                        // The currentFEMFileRef points to an existing file name
                        DisassociateFileWithContainerCommand.InvokeAndWait(context, currentRSXFileRef, dr.Container);
                        UnregisterFileCommand.InvokeAndWait(context, currentRSXFileRef, true, true);
                    }
                    else
                    {
                        // Delete the *.rsx from the file system (e.g. following a 'ImportLoadCase' operation)
                        if (File.Exists(currRsxFileLocation))
                        {
                            File.Delete(currRsxFileLocation);
                        }
                    }
                }
                //
                DataReference femFileRef = null;
                DataReference rsxFileRef = null;
                //
                // Before settting this new Command Input 'FEMFile', orphan the existing file reference (File)?
                if(currFemFileLocation != newFEMFilePath)
                {
                    // Order matters: the file is registered, then associated with the container,
                    // then stored on the model, so the model only points at a file the project
                    // already knows.
                    DataReference femFileTypeRef = Addin.GetFEMFileTypeRef(context);
                    femFileRef = RegisterFileCommand.InvokeAndWait(context, newFEMFilePath, null, femFileTypeRef);
                    AssociateFileWithContainerCommand.InvokeAndWait(context, femFileRef, dr.Container);
                    DataModelHelper.SetProperty<DataReference>(context, dr, "FEMFile", femFileRef);
                    Addin.SetPropertyForProjectFile(context, dr, "FEMFilePath", newFEMFilePath);
                }
                else
                {
                    // With the path unchanged and no prior reference, femFileRef stays null and
                    // SavedFEMFile is left unset.
                    if (currentFEMFileRef != null) femFileRef = currentFEMFileRef;
                }
                // Before settting this new Command Input 'RSXFile', orphan the existing file reference (File)?
                if (currRsxFileLocation != newRSXFilePath)
                {
                    DataReference rsxFileTypeRef = Addin.GetRSXFileTypeRef(context);
                    rsxFileRef = RegisterFileCommand.InvokeAndWait(context, newRSXFilePath, null, rsxFileTypeRef);
                    AssociateFileWithContainerCommand.InvokeAndWait(context, rsxFileRef, dr.Container);
                    DataModelHelper.SetProperty<DataReference>(context, dr, "RSXFile", rsxFileRef);
                    Addin.SetPropertyForProjectFile(context, dr, "RSXFilePath", newRSXFilePath);
                }
                else
                {
                    // Same rule as for the FEM file: an unchanged path with no prior reference
                    // leaves the output unset.
                    if (currentRSXFileRef != null) rsxFileRef = currentRSXFileRef;
                }
                //
                // Run the Editor command for saving the .fedb file
                try
                {
                    // Only the .fedb path is passed to the editor; the .rsx file is registered at
                    // newRSXFilePath but written by the editor itself as part of this save.
                    editorConn.CallEditorMember("SaveAs", new object[] { newFEMFilePath }, Message.Format("An error occurred while saving the FE Modeler database to the location \"{0}\"", newFEMFilePath));
                }
                catch (Exception ex)
                {
                    // Any editor failure is rewrapped as a persistence error, keeping the original
                    // message and inner exception.
                    throw new PersistenceApplicationException(ex.Message, ex);
                }
                //
                /////////////////////
                // Outputs ////////// 
                /////////////////////
                Output.SetIfNotNull(SavedFEMFile, femFileRef);
                // Outputs are optional parameters; SetIfNotNull skips them when the caller did not
                // ask for them.
                Output.SetIfNotNull(SavedRSXFile, rsxFileRef);
            }
        }

        // Perform additional argument passing consistency checks here
        public override void ValidateArguments(IFullContext context)
        {
            string type = context.Project.GetContainerType(Container);
            // Only FEMSetup containers hold a FEM model, so any other container type is rejected
            // before execution.
            if (!type.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
