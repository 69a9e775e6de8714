/*
 * Copies a chosen design assessment file into a "MECH" folder under the active design point
 * directory and the system's unique directory name, then registers it with the project's file
 * manager in place of the file the setup referenced before. The setup entity is looked up first
 * and is recreated when it is missing or when its container name differs from Setup's name. When
 * the old registered file has a different path, it is unregistered and deleted. The new file is
 * then registered, associated with the setup container and stored in the setup's
 * DesignAssessmentFileRef property. A running simulation connection receives the new path, and the
 * setup cell is marked modified.
 */
#pragma warning disable 1591

using System;
using System.Collections.ObjectModel;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using System.IO;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.Scripting.Description;

namespace Melmedex.Simulation.Core.Commands
{
        [Command("SetDesignAssessmentFile", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Public, Namespace="Mechanical")]
        [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSetup","SetDesignAssessmentFile")]
        public partial class SetDesignAssessmentFileCommand : CommandHelper
        {
            /// <summary>
            /// Container reference that ValidateArguments requires to be of the simulation setup
            /// type; it supplies the unique system directory name, the setup entity lookup and the
            /// association target.
            /// </summary>
            [CommandParameter("Setup", Exposure="")]
            public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup = default(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference);
            /// <summary>
            /// Source path of the file; only its file name part is reused for the destination.
            /// </summary>
            [CommandParameter("FilePath", Exposure="")]
            public string FilePath = default(string);

            public override void ExecuteCommand(IFullContext context)
            {
                string fileName = Path.GetFileName(FilePath);

                // update the design assessment directory
                string uniqueDesignDir = context.Project.FileManager.GetActiveDesignPointDirectoryPath() +
                                         Path.DirectorySeparatorChar +
                                         GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Setup) +
                                         Path.DirectorySeparatorChar + "MECH";

                // The folder is created on first use, so later calls for the same system reuse the
                // same MECH directory.
                if (!Directory.Exists(uniqueDesignDir))
                {
                    Directory.CreateDirectory(uniqueDesignDir);
                }

                // copy the file into the design assessment directory and make it writable
                string newLocationPath = uniqueDesignDir + Path.DirectorySeparatorChar + fileName;

                // Overwrite is true, so copying a file with the same name again replaces the
                // earlier copy instead of throwing.
                File.Copy(FilePath, newLocationPath, true);

                // A read-only copy could not be overwritten by a later call or edited in place;
                // setting Normal clears the read-only flag along with any other attributes.
                if ((File.GetAttributes(newLocationPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(newLocationPath, FileAttributes.Normal);
                }

                // Handle "Save As"
                bool handleSaveAs = false;
                DataSourceHelper helper = new DataSourceHelper(context);
                // The setup entity holds the DesignAssessmentFileRef and EnvironmentId properties
                // used below.
                DataReference workbenchData = helper.GetEntity(Setup, helper.GetSimulationSetupEntityType(Setup));
                // A missing entity, or one whose container name differs from Setup's name, is
                // treated as a "Save As" case in which the data objects must be created for Setup
                // first.
                if (workbenchData == null)
                {
                    handleSaveAs = true;
                }
                if (!handleSaveAs)
                {
                    // Reached only when workbenchData is non-null, because handleSaveAs is still
                    // false here.
                    if (Setup.Name != workbenchData.Container.Name)
                    {
                        handleSaveAs = true;
                    }
                }
                if (handleSaveAs)
                {
                    CreateSetupContainer.CreateDataObjects(context, Setup);
                    // The lookup is repeated after creation and may still return null, in which
                    // case every later step is skipped.
                    workbenchData = helper.GetEntity(Setup, helper.GetSimulationSetupEntityType(Setup));
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Error, "setupRef == null in ImportExternalLoad");
                }

                if (workbenchData != null)
                {
                    // Reference to the file registered by an earlier call, if any.
                    DataReference desiGnAssesmentFileToUnregister = DataModelHelper.GetProperty<DataReference>(context, workbenchData, "DesignAssessmentFileRef");
                    string oldDesignAssessmentFilePath = string.Empty;
                    if (desiGnAssesmentFileToUnregister != null)
                    {
                        ReadOnlyCollection<DataReference> fileRefs;
                        // CurrentFiles is copied under a read lock on the file manager container,
                        // so the membership test below works on a snapshot.
                        using (context.ContainerReadLock(context.Project.FileManager.ContainerReference))
                        {
                            fileRefs = new ReadOnlyCollection<DataReference>(context.Project.FileManager.CurrentFiles);
                        }

                        // Only a reference still listed among current files yields an old path;
                        // otherwise the path stays empty and nothing is unregistered or deleted.
                        if (fileRefs.Contains(desiGnAssesmentFileToUnregister))
                        {
                            oldDesignAssessmentFilePath = DataModelHelper.GetProperty<string>(context, desiGnAssesmentFileToUnregister, "Location");
                        }

                        // When the old path equals the new one, the copy above has already
                        // overwritten that file in place, so deleting it would remove the new
                        // file.
                        if (!String.IsNullOrEmpty(oldDesignAssessmentFilePath) && oldDesignAssessmentFilePath != newLocationPath)
                        {
                            UnregisterFileCommand.InvokeAndWait(context, desiGnAssesmentFileToUnregister, true, true);
                            if (File.Exists(oldDesignAssessmentFilePath))
                            {
                                File.Delete(oldDesignAssessmentFilePath);
                            }
                        }
                    }

                    // associate the new design assessment file with the simulation setup,
                    // that way if I save out a project only those link files will need to be saved out. The others can be garbarge collected.
                    var designAssessmentFileRef = Addin.GetDesignAssessmentFileRef(context);
                    // Registers the copied file with no parent reference and the design assessment
                    // file reference taken from Addin.
                    var fileRef = RegisterFileCommand.InvokeAndWait(context, newLocationPath, (DataReference)null, designAssessmentFileRef);
                    // AssociateUserFileCommand associates it w/ FileLibrary but we want it to be associated w/ simulation setup container.
                    AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, Setup);
                    // Storing the new reference here lets the next call find and replace this
                    // file.
                    DataModelHelper.SetProperty<DataReference>(context, workbenchData, "DesignAssessmentFileRef", fileRef);

                    // Set Design Assessment file
                    var simulationConnectionRef = helper.GetEntity(Setup, "SimulationConnection");
                    if (simulationConnectionRef != null)
                    {
                        SimulationConnection connection = Addin.GetSimulationConnectionObject(context, simulationConnectionRef);

                        // The file is pushed to the connection only while it is running; otherwise
                        // only the data model is updated.
                        if (connection != null && connection.IsRunning())
                        {
                            int id = DataModelHelper.GetProperty<int>(context, workbenchData, "EnvironmentId");
                            // An id of -1 means there is no environment in the mechanical
                            // application to receive the file.
                            if(id != -1)
                                connection.MechanicalApplicationApi.SetDesignAssessmentFile(id, newLocationPath);
                        }
                    }

                    // Mark setup and system as dirty
                    StateHelper.SetCellModified(context, workbenchData, null, false);
                }
            }
            
            /// <summary>
            /// Compares the container type string of Setup and throws when it is anything other
            /// than the simulation setup type.
            /// </summary>
            public override void ValidateArguments(IFullContext context)
            {
                if (!context.Project.GetContainerType(Setup).Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                {
                    throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
                }
            }
        }
}

#pragma warning restore 1591
