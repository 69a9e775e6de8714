using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;

using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.DesignModeler.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Utilities;
using Melmedex.DesignModeler.Utilities.CAD;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// <para>Adds a Geometry file to the Geometry System. The file processed by
    /// the geometry editor.</para>
    /// <list>
    /// <listheader><term>Available options:</term></listheader>
    /// <item>
    ///     <term>FilePath </term>
    ///     <description> Path of the geometry file </description>
    /// </item>
    /// <item>
    ///     <term>PlugInName</term>
    ///     <description>PlugIn Name, in case of PlugIn mode geometry transfer</description>
    /// </item>
    /// </list>
    /// </summary>
    /// <example>
    /// <para>
    /// <code>
    /// geometry1 = GetDataContainer("Geometry")
    /// geometry1.SetFile("C:/Models/block.iges")
    /// 
    /// geometry2 = GetDataContainer("Geometry 1")
    /// geometry2.SetFile(FilePath=AbsUserPathName("Models/block.prt.1"), PlugInName="ProEngineer[1]")
    /// </code>
    /// </para>
    /// </example>
    [Command("SetCADFile", Namespace = "DesignModeler", Exposure = ExposureLevel.None),
    UseSTAThreadAttribute,
    DataContainerMethodForJournalingAttribute("Melmedex.DesignModeler.Core.Addin:Geometry", "SetFile")
    ]
    public class SetCADFile : ICommand
    {
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference GeometryContainer;

        /// <summary>
        /// Path of the Geometry File
        /// 
        /// Cannot be file path spec because of special cases
        /// </summary>
        [Parameter(SpecType = typeof(GeometryFilePathSpec))]
        public string FilePath;

        /// <summary>
        /// Reference for the Geometry file if from repository
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public DataReference RepositoryFileReference;

        /// <summary>
        /// PlugIn Name, in case of PlugIn mode Geometry transfer
        /// </summary>
        [Parameter(IsOptional = true, Default = "")]
        public string PlugInName;

        /// <summary>
        /// Created File reference
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<DataReference> CreatedFileRef;

        /// <summary>
        /// Execute the command with the given FullContext. 
        /// Any result is passed back through Output<> Parameters
        /// </summary>        
        public void Execute(IFullContext context)
        {
            try
            {
                DataReference fileRef = null;
                Addin.GetCadFileRef(context);

                var geometryRef = Addin.GetDataReferenceFromContainer(context, GeometryContainer, "Geometry");

                string previousGeomFilePath = DataModelHelper.GetProperty<string>(context, geometryRef, "GeometryFilePath");
                bool isAGDB = Addin.IsGeometryFileAGDB(previousGeomFilePath);
                bool isSCDOC = Addin.IsGeometryFileSCDOC(previousGeomFilePath);
                if (String.IsNullOrEmpty(FilePath) && (RepositoryFileReference != null))
                {
                    // A repository reference supplies the path only when none was given. An
                    // explicit FilePath takes precedence.
                    FilePath = DataModelHelper.GetProperty<string>(context, RepositoryFileReference, "LocalLocation");
                }

                // An empty path is accepted when the component already has a file. The command
                // then acts as a reload or a plug-in-name update.
                if (String.IsNullOrEmpty(FilePath) && String.IsNullOrEmpty(previousGeomFilePath))
                {
                    throw new Melmedex.Core.Commands.CommandArgumentException("Geometry file name argument is not valid.");
                }

                string geomSourceType = "";
                string defaultIcon = "generic";
                string earlierPluginName = "";

                // A non-empty plug-in name means explicit transfer. The source type then comes
                // from the name instead of the file.
                bool isExplicitGeometryTransfer = PlugInName.Length > 0;

                try
                {
                    if (!isExplicitGeometryTransfer)
                    {
                        geomSourceType = CadUtilities.GetCADSourceType(FilePath);
                    }
                    else
                    {
                        geomSourceType = PlugInName.ToLower();
                    }
                }
                catch (Exception)
                {
                    // Detection failure is not fatal. An empty type selects the "cad_unknown"
                    // icon.
                    geomSourceType = "";
                }

                defaultIcon = (geomSourceType == "" ? "cad_unknown" : Addin.getImageName(geomSourceType));
                earlierPluginName = DataModelHelper.GetProperty<string>(context, geometryRef, "PlugInName");

                /// <remarks> 
                /// There are three cases to handle:
                /// Redundant AddGeometry calls with same FilePath 
                /// No duplicate if: Same Repository file reference (except explicit transfer) OR
                ///                  File is in external files list but not Repository file (unless from DM Addin or DesignPoints) OR
                ///                  Explicit geometry transfer (even if file already in external files) OR
                ///                  DM Addin or CADObserver owns the file
                /// ------
                /// Replace/Reload geometry requests with same File path
                /// If Repository file id is null then do reload in the external files list
                /// ------
                /// SetFile with Different file name 
                /// If new file then duplicate, else theory should be remove from existing list and add to external lists except when new one is from repository file browser 
                /// </remarks>

                // Act on Different file name 
                if (!String.IsNullOrEmpty(previousGeomFilePath) && !String.IsNullOrEmpty(FilePath) && previousGeomFilePath != FilePath)
                {
                    // Old parameters are cleared on any path change, even if the old file is not
                    // unregistered below.
                    Addin.clearExistingParameters(context, geometryRef);

                    DataReference existingGeomRef = null;

                    existingGeomRef = DataModelHelper.GetProperty<DataReference>(context, geometryRef, "GeomFileReference");


                    // If existing geometry is not from repository
                    bool isSameExchangerFile = Addin.IsDMAddinFile(context, previousGeomFilePath);
                    // True when the previous file is not a design-point file, so an ordinary
                    // earlier file, a DM add-in file or a repository file is unregistered before
                    // the new one is set.
                    bool isSameDesignPointGeom = !Addin.IsDesignPointFile(context, previousGeomFilePath);
                    bool isSameRepositoryFileDiffLocation = Addin.IsRepositoryFile(context, geometryRef, previousGeomFilePath);

                    if ((isSameDesignPointGeom || isSameExchangerFile || isSameRepositoryFileDiffLocation))
                    {
                        if (null != existingGeomRef)
                        {
                            // The last argument is true for DM add-in files. Otherwise it follows
                            // whether the old file came from the repository at a different
                            // location.
                            Addin.UnregisterGeometryFile(context, GeometryContainer, existingGeomRef,
                                (isSameExchangerFile ? true : isSameRepositoryFileDiffLocation));

                            if (isSameRepositoryFileDiffLocation)
                            {
                                // The repository link is cleared only when the old file came from
                                // the repository.
                                DataModelHelper.SetProperty<DataReference>(context, geometryRef, "GeomRepositoryFileReference", null);
                            }

                            Addin.RemoveGeometryTransferData(context, geometryRef);

                            Dictionary<DataReference, RegisteredFileInfo> dictinfo = DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(
                                        context, geometryRef, "RegisteredExternalFilesInfo");

                            // The keys are copied into a list first, so unregistering entries
                            // cannot change the collection that the loop is enumerating.
                            List<DataReference> registeredFilesList = new List<DataReference>(dictinfo.Keys);
                            foreach (var currFileRef in registeredFilesList)
                            {
                                Addin.UnregisterGeometryFile(context, geometryRef.Container, currFileRef, false);
                            }
                        }
                    }
                }

                /* Only set if different file name */
                // Let catia handle validity of directory. Do not set state to false if file does not exist
                bool canCheckFileExistence = true;
                try
                {
                    // Empty paths count as missing. Any exception while checking is also treated
                    // as a missing file rather than aborting the command.
                    canCheckFileExistence = !String.IsNullOrEmpty(FilePath) && File.Exists(FilePath);
                }
                catch (Exception)
                {
                    canCheckFileExistence = false;
                }

                // Act if different file name
                if (previousGeomFilePath != FilePath && !String.IsNullOrEmpty(FilePath))
                {
                    //Any assembly file path is fine like wbjn2wb file (special)
                    bool isSpecialFile = Addin.IsFilePathSpecial(FilePath);

                    if (!isSpecialFile)
                    {
                        //If explicit geometry transfer then allow missing file paths
                        if (canCheckFileExistence || !isExplicitGeometryTransfer)
                        {
                            //Copy CAD file as repository file if in Design Point mode
                            FilePath = AutoCopyDuplicateGeometry(context, geometryRef, FilePath);

                            try
                            {
                                //Any repository work including copying, duplicate checks, update counters is performed using API
                                fileRef = Addin.RegisterGeometryFile(context, GeometryContainer, FilePath, RepositoryFileReference);

                                // The repository link is recorded only when the caller supplied a
                                // repository reference and registration produced a file.
                                if (null != fileRef && null != RepositoryFileReference)
                                {
                                    DataModelHelper.SetProperty<DataReference>(context, geometryRef,
                                        "GeomRepositoryFileReference", fileRef);
                                }

                                //Set RelFilePath for relative paths to get AbsFilePath(path) from targetDir
                                if (null != fileRef && !Addin.IsFilePathRooted(FilePath))
                                {
                                    // A relative path is replaced by the registered file's stored
                                    // Location. Later reads then resolve against the project
                                    // target folder, not the working directory.
                                    FilePath = DataModelHelper.GetProperty<string>(context, fileRef, "Location");
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    // This is set even when registration was skipped or failed. In that case
                    // fileRef stays null and is stored as the file reference below.
                    DataModelHelper.SetProperty<string>(context, geometryRef, "GeometryFilePath", FilePath);

                    //Set PlugInName only if changed, otherwise properties table turns out to be brighter than usual
                    if (PlugInName != earlierPluginName)
                    {
                        DataModelHelper.SetProperty<string>(context, geometryRef, "PlugInName", PlugInName);
                    }

                    DataModelHelper.SetProperty<DataReference>(context, geometryRef, "GeomFileReference", fileRef);


                    /* Set/Reset Teamcenter flag in Geometry Parameters */
                    if (CadUtilities.IsTeamcenterFile(FilePath))
                    {
                        DataModelHelper.SetProperty<string>(context, geometryRef, "TeamcenterConnection", FilePath);
                    }
                    else
                    {
                        //See TCDM-1563
                        string teamcenterConnection = DataModelHelper.GetProperty<string>(context, geometryRef, "TeamcenterConnection");
                        // A stale PLM connection is cleared only if it was a PLM path. Other
                        // values in the property are left alone.
                        if (CadUtilities.IsTeamcenterFile(teamcenterConnection))
                        {
                            DataModelHelper.SetProperty<string>(context, geometryRef, "TeamcenterConnection", string.Empty);
                        }
                    }

                    // inform user about file absence
                    if (!canCheckFileExistence && !isSpecialFile && !isExplicitGeometryTransfer)
                    {
                        // The icon becomes "<name>_missing", e.g. "cad_unknown_missing", for a
                        // non-special, non-plug-in file that could not be found.
                        defaultIcon = defaultIcon + "_missing";
                    }

                    SetIconForContainerCommand.InvokeAndWait(context, GeometryContainer, defaultIcon);


                    /////////////////////////////////////////////////////////////////////
                    // Check whether we import agdb, if so set dirty bit to false 
                    // because no processing necessary.
                    /////////////////////////////////////////////////////////////////////

                    bool isImportAgdb = Addin.IsGeometryFileAGDB(FilePath);
                    // An scdoc file gets these defaults only when the SC add-in mode is active for
                    // this container.
                    bool isImportScdoc = Addin.IsGeometryFileSCDOC(FilePath) && Addin.IsSCInAddinMode(context, geometryRef.Container);

                    // This uses the new file's type. The branch below uses the previous file's
                    // type, so preferences are reset when moving away from an agdb or scdoc file.
                    if (isImportAgdb || isImportScdoc)
                    {
                        GeometryDataObject geo = context.Project.Bind<GeometryDataObject>(geometryRef);
                        GeometryDataObject.SetDMOrSpaceClaimDefaultProperties(geo, isImportAgdb);
                    }

                    /////////////////////////////////////////////////////////////////////
                    // Check whether we import Scdoc file. If so, set the default Geometry SC
                    // preferences on the Geometry component to avoid error checking failing
                    //due to invalid preference settings
                    /////////////////////////////////////////////////////////////////////
                    else if (isAGDB || isSCDOC)
                    {
                        Addin.SetDefaultPreferencesOnContainer(context, GeometryContainer);
                    }
                    ///////////////////////////////////////////////////////
                    // Reset state because DM has reset the domodel flag
                    // but no data
                    //////////////////////////////////////////////////////
                    Addin.SetState(context, geometryRef, State.Edit, "ObjectState");
                }
                else
                {
                    if (PlugInName != earlierPluginName)
                    {
                        DataModelHelper.SetProperty<string>(context, geometryRef, "PlugInName", PlugInName);
                    }
                }

                // The output is left unset when no file was registered in this call, as happens on
                // reloads with the same path.
                if (null != CreatedFileRef && null != fileRef)
                {
                    CreatedFileRef.Set(fileRef);
                }

                // The refresh decision uses geomSourceType. That value is "" when detection
                // failed, and it is the lowered plug-in name for explicit transfers.
                if (Addin.DoesGeometrySourceRequireRefresh(geomSourceType))
                {
                    Addin.SetState(context, geometryRef, State.Refresh, "State");
                }
                else
                {
                    Addin.SetState(context, geometryRef, State.Synchronized, "State");
                }
            }
            catch (Exception)
            {
            }
        }

        public string AutoCopyDuplicateGeometry(IFullContext context, DataReference geomRef, string geomFilePath)
        {
            //No need to copy/duplicate anything if not in design point mode
            bool isInDesignPointMode = Addin.IsDesignPointFile(context, geomFilePath);

            if (isInDesignPointMode)
            {
                bool isAGDB = Addin.IsGeometryFileAGDB(geomFilePath);
                // For scdoc, the per-point copy is made only in SC add-in mode. Other types keep
                // the original path.
                bool isSCDOC = Addin.IsGeometryFileSCDOC(geomFilePath) && Addin.IsSCInAddinMode(context, geomRef.Container);

                //Duplicate agdb files per DP
                if (isAGDB || isSCDOC)
                {
                    // The extension follows the detected type. Scdoc is checked first, although a
                    // path normally matches only one type.
                    string targetFileExt = isSCDOC? "scdoc": "agdb";
                    //!!! targetFilePath is the same for all DPs... 
                    //Since DMP files under the same project folder, any non-local path will have same path for all DPs
                    //Works okay as long as iteration prefix 'p<i>' is present in file name
                    //Otherwise there will be file sharing violations due to parallel DPs updates when geometry does not refresh

                    string targetFilePath = Addin.ResolveTargetFilePath(context, geomRef.Container, "Geometry",
                                            null, targetFileExt);

                    // When the file already sits at its resolved target, no copy is made.
                    // File.Copy onto the same path would throw.
                    if (targetFilePath != geomFilePath)
                    {
                        // Overwrite is needed because the resolved target path can be the same for
                        // every design point. A copy left by an earlier run must be replaced.
                        File.Copy(geomFilePath, targetFilePath, true);

                        // The design-point source is dropped from the recently used list so that
                        // only the per-point copy is tracked.
                        RecentlyUsedFilesManager.DeleteFile(geomFilePath, "GeometryFileType");

                        return targetFilePath;
                    }
                }
            }

            return geomFilePath;
        }
    }
}
