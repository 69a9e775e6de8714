using System;
using System.IO;
using Melmedex.ICEngine.Commands;
using System.Collections.ObjectModel;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands.Standard;
using System.Collections.Generic;
using Melmedex.ICEngine.GUI;
using Melmedex.UI.Toolkit;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.ICEngine
{
    /// <summary>
    /// Holds one master/slave pairing and an in-memory copy of the slave setup's per-angle state.
    /// Instances are made by CreateUpdaterAsync, which picks the roles from KeyGridSytemType: 0
    /// uses the selected system as both master and slave, 1 makes it the master with PairSystem as
    /// slave, and any other value makes it the slave with PairSystem as master.
    /// </summary>
    public class KeyGridUpdater
    {
        /// <summary>
        /// System whose ICESetupData entity stores the crank-angle lists and dictionaries that
        /// loadData reads and saveData writes; most methods resolve their setup container, work
        /// folders and backups from it.
        /// </summary>
        private DataReference _systemSlave;
        /// <summary>
        /// System whose addin directory holds the KeyGrids folder used by getKeyGridDirectorty,
        /// SaveMSHfile and CopyMSHfile, and whose setup entity receives the properties in
        /// CopyMeshDetailsFromSlaveToMaster.
        /// </summary>
        private DataReference _systemMaster;
        private IProtectedContext _context;
        /// <summary>
        /// Mirrors SelectedCrankAngles; UpdateCrankAngle processes the angles in this list's order
        /// and uses the index to compute progress.
        /// </summary>
        private List<double> _crankAngleList =  new List<double>();
        /// <summary>
        /// Mirrors UnUsedCrankAngles; it is only loaded and saved back, never processed here.
        /// </summary>
        private List<double> _unUsedCrankAngleList =  new List<double>();
        /// <summary>
        /// The per-angle dictionaries below each mirror one setup property and are keyed by the
        /// crank angle as a double, so lookups need the exact same value: 30.0 and 30.000001 are
        /// different keys.
        /// </summary>
        private Dictionary<double, string> _CAToDescription =  new Dictionary<double, string>();
        /// <summary>
        /// Status per angle. Values set or tested in this class are "Not generated", "Geometry
        /// Updated", "Mesh Generated", "Imported", "Geometry Failed" and "Mesh Failed", the last
        /// two also followed by ":" and an exception message.
        /// </summary>
        private Dictionary<double, string> _CAToMeshStatus = new Dictionary<double, string>();
        /// <summary>
        /// Comma-separated zone names with a trailing comma, as built by GetMeshDetails, for
        /// example "fluid,piston,".
        /// </summary>
        private Dictionary<double, string> _CAMeshZoneList = new Dictionary<double, string>();
        /// <summary>
        /// Topology string per angle; comparing it with the default angle's entry decides whether
        /// geometry is regenerated with mode 0 or 1 and which mesh update mode follows.
        /// </summary>
        private Dictionary<double, string> _CAMeshTopoType = new Dictionary<double, string>();
        /// <summary>
        /// Mesh settings string per angle, passed unchanged to Addin.UpdateMeshComponent.
        /// </summary>
        private Dictionary<double, string> _CAToMeshSettings = new Dictionary<double, string>();
        private Dictionary<double, double> _CAToSkewNess = new Dictionary<double, double>();
        /// <summary>
        /// Only nonnegative ids from ICUtility.GetMeshModelerId are kept; a negative id removes the
        /// angle's entry.
        /// </summary>
        private Dictionary<double, int> _CAToModelId = new Dictionary<double, int>();
        private Dictionary<double, double> _CAToNumElement =  new Dictionary<double, double>();
        /// <summary>
        /// File name only, not a path, inside the master's KeyGrids folder, for example
        /// "CA-30-keygrid.msh".
        /// </summary>
        private Dictionary<double, string> _CAToMeshFile =  new Dictionary<double, string>();
        /// <summary>
        /// Static, so it is shared by every instance: set true at the start of UpdateCrankAngle and
        /// false when that method ends; UpdateActive reads it.
        /// </summary>
        internal static bool _isUpdteActive = false;
        private int _id;
        /// <summary>
        /// Static registry from id to instance. The constructor adds each instance, and
        /// clearUpdaters or TriggerUpdateCrankAngleAsync removes it.
        /// </summary>
        internal static Dictionary<int, KeyGridUpdater> _updaterList = new Dictionary<int, KeyGridUpdater>();
        /// <summary>
        /// Incremented once per construction, so ids start at 1 and are not handed out twice even
        /// after an entry is removed.
        /// </summary>
        internal static int _updaterCounter = 0;
        /// <summary>
        /// Optional progress dialog; every use below checks it for null first.
        /// </summary>
        private CrankAngleSelectionDialog _CADialog;
        /// <summary>
        /// Static mesh file name filled by GetCurrentMSHFileName. That method returns early without
        /// writing when a lookup fails, so the value from an earlier call, possibly by another
        /// instance, can remain.
        /// </summary>
        private static string _currentMeshFileName;
        /// <summary>
        /// Mirror of DefaultAngle; loadData refreshes it from the store and SetNewDefault assigns
        /// the new default before saving.
        /// </summary>
        private double _defaultangle;
        /// <summary>
        /// Static reference to the instance running UpdateCrankAngle, null when none is running.
        /// </summary>
        internal static KeyGridUpdater _updaterActive = null;
        /// <summary>
        /// Message text shown by UpdateUIDialog, set before the geometry and mesh steps of each
        /// angle.
        /// </summary>
        private string _updateMessage;
        /// <summary>
        /// Progress handed to the dialog, three units per angle: i*3+1 after the geometry step of
        /// angle index i and (i+1)*3 when that angle is finished.
        /// </summary>
        private int _progressValue;
        /// <summary>
        /// Set through StopUpdate and checked in the UpdateCrankAngle loop after the geometry step
        /// and after each angle; the method clears it on exit.
        /// </summary>
        private bool _stopUpdateFlag;
        /// <summary>
        /// Static holder of the last command started by UpdateCrankAngleAsync; each call replaces
        /// it.
        /// </summary>
        private static ICEUpdateKeyGrid _updateCommand = null;
        /// <summary>
        /// The slave system comes first and the master second. The constructor also registers the
        /// new instance in the static table under a fresh id.
        /// </summary>
        public KeyGridUpdater(DataReference iSystemSlave,DataReference iSystemMaster, IProtectedContext iContext)
        {
            _systemSlave = iSystemSlave;
            _systemMaster = iSystemMaster;
            _context = iContext;
            // Increment before assigning, so the first instance gets id 1 and each new instance
            // gets a key not yet used in _updaterList.
            _updaterCounter++;
            _id = _updaterCounter;
            _updaterList[_id] = this;  
        }

        /// <summary>
        /// Attaches the dialog that receives progress, TopMost toggling and termination calls;
        /// without it those calls are skipped.
        /// </summary>
        public void SetCADialog(CrankAngleSelectionDialog iDialog)
        {
            _CADialog = iDialog;
        }

        /// <summary>
        /// Returns the key under which this instance sits in _updaterList; UpdateCrankAngleAsync
        /// passes the same value as UpdaterId.
        /// </summary>
        public int GetUpdaterId()
        {
            return _id;
        }

        /// <summary>
        /// Resolves the "ICE Solver Setup" container of the master system when lMasterFlag is true,
        /// else of the slave, and returns it with the first "ICESetupData" entity it contains. The
        /// lookup runs under a read lock on that container, and indexing [0] requires at least one
        /// such entity. Almost every method starts here, so the flag decides whose properties and
        /// files are used.
        /// </summary>
        private void GetICESetupDataRefAndDataContainerRef(out DataContainerReference ICESetupDataContainerRef,out DataReference ICESetupDataRef, bool lMasterFlag = false)
        {
            DataReference systemReference;
            if (lMasterFlag)
                systemReference = _systemMaster;
            else
                systemReference = _systemSlave;
            ICESetupDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait((IQueryContext)_context, systemReference, "ICE Solver Setup");
            using (_context.ContainerReadLock(ICESetupDataContainerRef))
            {
                ICESetupDataRef = _context.Project.GetDataReferencesByType(ICESetupDataContainerRef, "ICESetupData")[0];
            }
        }
        /// <summary>
        /// Returns only the slave's setup container; the entity reference is discarded.
        /// </summary>
        public void getSlaveSystemSetupContainer(out DataContainerReference ICESetupDataContainerRef)
        {
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out _, false);
        }
        /// <summary>
        /// Puts the files backed up for iCrankAngle back into the slave's work folders and reloads
        /// mesh settings so the components reflect that angle. It reads
        /// BackupFiles/&lt;angle&gt;/DM and ICE written by SaveGeomfile and
        /// BackupFiles/&lt;angle&gt;/MECH written by SaveMeshDatfile, then the default angle's .msh
        /// from the KeyGrids folder under the slave's addin directory. Both editors are closed
        /// first so no session is open on the files being replaced.
        /// </summary>
        public void RestorGeomMeshFiles(double iCrankAngle)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            Addin.ExitGeometry(ICESetupDataContainerRef,null);
            Addin.ExitMesh(ICESetupDataContainerRef,null);
            Dictionary<double, string> iMeshStatusList = new Dictionary<double, string>();
            iMeshStatusList =(Dictionary<double, string>) GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshStatus");
            // Imported angles return here before any file is copied; the indexer requires
            // iCrankAngle to be a key of CAMeshStatus.
            if (iMeshStatusList[iCrankAngle] == "Imported")
            {
                return;
            }
            DataReference system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            DataContainerReference iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "ICE");
            string iSystemId = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef);
            string iSystemFilePath = Path.Combine(iSystemId, ICESetupDataContainerRef.BaseName);
            var systemWorkDir = _context.Project.FileManager.DesignPointWorkDirectoryName;
            // The addin directory of the slave system; the BackupFiles and KeyGrids folders used
            // below sit inside it.
            string iDirectory = _context.Project.FileManager.GetAddinDirectoryPath(_context.Project.FileManager.DesignPointWorkDirectoryName, iSystemId, Addin.AddinName, true);
            string backupDirName = "BackupFiles";
            string backupFilesDir = Path.Combine(iDirectory, backupDirName);
            // The angle's default string form names the backup folder, so 30.5 gives
            // BackupFiles/30.5/DM. SaveGeomfile and SaveMeshDatfile build the folder name the same
            // way, which is what lets the restore find their files.
            string tempDir = Convert.ToString(iCrankAngle);
            string ICETempDir = Path.Combine(tempDir, "DM");
            backupFilesDir = Path.Combine(iDirectory, backupDirName);
            backupFilesDir = Path.Combine(backupFilesDir, ICETempDir);
            string iPath = "";
            // Makes sure the folder exists before it is listed; for an angle never backed up it is
            // empty and nothing is copied.
            FileManager.CheckOrCreateWorkableDirectory(backupFilesDir, out iPath);
            string _dmiDir = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, iSystemId, "DM", false);
            // Every DM backup file is written to the one name <systemId>.agdb in the DM work
            // folder, so if several files are present the one copied last is what remains.
            string[] lst = FileSystem.GetFilesWithoutError(backupFilesDir);
            foreach (string currfile in lst)
            {
                var items = Path.GetFileName(currfile);
                string _newName = iSystemId + ".agdb";
                string _dm_path = Path.Combine(_dmiDir, _newName);
                FileSystem.CopyFile(currfile, _dm_path, DuplicateFileResolvePolicy.Overwrite);
            }
            // Solver-settings backups go back to the ICE work folder under their own names.
            ICETempDir = Path.Combine(tempDir, "ICE");
            backupFilesDir = Path.Combine(iDirectory, backupDirName);
            backupFilesDir = Path.Combine(backupFilesDir, ICETempDir);
            FileManager.CheckOrCreateWorkableDirectory(backupFilesDir, out iPath);
            string _iDir = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, iSystemId, "ICE", false);
            lst = FileSystem.GetFilesWithoutError(backupFilesDir);
            foreach (string currfile in lst)
            {
                var items = Path.GetFileName(currfile);
                string _newName = items;
                string _i_path = Path.Combine(_iDir, _newName);
                FileSystem.CopyFile(currfile, _i_path, DuplicateFileResolvePolicy.Overwrite);
            }
            ICETempDir = Path.Combine(tempDir, "MECH");
            backupFilesDir = Path.Combine(iDirectory, backupDirName);
            backupFilesDir = Path.Combine(backupFilesDir, ICETempDir);
            FileManager.CheckOrCreateWorkableDirectory(backupFilesDir, out iPath);
            // Mesh databases live in the shared MECH folder rather than a per-system one, the same
            // folder SaveMeshDatfile backs up from.
            string pMeshDir = _context.Project.FileManager.GetActiveGlobalAddinDirectoryPath("MECH");
            _dmiDir = pMeshDir;
            lst = FileSystem.GetFilesWithoutError(backupFilesDir);
            bool foundflag = false;
            // A backup named after this system is preferred and copied under its own name.
            foreach (string currfile in lst)
            {
                var items = Path.GetFileName(currfile);
                if (items == iSystemId + ".mshdb")
                {
                    string _newName = items;
                    string _mesh_path = Path.Combine(_dmiDir, _newName);
                    FileSystem.CopyFile(currfile, _mesh_path, DuplicateFileResolvePolicy.Overwrite);
                    foundflag = true;
                }
            }
            // When no backup carries this system's name, as after CopyMeshDetailsFromSlaveToMaster
            // brought in another system's backup tree, every file in the folder is copied to
            // <systemId>.mshdb and the last one listed wins.
            if (foundflag ==false)
            {
                foreach (string currfile in lst)
                {
                    string _newName = iSystemId + ".mshdb";
                    string _mesh_path = Path.Combine(_dmiDir, _newName);
                    FileSystem.CopyFile(currfile, _mesh_path, DuplicateFileResolvePolicy.Overwrite);
                    foundflag = true;
                }
            }

            backupDirName = "KeyGrids";
            backupFilesDir = Path.Combine(iDirectory, backupDirName);
            FileManager.CheckOrCreateWorkableDirectory(backupFilesDir, out iPath);

            string meshDir = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, iSystemId, "MECH", false);
            Dictionary<double, string> CAMeshFile = new Dictionary<double, string>();
            List<double> iCArray = new List<double>();
            Dictionary<double, string> cAToMeshStatus = new Dictionary<double, string>();
            Dictionary<double, string> cASettingsString = new Dictionary<double, string>();
            Dictionary<double, int> CAModelId = new Dictionary<double, int>();
            // Mesh file, settings and status below are looked up for the stored DefaultAngle, not
            // for iCrankAngle; only the model id uses iCrankAngle.
            double iDefaultCrankAngle = (double)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "DefaultAngle");
            CAMeshFile = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshFile");
            iCArray = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "SelectedCrankAngles");
            cAToMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshStatus");
            cASettingsString = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshSettings");
            CAModelId = (Dictionary<double, int>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAModelId");
            int keyGridSytemType = (int)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "KeyGridSytemType");
            // Type 2 setups skip this step. Otherwise the slave's MECH work folder is emptied of
            // files and subfolders, and the default angle's .msh from KeyGrids is copied in under
            // the name the mesh component currently reports.
            if (CAMeshFile.ContainsKey(iDefaultCrankAngle) && keyGridSytemType!=2)
            {
                DirectoryInfo resultsDir = new DirectoryInfo(meshDir);
                foreach (FileInfo file in resultsDir.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo sub in resultsDir.GetDirectories())
                {
                    sub.Delete(true);
                }
                string srcfile = Path.Combine(backupFilesDir, CAMeshFile[iDefaultCrankAngle]);
                string srcfileName = CAMeshFile[iDefaultCrankAngle];
                // The target name comes from the master's mesh component through the static
                // _currentMeshFileName; if that lookup returns early, the name left by an earlier
                // call is used.
                GetCurrentMSHFileName(ref _currentMeshFileName);
                srcfileName = _currentMeshFileName;
                string screenerPath = Path.Combine(meshDir, srcfileName);

                FileSystem.CopyFile(srcfile, screenerPath, DuplicateFileResolvePolicy.Overwrite);
            }
            string ampSettings = "";
            string modelerString = "";
            // Requires a CAMeshSettings entry for the default angle; the converted string is
            // pushed to the mesh system through SetAMPropertyString.
            ICUtility.convertToAMPSettingString(cASettingsString[iDefaultCrankAngle], out ampSettings, out modelerString, _context);
            SetAMPropertyString(ampSettings);
            // The modeler id is applied only when one was recorded for this angle;
            // UpdateCrankAngle drops the entry when the id it read was negative.
            if(CAModelId.ContainsKey(iCrankAngle))
            {
                ICUtility.SetMeshModelerId(ICESetupDataContainerRef, _context, CAModelId[iCrankAngle]);
            }
            var meshContainers = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "Mesh");
            ReadOnlyCollection<DataReference> _comp_list = GetComponentsForContainerQuery.InvokeAndWait(_context, meshContainers, false);
            // Only the first component of the Mesh container is inspected, and its state is
            // compared with the default angle's stored status.
            State _currstate = GetSystemComponentStateQuery.InvokeAndWait(_context, _comp_list[0]).State;

            // Stored status says meshed but the component is not up to date: mark it UpToDate and
            // stop.
            if ( _currstate != State.UpToDate && cAToMeshStatus[iDefaultCrankAngle] == "Mesh Generated")
            {
                ICEUpdateComponentCell.InvokeAndWait(_context, meshContainers, "UpToDate");
                return;
            }

            // Stored status is anything else and the component is not already NeedsUpdate: mark it
            // Modified. When neither branch applies, the state is left as it is.
            if (_currstate != State.NeedsUpdate && cAToMeshStatus[iDefaultCrankAngle] != "Mesh Generated")
            {
                ICEUpdateComponentCell.InvokeAndWait(_context, meshContainers, "Modified");
            }
        }
        /// <summary>
        /// Copies eleven per-angle properties from the slave setup entity to the master's, then
        /// replaces the master's BackupFiles tree with the slave's. DefaultAngle is not among the
        /// copied properties.
        /// </summary>
        public void CopyMeshDetailsFromSlaveToMaster()
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);

            DataContainerReference ICESetupDataContainerRef2;
            DataReference ICESetupDataRef2;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef2, out ICESetupDataRef2, true);

            List<double> iCArray = new List<double>();
            List<double> iCArray2 = new List<double>();
            Dictionary<double, string> iDescription = new Dictionary<double, string>();
            Dictionary<double, string> cAToMeshStatus = new Dictionary<double, string>();
            Dictionary<double, string> CAToMeshZoneList = new Dictionary<double, string>();
            Dictionary<double, double> CAToMeshSkew = new Dictionary<double, double>();
            Dictionary<double, double> cANumElements = new Dictionary<double, double>();
            Dictionary<double, string> CAMeshFile = new Dictionary<double, string>();

            Dictionary<double, string> CAMeshTopoType = new Dictionary<double, string>();
            Dictionary<double, string> CAMeshSettings = new Dictionary<double, string>();
            Dictionary<double, int> CAModelId = new Dictionary<double, int>();

            iCArray = (List<double>)GetEntityPropertyQuery.InvokeAndWait( ICESetupDataRef, "SelectedCrankAngles");
            iCArray2 = (List<double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "UnUsedCrankAngles");
            iDescription = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CADescription");
            cAToMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait( ICESetupDataRef, "CAMeshStatus");
            CAToMeshZoneList = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAMeshZoneList");
            CAToMeshSkew = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CASkewness");
            CAModelId = (Dictionary<double, int>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAModelId");
            cANumElements = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CANumElements");
            CAMeshFile = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAMeshFile");
            CAMeshTopoType = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAMeshTopoType");
            CAMeshSettings = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAMeshSettings");

            // Writes to the master's entity the values just read from the slave.
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "SelectedCrankAngles", iCArray);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "UnUsedCrankAngles", iCArray2);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "CADescription", iDescription);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "CAMeshStatus", cAToMeshStatus);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "CAMeshZoneList", CAToMeshZoneList);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "CASkewness", CAToMeshSkew);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "CAModelId", CAModelId);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "CANumElements", cANumElements);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "CAMeshFile", CAMeshFile);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "CAMeshTopoType", CAMeshTopoType);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef2, "CAMeshSettings", CAMeshSettings);

            //get backup folders for both slave and master
            string iSystemIDMaster = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef);
            // Here iSystemIDMaster is derived from the slave container and iSystemIDSlave from the
            // master's, so the source folder below belongs to the slave and the destination to the
            // master.
            string iSystemIDSlave = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef2);
            string iSourceDir = _context.Project.FileManager.GetAddinDirectoryPath(_context.Project.FileManager.DesignPointWorkDirectoryName, iSystemIDMaster, Addin.AddinName, true);
            string backupDirName = "BackupFiles";
            string sourceFilesDir = Path.Combine(iSourceDir, backupDirName);
            string iDestiDir = _context.Project.FileManager.GetAddinDirectoryPath(_context.Project.FileManager.DesignPointWorkDirectoryName, iSystemIDSlave, Addin.AddinName, true);
            string destinationDir = Path.Combine(iDestiDir, backupDirName);
            // The destination BackupFiles folder is emptied of files and subfolders first, so no
            // backup for an angle that the source lacks survives the copy.
            DirectoryInfo destiDirinfo = new DirectoryInfo(destinationDir);
            foreach (FileInfo file in destiDirinfo.GetFiles())
            {
                file.Delete();
            }
            foreach (DirectoryInfo sub in destiDirinfo.GetDirectories())
            {
                sub.Delete(true);
            }
            // Copies the slave's whole backup tree into the emptied destination, overwriting
            // duplicates.
            FileSystem.MoveOrCopyDirectory(sourceFilesDir, destinationDir, true, DuplicateFileResolvePolicy.Overwrite);
        }

        /// <summary>
        /// Makes the slave hold the master's current DM, ICE and mesh database files, then records
        /// them as iCrankAngle's key grid and backups. The geometry and mesh editors of both
        /// systems are closed first so none is open while files are replaced.
        /// </summary>
        public void CopyGeomMeshFromMasterToSlave(double iCrankAngle)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);

            DataContainerReference ICESetupDataContainerRef2;
            DataReference ICESetupDataRef2;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef2, out ICESetupDataRef2, true);
            Addin.ExitGeometry(ICESetupDataContainerRef2, null);
            Addin.ExitMesh(ICESetupDataContainerRef2, null);

            Addin.ExitGeometry(ICESetupDataContainerRef, null);
            Addin.ExitMesh(ICESetupDataContainerRef, null);


            //get backup folders for both slave and master
            string iSystemIDMaster = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef);
            // The first argument below, the source, is derived from the master's container and the
            // second, the target, from the slave's.
            string iSystemIDSlave = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef2);
            //copy files from master to slave
            CopyGeomMeshFromSourceToDist(iSystemIDSlave, iSystemIDMaster);
            // With the master's files in place, the slave's .msh, geometry and mesh backups are
            // taken for iCrankAngle in the same order UpdateCrankAngle uses.
            SaveMSHfile(iCrankAngle);
            SaveGeomfile(iCrankAngle);
            SaveMeshDatfile(iCrankAngle);
        }

        /// <summary>
        /// Copies DM and ICE work files from the source system's folders to the target's, replacing
        /// the source system id in each file name with the target id: with ids S1 and S2, "S1.agdb"
        /// becomes "S2.agdb". Files whose names lack the id keep their names. Existing target files
        /// are overwritten.
        /// </summary>
        public void CopyGeomMeshFromSourceToDist(string lSystemIDSource, string lSystemIDTarget)
        {
            string systemWorkDir = _context.Project.FileManager.DesignPointWorkDirectoryName;

            string mDirectory = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, lSystemIDTarget, "DM", false);
            string sDirectory = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, lSystemIDSource, "DM", false);
            string[] lst = FileSystem.GetFilesWithoutError(sDirectory);
            foreach (string items in lst)
            {
                var src_name = Path.GetFileName(items);
                string _newName = src_name.Replace(lSystemIDSource, lSystemIDTarget);
                string _newFile = Path.Combine(mDirectory, _newName);
                FileSystem.CopyFile(items, _newFile, DuplicateFileResolvePolicy.Overwrite);
            }
            mDirectory = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, lSystemIDTarget, "ICE", false);
            sDirectory = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, lSystemIDSource, "ICE", false);
            lst = FileSystem.GetFilesWithoutError(sDirectory);
            foreach (string items in lst)
            {
                var src_name = Path.GetFileName(items);
                string _newName = src_name.Replace(lSystemIDSource, lSystemIDTarget);
                string _newFile = Path.Combine(mDirectory, _newName);
                FileSystem.CopyFile(items, _newFile, DuplicateFileResolvePolicy.Overwrite);
            }
            /*Mesh*/
            string MEHDir = _context.Project.FileManager.GetActiveGlobalAddinDirectoryPath("MECH");
            // The mesh database is in the shared MECH folder and named after the system id, so
            // only <source>.mshdb is copied, to <target>.mshdb, and only when it exists. Replace
            // works on the full path, so the id is swapped wherever it occurs in it.
            string mSourceFile = Path.Combine(MEHDir, lSystemIDSource + ".mshdb");
            string mTargetFile = mSourceFile.Replace(lSystemIDSource, lSystemIDTarget);
            if(FileSystem.DoesFileExist(mSourceFile))
                FileSystem.CopyFile(mSourceFile, mTargetFile, DuplicateFileResolvePolicy.Overwrite);
        }
        /// <summary>
        /// Pushes a mesh settings string to the MechanicalSystemType entity of the slave's Mesh
        /// container. The string is parsed as pairs separated by ';' with '-' between name and
        /// value. The RefSize pair is removed from what goes into ICEngineMeshPanelValues and is
        /// stored separately as a length, so "RefSize-2.5;..." sets RefMeshSize to "2.5 [mm]".
        /// </summary>
        public void SetAMPropertyString(string lMeshString)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);

            DataReference system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            DataContainerReference meshContainers = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "Mesh");
            DataReference mechanicalSystem;
            using (_context.ContainerReadLock(meshContainers))
            {
                // The first MechanicalSystemType entity is read under a read lock; indexing [0]
                // requires one to exist.
                mechanicalSystem = _context.Project.GetDataReferencesByType(meshContainers, "MechanicalSystemType")[0];
            }
            UtilityClass iUtilityObject = new UtilityClass();
            string lUpdatedString = iUtilityObject.DeletePropertyinNameValueString(lMeshString, "RefSize", ';', '-');
            SetEntityPropertyCommand.InvokeAndWait(_context, mechanicalSystem, "ICEngineMeshPanelValues", lUpdatedString);
            Dictionary<string, string> property_values_dict = new Dictionary<string, string>();
            iUtilityObject.createPropertyDictionaryFromString(lMeshString, ref property_values_dict, ';', '-');
            // RefMeshSize is set only for a nonempty string whose parsed pairs include RefSize;
            // otherwise its previous value stays.
            if (!string.IsNullOrEmpty(lMeshString) && property_values_dict.ContainsKey("RefSize"))
            {
                SetEntityPropertyCommand.InvokeAndWait(_context, mechanicalSystem, "RefMeshSize", new Quantity(property_values_dict["RefSize"] + " [mm]"));
            }
            return;

        }

        /// <summary>
        /// Returns only the file-name part of the mesh transfer file's Location, found through the
        /// Mesh container's mechanical mesh file entity and its TransferFile property. The master
        /// system is used unless iMaster is false. When the system, the mesh file entity or the
        /// transfer file is missing, it returns without writing oCurrentMSHFileName, so the caller
        /// keeps whatever value it passed in.
        /// </summary>
        public void GetCurrentMSHFileName(ref string oCurrentMSHFileName, bool iMaster = true)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, iMaster);
            DataReference system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            var iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "ICE");

            DataContainerReference meshContainer = null;
            if (system == null)
            {
                return;
            }
            meshContainer = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "Mesh");

            Output<DataReference> meshFileOutput = new Output<DataReference>();
            ArgumentDictionary meshFileArguments = new ArgumentDictionary { { "Container", meshContainer }, { "DataEntity", meshFileOutput } };
            // The query that fills meshFileOutput is run and awaited only when a Mesh container
            // was found.
            if (meshContainer != null)
            {
                ((IQueryContext)_context).InvokeAsync("Meshing.GetMechanicalMeshFile", meshFileArguments).Wait();
            }
            DataReference lFileData = meshFileOutput.Get();
            if (lFileData == null)
            {
                return;
            }
            DataReference lMeshTransferFile = (DataReference)GetEntityPropertyQuery.InvokeAndWait(_context, lFileData, "TransferFile");
            if (lMeshTransferFile == null)
            {
                return;
            }
            oCurrentMSHFileName = (string)GetEntityPropertyQuery.InvokeAndWait(_context, lMeshTransferFile, "Location");
            // Only the name is kept, so a Location ending in "...\MECH\model.msh" yields
            // "model.msh"; callers match it against file names in a folder listing.
            oCurrentMSHFileName = Path.GetFileName(oCurrentMSHFileName);
        }
        /// <summary>
        /// Stores the default angle's key-grid .msh, but only when GetMeshState reports the mesh as
        /// Updated; otherwise nothing is saved.
        /// </summary>
        public void SaveMSHfileFromEditor()
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            if (GetMeshState() == false)
            {
                return;
            }
            double iAngle = (double)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "DefaultAngle");
            SaveMSHfile(iAngle);
        }
        /// <summary>
        /// Stores the slave's current mesh as CA-&lt;angle&gt;-keygrid.msh in the master's KeyGrids
        /// folder and records that name in the slave's stored CAMeshFile. Angles without a
        /// CAMeshStatus entry are ignored. The result is written straight to the store, so a caller
        /// holding the fields must call loadData afterwards, or its next saveData puts back the old
        /// CAMeshFile.
        /// </summary>
        public void SaveMSHfile(double iCrankAngle)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, true);
            DataContainerReference ICESetupDataContainerRefSlave;
            DataReference ICESetupDataRefSlave;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRefSlave, out ICESetupDataRefSlave, false);
            DataReference system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            var iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "ICE");
            string iSystemId = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRefSlave);
            var systemWorkDir = _context.Project.FileManager.DesignPointWorkDirectoryName;
            string keyGridDirname = "";
            // The KeyGrids folder is resolved from the master system, while the mesh folder and
            // properties below come from the slave.
            getKeyGridDirectorty(ref keyGridDirname);
            string iPath = "";
            FileManager.CheckOrCreateWorkableDirectory(keyGridDirname, out iPath);
            Dictionary<double, string> CAMeshStatus = new Dictionary<double, string>();
            CAMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRefSlave, "CAMeshStatus");
            if (CAMeshStatus.ContainsKey(iCrankAngle) == false)
            {
                return;
            }
            string meshDir = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, iSystemId, "MECH", false);
            string[] lst = FileSystem.GetFilesWithoutError(meshDir);
            Dictionary<double, string> CAMeshFile = new Dictionary<double, string>();
            CAMeshFile = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRefSlave, "CAMeshFile");
            string cAngle = "CA";
            
            int keyGridSytemType = (int)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRefSlave, "KeyGridSytemType");
            // The mesh tool exports the file when the slave's MECH work folder is empty or the
            // setup is type 2. Angle 30.5 gives "CA-30.5-keygrid.msh", using the angle's default
            // ToString.
            if (lst.Length == 0 || keyGridSytemType==2)
            {
                string iFilePath = cAngle + "-" + iCrankAngle.ToString() + "-" + "keygrid.msh";
                string _newFile = Path.Combine(keyGridDirname, iFilePath);
                ExportMSHfile(_newFile);
                CAMeshFile[iCrankAngle] = iFilePath;
                SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRefSlave, "CAMeshFile", CAMeshFile);
                return;
            }
            // Otherwise the slave's current mesh file name is looked up and only a file with
            // exactly that name is copied. When none matches, CAMeshFile keeps its earlier entry
            // and is still written back.
            GetCurrentMSHFileName(ref _currentMeshFileName,false);
            foreach (string currfile in lst)
            {
                if (_currentMeshFileName == Path.GetFileName(currfile))
                {
                    string _currfilename = Path.GetFileName(currfile);
                    string _newName = "CA" + "-" + iCrankAngle+"-keygrid.msh";
                    string _newFile = Path.Combine(keyGridDirname, _newName);
                    CAMeshFile[iCrankAngle] = _newName;
                    FileSystem.CopyFile(currfile, _newFile, DuplicateFileResolvePolicy.Overwrite);
                }
            }
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRefSlave, "CAMeshFile", CAMeshFile);
        }

        /// <summary>
        /// Sends a script line to the slave's mesh component asking it to export the mesh to
        /// iFilePath. The path goes inside a quoted literal of that script, so backslashes are
        /// doubled, then double slashes doubled, then quotes escaped: C:\k\a.msh becomes
        /// C:\\k\\a.msh. An empty path sends nothing.
        /// </summary>
        public void ExportMSHfile(string iFilePath)
        {
            iFilePath = iFilePath.Replace("\\", "\\\\");
            iFilePath= iFilePath.Replace("//", "////");
            if(iFilePath=="")
            {
                return;
            }
            string cmd = "";
            cmd = ICUtility.lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.ExportMSHFile(\"" + iFilePath.Replace("\"", "\\\"") + "\");";
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef,false);

            ICESendCommandToMesh.InvokeAndWait(_context, ICESetupDataContainerRef, cmd);
        }

        /// <summary>
        /// Backs up the slave's geometry for one angle: every file in its DM work folder goes to
        /// BackupFiles/&lt;angle&gt;/DM, and from the ICE work folder only files whose names
        /// contain icSolverSettings go to BackupFiles/&lt;angle&gt;/ICE. RestorGeomMeshFiles copies
        /// both folders back. Existing copies are overwritten, but files already in the backup
        /// folders are never removed.
        /// </summary>
        public void SaveGeomfile(double iCrankAngle)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            DataReference system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            var iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "ICE");
            string iSystemId = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef);
            string iSystemFilePath = Path.Combine(iSystemId, ICESetupDataContainerRef.BaseName);
            var systemWorkDir = _context.Project.FileManager.DesignPointWorkDirectoryName;
            string backupDirName = "BackupFiles";
            string iDirectory = _context.Project.FileManager.GetAddinDirectoryPath(_context.Project.FileManager.DesignPointWorkDirectoryName, iSystemId, Addin.AddinName, true);
            string backupFilesDir = Path.Combine(iDirectory, backupDirName);

            string tempDir = Convert.ToString(iCrankAngle);
            tempDir = Path.Combine(tempDir, "DM");
            backupFilesDir = Path.Combine(iDirectory, backupDirName);
            backupFilesDir = Path.Combine(backupFilesDir, tempDir);
            string iPath = "";
            FileManager.CheckOrCreateWorkableDirectory(backupFilesDir, out iPath);
            string _iDir = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, iSystemId, "DM",false);
            string[] lst = FileSystem.GetFilesWithoutError(_iDir);
            foreach (string currfile in lst)
            {
                var items = Path.GetFileName(currfile);
                string _newName = items;
                string _i_path = Path.Combine(backupFilesDir, _newName);
                FileSystem.CopyFile(currfile, _i_path, DuplicateFileResolvePolicy.Overwrite);
            }
            backupFilesDir = Path.Combine(iDirectory, backupDirName);
            tempDir = Convert.ToString(iCrankAngle);
            tempDir = Path.Combine(tempDir, "ICE");
            backupFilesDir = Path.Combine(backupFilesDir, tempDir);
            FileManager.CheckOrCreateWorkableDirectory(backupFilesDir, out iPath);
            _iDir = _context.Project.FileManager.GetAddinDirectoryPath(systemWorkDir, iSystemId, "ICE", false);
            lst = FileSystem.GetFilesWithoutError(_iDir);
            foreach (string currfile in lst)
            {
                var items = Path.GetFileName(currfile);
                string _newName = items;
                string _i_path = Path.Combine(backupFilesDir, _newName);
                // The name test is a substring match, so any ICE file whose name contains
                // icSolverSettings is included.
                if(items.Contains("icSolverSettings"))
                {
                    FileSystem.CopyFile(currfile, _i_path, DuplicateFileResolvePolicy.Overwrite);
                }
            }
        }

        /// <summary>
        /// Backs up &lt;slaveId&gt;.mshdb from the shared MECH folder to
        /// BackupFiles/&lt;angle&gt;/MECH. Other files there are ignored, and nothing is copied
        /// when that file does not exist.
        /// </summary>
        public void SaveMeshDatfile(double iCrankAngle)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            DataReference system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            string iSystemId = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef);
            var iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "ICE");
            string iSystemFilePath = Path.Combine(iSystemId, ICESetupDataContainerRef.BaseName);
            var systemWorkDir = _context.Project.FileManager.DesignPointWorkDirectoryName;
            string meshDir = _context.Project.FileManager.GetActiveGlobalAddinDirectoryPath("MECH");
            string backupDirName = "BackupFiles";
            string iDirectory = _context.Project.FileManager.GetAddinDirectoryPath(_context.Project.FileManager.DesignPointWorkDirectoryName, iSystemId, Addin.AddinName, true);
            string backupFilesDir = Path.Combine(iDirectory, backupDirName);

            string tempDir = Convert.ToString(iCrankAngle);
            tempDir = Path.Combine(tempDir, "MECH");
            backupFilesDir = Path.Combine(iDirectory, backupDirName);
            backupFilesDir = Path.Combine(backupFilesDir, tempDir);
            string iPath = "";
            FileManager.CheckOrCreateWorkableDirectory(backupFilesDir, out iPath);
            string[] lst = FileSystem.GetFilesWithoutError(meshDir);
            foreach (string currfile in lst)
            {
                var items = Path.GetFileName(currfile);
                if (items == iSystemId + ".mshdb")
                {
                    string _newName = items;
                    string _i_path = Path.Combine(backupFilesDir, _newName);
                    FileSystem.CopyFile(currfile, _i_path, DuplicateFileResolvePolicy.Overwrite);
                }
            }
        }
        /// <summary>
        /// True only when the slave system resolves and its Geometry component reports UpToDate;
        /// any other state, or no system, gives false.
        /// </summary>
        public bool GetGeomState()
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            DataReference system = null;
            DataReference geom = null;

            system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            if (system != null)
                geom = GetComponentQuery.InvokeAndWait(_context, system, "Geometry");
            else
                return false;
            State dataOutdatedSate = GetComponentStateQuery.InvokeAndWait(_context, geom).State;
            if (dataOutdatedSate == State.UpToDate)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Has the mesh tool write its mesh state to icetempMeshDetails.txt in the ICETempFiles
        /// folder, then reads it back. The result is true only when the first line is MeshStatus
        /// and the second, trimmed, is Updated. An empty first line, any other header or no second
        /// line gives false. GetMeshDetails reuses the same file, so each call replaces what the
        /// other wrote.
        /// </summary>
        public bool GetMeshState()
        {
            string filePath = "";
            getDataSavingLocationPath(ref filePath);
            filePath = Path.Combine(filePath, @"icetempMeshDetails.txt");
            //save mesh state to file via journal command
            filePath = filePath.Replace("\\", "\\\\");
            filePath = filePath.Replace("//", "////");
            if (filePath == "")
            {
                return false;
            }

            string cmd = "";
            cmd = ICUtility.lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.getMeshState(\"" + filePath.Replace("\"", "\\\"") + "\");";
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            ICESendCommandToMesh.InvokeAndWait(_context, ICESetupDataContainerRef, cmd);

         
            // The file is opened right after InvokeAndWait returns, so the command must have
            // finished writing it by then.
            using (StreamReader sr = new StreamReader(filePath))
            {
                string line = sr.ReadLine();
                if (string.IsNullOrEmpty(line))
                {
                    return false;
                }
                if (line.Trim() != "MeshStatus")
                {
                    return false;
                }
                string status = (sr.ReadLine() ?? "").Trim();
                sr.Close();
                if (status == "Updated")
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the slave's addin directory joined with ICETempFiles, creating that folder if
        /// needed; the mesh state, details and named-selection files are exchanged there.
        /// </summary>
        public void getDataSavingLocationPath(ref string path)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            DataReference system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            var iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "ICE");
            string iSystemId = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef);
            string iSystemFilePath = Path.Combine(iSystemId, ICESetupDataContainerRef.BaseName);
            var systemWorkDir = _context.Project.FileManager.DesignPointWorkDirectoryName;
            string iDirectory = _context.Project.FileManager.GetAddinDirectoryPath(_context.Project.FileManager.DesignPointWorkDirectoryName, iSystemId, Addin.AddinName, true);
            string dataDirname = "ICETempFiles";
            path = Path.Combine(iDirectory, dataDirname);
            string iPath = "";
            FileManager.CheckOrCreateWorkableDirectory(path, out iPath);
        }

        /// <summary>
        /// Has the mesh tool write mesh statistics to icetempMeshDetails.txt as a MeshData header,
        /// a skewness line and an element-count line, then collects volume named selections through
        /// GetNSList(2). iSkewness is zeroed on entry, but iNelements and iZoneList are set only
        /// when the header matches. The zones are joined with a trailing comma, so ["fluid",
        /// "piston"] gives "fluid,piston,".
        /// </summary>
        public void GetMeshDetails(ref double iSkewness,ref double iNelements,ref string iZoneList)
        {
            string filePath = "";
            iSkewness = 0;
            getDataSavingLocationPath(ref filePath);
            filePath = Path.Combine(filePath, @"icetempMeshDetails.txt");
            //save mesh state to file via journal command
            filePath = filePath.Replace("\\", "\\\\");
            filePath = filePath.Replace("//", "////");
            if (filePath == "")
            {
                return;
            }

            string cmd = "";
            cmd = ICUtility.lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.getMeshDetails(\"" + filePath.Replace("\"", "\\\"") + "\");";
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);

            ICESendCommandToMesh.InvokeAndWait(_context, ICESetupDataContainerRef, cmd);

            using (StreamReader sr = new StreamReader(filePath))
            {
                string line = sr.ReadLine();
                if (string.IsNullOrEmpty(line))
                {
                    return;
                }
                if (line.Trim() != "MeshData")
                {
                    return;
                }
                iSkewness = ICUtility.ConvertToDblICE( sr.ReadLine());
                iNelements = ICUtility.ConvertToDblICE(sr.ReadLine());
                List<string> zoneList = new List<string>();
                // GetNSList sends a second mesh command and reads a separate file, icetempNS.txt,
                // while this file is still open.
                zoneList = GetNSList(2);
                iZoneList = ""; 
                for (int _index = 0; _index < zoneList.Count; _index++)
                {
                    iZoneList = iZoneList + zoneList[_index] + ",";
                }

            }
        }
        /// <summary>
        /// Has the mesh tool write named selections of one kind to icetempNS.txt and returns the
        /// lines after the first, each trimmed. Option 1 asks for ns_surface, 2 for ns_volume and 0
        /// for ns_all. The first line is read as a header and dropped; if it is an empty string, or
        /// the file is empty, the list comes back empty.
        /// </summary>
        public List<string> GetNSList(int Option)
        {
            List<string> NSLIst = new List<string>();
            string filePath = "";
            getDataSavingLocationPath(ref filePath);
            filePath = Path.Combine(filePath, @"icetempNS.txt");
            //save named selections to file via journal command
            filePath = filePath.Replace("\\", "\\\\");
            filePath = filePath.Replace("//", "////");
            if (filePath == "")
            {
                return NSLIst;
            }

            // The same escaped path is embedded in the command and then opened by the StreamReader
            // below.
            string scriptFilePath = filePath.Replace("\"", "\\\"");
            string cmd = "";
            if (Option == 1)//ns_surface
            {
                cmd = ICUtility.lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.getNSList(\"ns_surface\",\"" + scriptFilePath + "\");";
            }
            else if (Option == 2) //ns_volume
            {
                cmd = ICUtility.lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.getNSList(\"ns_volume\",\"" + scriptFilePath + "\");";
            }
            else if (Option == 0) //ns_all
            {
                cmd = ICUtility.lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.getNSList(\"ns_all\",\"" + scriptFilePath + "\");";
            }
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            ICESendCommandToMesh.InvokeAndWait(_context, ICESetupDataContainerRef, cmd);
            using (StreamReader sr = new StreamReader(filePath))
            {
                string line = sr.ReadLine();
                if (line == "")
                {
                    return NSLIst;
                }
                while ((line = sr.ReadLine()) != null)
                {
                    NSLIst.Add(line.Trim());
                }
            }
            return NSLIst;
        }
        /// <summary>
        /// Imports an existing .msh as the key grid for iCrankAngle. The file at iFilePath is
        /// copied into the master's KeyGrids folder as CA-&lt;angle&gt;-keygrid.msh, overwriting
        /// any earlier one, and the name is recorded in the slave's CAMeshFile before keygrid.txt
        /// is rewritten. The source file's own name is not kept.
        /// </summary>
        public void CopyMSHfile(double iCrankAngle, string iFilePath)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, true);
            DataContainerReference ICESetupDataContainerRefSlave;
            DataReference ICESetupDataRefSlave;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRefSlave, out ICESetupDataRefSlave, false);
            DataReference system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            var iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "ICE");
            string iSystemId = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef);
            string keyGridDirname = "KeyGrids";
            string iDirectory = _context.Project.FileManager.GetAddinDirectoryPath(_context.Project.FileManager.DesignPointWorkDirectoryName, iSystemId, Addin.AddinName, true);
            keyGridDirname = System.IO.Path.Combine(iDirectory, keyGridDirname);
            string iPath = "";
            FileManager.CheckOrCreateWorkableDirectory(keyGridDirname, out iPath);
            Dictionary<double, string> CAMeshFile = new Dictionary<double, string>();
            CAMeshFile = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRefSlave, "CAMeshFile");
            string cAngle = "CA";
            string sFileName = Path.GetFileName(iFilePath);
            string _newName = cAngle + "-" + iCrankAngle + "-keygrid.msh";
            string _newFile = Path.Combine(keyGridDirname, _newName);
            CAMeshFile[iCrankAngle] = _newName;
            FileSystem.CopyFile(iFilePath, _newFile, DuplicateFileResolvePolicy.Overwrite);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRefSlave, "CAMeshFile", CAMeshFile);
            WriteMeshInfoFile();
        }
        /// <summary>
        /// Rewrites keygrid.txt in the master's KeyGrids folder as a parenthesised list with one
        /// row per qualifying selected angle. The rows come from the slave's stored properties, not
        /// the instance fields, so saveData must run first for field changes to appear. A row reads
        /// ((ser-no 1) (angle 30) (mesh-file "CA-30-keygrid.msh") (zone-list (fluid piston))).
        /// StreamWriter replaces any earlier file.
        /// </summary>
        public void WriteMeshInfoFile()
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            string keyGridDirname = "";
            getKeyGridDirectorty(ref keyGridDirname);
            int keyGridSytemType = (int)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "KeyGridSytemType");
            string[] lst = FileSystem.GetFilesWithoutError(keyGridDirname);
            string keyGridInfoFile = "keygrid.txt";
            keyGridInfoFile = Path.Combine(keyGridDirname, keyGridInfoFile);
            double iDefaultCrankAngle = (double)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "DefaultAngle");
            using (StreamWriter sw = new StreamWriter(keyGridInfoFile))
            {
                sw.WriteLine("(");
                List<double> Members = new List<double>();
                Dictionary<double, string> CAMeshStatus = new Dictionary<double, string>();
                Dictionary<double, string> CAZoneList = new Dictionary<double, string>();
                Dictionary<double, string> CAMeshFile = new Dictionary<double, string>();
                CAMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshStatus");
                CAZoneList = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshZoneList");
                Members = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "SelectedCrankAngles");
                CAMeshFile = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshFile");
                int serNo = 1;
                for (int _index = 0; _index < Members.Count; _index++)
                {
                    // With type 0, only angles that have both a status and a mesh file and are
                    // Mesh Generated or Imported get a row; any other type writes every selected
                    // angle. ser-no counts written rows, so angles 0, 30 and 60 with 30 left out
                    // get ser-no 1 and 2.
                    if (keyGridSytemType != 0 || (CAMeshStatus.ContainsKey(Members[_index]) && CAMeshFile.ContainsKey(Members[_index]) && (CAMeshStatus[Members[_index]] == "Mesh Generated" || CAMeshStatus[Members[_index]] == "Imported") ))
                    {
                        string currZoneList = "";
                        // Zones are listed only for Mesh Generated angles. The stored
                        // "fluid,piston," splits into fluid, piston and an empty last item;
                        // joining with spaces and trimming gives "fluid piston".
                        if (CAMeshStatus[Members[_index]] == "Mesh Generated")
                        {
                            if (CAZoneList.ContainsKey(Members[_index]))
                            {
                                var currList = CAZoneList[Members[_index]].Split(',');
                                for (int k = 0; k < currList.Length; k++)
                                {
                                    currZoneList = currZoneList + currList[k] + " ";
                                }
                            }
                            currZoneList = String.Format("{0}", currZoneList.Trim());
                        }
                        // Without a CAMeshFile entry the name falls back to the
                        // CA-<angle>-keygrid.msh pattern that SaveMSHfile and CopyMSHfile use.
                        string ccAngle = "CA-" + Members[_index].ToString() + "-keygrid.msh";
                        if (CAMeshFile.ContainsKey(Members[_index]))
                        {
                            ccAngle = CAMeshFile[Members[_index]];
                        }
                        // The file name is wrapped in double quotes in the row, while the angle
                        // and zone names are written bare.
                        ccAngle = String.Format("\"{0}\"", ccAngle);
                        string stringToBeWritten = String.Format("((ser-no {0}) (angle {1}) (mesh-file {2}) (zone-list ({3})))", serNo.ToString(), Members[_index].ToString(), ccAngle, currZoneList);
                        sw.WriteLine(stringToBeWritten);
                        serNo++;
                    }
                }
                sw.WriteLine(")");
            }
        }

        /// <summary>
        /// Returns the KeyGrids folder under the master system's addin directory, creating it if
        /// needed.
        /// </summary>
        public void getKeyGridDirectorty(ref string oPath)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, true);
            DataReference system = Addin.GetSystemReferenceFromContainerReference(_context, ICESetupDataContainerRef);
            var iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(_context, system, "ICE");
            string iSystemId = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_context, ICESetupDataContainerRef);
            string iSystemFilePath = Path.Combine(iSystemId, ICESetupDataContainerRef.BaseName);
            var systemWorkDir = _context.Project.FileManager.DesignPointWorkDirectoryName;
            string iDirectory = _context.Project.FileManager.GetAddinDirectoryPath(_context.Project.FileManager.DesignPointWorkDirectoryName, iSystemId, Addin.AddinName, true);
            string keyGridDirname = "KeyGrids";
            string keyGridDir = System.IO.Path.Combine(iDirectory, keyGridDirname);
            string iPath = "";
            FileManager.CheckOrCreateWorkableDirectory(keyGridDir, out iPath);
            oPath = keyGridDir;
        }

        /// <summary>
        /// Reads the slave setup's ICResetMeshOnFailure flag; UpdateCrankAngle uses it to choose
        /// mesh update mode 0 or 2.
        /// </summary>
        public bool resetOnMeshFail()
        {
            bool oResetOnMeshFail = false;
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            oResetOnMeshFail = (bool) GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "ICResetMeshOnFailure");
            return oResetOnMeshFail;
        }

        /// <summary>
        /// Runs UpdateCrankAngle in async mode on the updater registered under id, then unregisters
        /// it. An id not in the table does nothing, so a second trigger for the same id is ignored.
        /// </summary>
        internal static void TriggerUpdateCrankAngleAsync(int id)
        {
            if(_updaterList.ContainsKey(id))
            {
                _updaterList[id].UpdateCrankAngle(true);
                clearUpdaters(id);
            }
        }
        /// <summary>
        /// Starts an ICEUpdateKeyGrid command on the slave setup container without waiting. The
        /// command carries _id, the key this instance was registered under in _updaterList, which
        /// TriggerUpdateCrankAngleAsync looks up.
        /// </summary>
        public void UpdateCrankAngleAsync()
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            _updateCommand = new ICEUpdateKeyGrid();
            _updateCommand.Container = ICESetupDataContainerRef;
            _updateCommand.UpdaterId = _id;
            CommandAsyncResult cmdResult = _context.InvokeAsync(_updateCommand);
            // The attached completion handler has an empty body.
            cmdResult.OnCompletion += update_geom_completion;
        }
        
        internal static void update_geom_completion(CommandAsyncResult sender, CommandCompletionEventArgs eventArgs)
        {
        }
        
        /// <summary>
        /// Generates geometry and then mesh for each selected angle not yet done, one angle at a
        /// time, on the slave system. Each angle starts from the default angle's restored files.
        /// Its status moves through Geometry Updated to Mesh Generated or to a Geometry or Mesh
        /// Failed entry, and after each angle its files are backed up and keygrid.txt is rewritten,
        /// so a stop or failure keeps the angles already finished. iFlagASync only affects
        /// resetting the cursor.
        /// </summary>
        public void UpdateCrankAngle(bool iFlagASync =false)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            // Set before any work so UpdateActive and _updaterActive show a run in progress; they
            // are cleared on both normal exits.
            _isUpdteActive = true;
            _updaterActive = this;
            // The check below must see the stored statuses, not values left in the fields by an
            // earlier call.
            loadData();
            bool allMeshGenerated = true;
            // Nothing to do when every selected angle is Mesh Generated or Imported: the dialog is
            // closed and the flags cleared just as at the normal end. Each selected angle needs a
            // status entry for the indexer.
            for (int _crankIterator = 0; _crankIterator < _crankAngleList.Count; _crankIterator++)
            {
                if (_CAToMeshStatus[_crankAngleList[_crankIterator]] != "Mesh Generated" && _CAToMeshStatus[_crankAngleList[_crankIterator]] != "Imported")
                {
                    allMeshGenerated = false;
                    break;
                }
            }
            if(allMeshGenerated ==true )
            {
                if (_CADialog != null)
                    _CADialog.TerminateUpdation();
                _isUpdteActive = false;
                _stopUpdateFlag = false;
                _updaterActive = null;
                return;
            }
            
            // Outside test-bench runs and not on Linux, the user is told the editors must be
            // closed when both are open. The dialog's TopMost is dropped so the message box can
            // appear above it and restored afterwards; the editors are closed on the next lines in
            // every case.
            if (Addin.isTestBench() == false && (ICUtility.isGeomAndMeshAreOpen(ICESetupDataContainerRef, _context)==true) && ICUtility.IsLinux ==false )
            {
                if (_CADialog != null)
                    _CADialog.TopMost = false;
                Melmedex.UI.Toolkit.MessageBox.Show("For updating crank angle, geometry and mesh editors need to be closed.");
                if (_CADialog != null)
                    _CADialog.TopMost = true;
            }
            Addin.ExitGeometry(ICESetupDataContainerRef,null);
            Addin.ExitMesh(ICESetupDataContainerRef,null);
            // The default angle's files are backed up before any angle is regenerated, so
            // RestorGeomMeshFiles can bring them back. saveData runs first so the store holds the
            // fields, and loadData after SaveMSHfile picks up the CAMeshFile entry that method
            // wrote, which a later saveData would otherwise overwrite with the old field.
            saveData();
            SaveMSHfile(_defaultangle);
            loadData();
            SaveGeomfile(_defaultangle);
            SaveMeshDatfile(_defaultangle);
            loadData();
            // keygrid.txt is rewritten from the just-stored state before the first angle is
            // touched.
            WriteMeshInfoFile();
            // Progress restarts at zero for this run; the loop raises it by three per angle.
            _progressValue = 0;
            if (iFlagASync == true && ICUtility.IsLinux == false)
            {
                Melmedex.UI.Toolkit.Cursor.Current = Melmedex.UI.Toolkit.Cursors.Default;
            }
            ICUtility.FocusCADialog(null);
            for (int _crankIterator = 0; _crankIterator < _crankAngleList.Count; _crankIterator++)
            {
                int geomMeshState = 0;
                // Angles already generated, imported or marked Mesh Failed are skipped. Angles whose status
                // starts with Geometry Failed are retried on each run.
                if (_CAToMeshStatus[_crankAngleList[_crankIterator]] == "Mesh Generated" || _CAToMeshStatus[_crankAngleList[_crankIterator]] == "Imported" || _CAToMeshStatus[_crankAngleList[_crankIterator]].Contains("Mesh Failed") == true)
                {
                    continue;
                }
                // When the default angle is meshed, its files are restored before every angle, so
                // each angle starts from the default's geometry and mesh rather than from the
                // angle processed before it.
                if (_CAToMeshStatus[_defaultangle] == "Mesh Generated")
                {
                    RestorGeomMeshFiles(_defaultangle);
                }
                try
                {
                    // F2 shows two decimals, so angle 30 appears as "30.00".
                    _updateMessage = "Updating geometry at " + _crankAngleList[_crankIterator].ToString("F2");
                    // Stored properties are brought up to date before the dialog refresh, which
                    // receives the setup entity.
                    saveData();
                    UpdateUIDialog();
                    bool regenState = new bool();
                    // The last argument is 0 when this angle's topology matches the default's by
                    // ICUtility.isTopoEqaul and 1 otherwise; the returned flag later chooses the
                    // mesh update mode.
                    if (ICUtility.isTopoEqaul(_CAMeshTopoType[_defaultangle], _CAMeshTopoType[_crankAngleList[_crankIterator]]))
                    {
                        regenState = ICESendCAUpdateCommnadToGeom.InvokeAndWait(CurrentContext.AsCommandContext, ICESetupDataContainerRef, _crankAngleList[_crankIterator], _CAMeshTopoType[_crankAngleList[_crankIterator]], 0);
                    }
                    else
                    {
                        regenState = ICESendCAUpdateCommnadToGeom.InvokeAndWait(CurrentContext.AsCommandContext, ICESetupDataContainerRef, _crankAngleList[_crankIterator], _CAMeshTopoType[_crankAngleList[_crankIterator]],1);
                    }
                    // A Geometry component that is not UpToDate throws here, and the catch below,
                    // with geomMeshState still 0, records "Geometry Failed:Geometry Failed".
                    if (GetGeomState() == false)
                    {
                        throw new Exception("Geometry Failed");
                    }
                    else
                        _CAToMeshStatus[_crankAngleList[_crankIterator]] = "Geometry Updated";
                    _updateMessage = "Updating mesh at " + _crankAngleList[_crankIterator].ToString("F2");
                    Addin.ExitGeometry(ICESetupDataContainerRef, _context);
                    // The geometry backup is taken with the editor closed before and after, the
                    // same pattern used around every backup in this loop.
                    SaveGeomfile(_crankAngleList[_crankIterator]);
                    Addin.ExitGeometry(ICESetupDataContainerRef, _context);
                    saveData();
                    /**** Update Mesh Starts****/

                    _progressValue = _crankIterator * 3 + 1;
                    UpdateUIDialog();
                    // A stop requested during the geometry step ends the loop here, leaving this
                    // angle at Geometry Updated; the default angle's files are still restored
                    // after the loop.
                    if(_stopUpdateFlag)
                    {
                        break;
                    }
                    // From here on an exception is recorded as a mesh failure rather than a
                    // geometry failure.
                    geomMeshState = 1;
                    string meshSettings = _CAToMeshSettings[_crankAngleList[_crankIterator]];
                    // Same topology with regenState false updates the mesh with mode 0 when
                    // ICResetMeshOnFailure is set and mode 2 otherwise. A changed topology, or
                    // regenState true, uses mode 1 and publishes a message naming which of the two
                    // cases applied.
                    if(ICUtility.isTopoEqaul(_CAMeshTopoType[_defaultangle],_CAMeshTopoType[_crankAngleList[_crankIterator]]) == true && regenState==false)
                    {
                        if(resetOnMeshFail() == true)
                        {
                            Addin.UpdateMeshComponent(ICESetupDataContainerRef, meshSettings, 0, _crankAngleList[_crankIterator]);
                        }
                        else
                        {
                            Addin.UpdateMeshComponent(ICESetupDataContainerRef, meshSettings, 2, _crankAngleList[_crankIterator]);
                        }
                    }
                    else
                    {
                        string iMessage;
                        if (ICUtility.isTopoEqaul(_CAMeshTopoType[_defaultangle], _CAMeshTopoType[_crankAngleList[_crankIterator]]) == false)
                        {
                             iMessage = "Resetting Mesh at " + _crankAngleList[_crankIterator].ToString("F2") + ". Change in topology.";
                             ICUtility.PublishFrameworkMessage(ICESetupDataContainerRef, iMessage, _context);
                        }
                        else
                        {
                             iMessage = "Resetting Mesh at " + _crankAngleList[_crankIterator].ToString("F2") + ".\n Geometry redecomposed as regeneration failed.";
                            ICUtility.PublishFrameworkMessage(ICESetupDataContainerRef, iMessage, _context);
                        }
                        Addin.UpdateMeshComponent(ICESetupDataContainerRef, meshSettings, 1, _crankAngleList[_crankIterator]);
                    }

                    // A mesh tool state other than Updated throws, and the catch below records
                    // "Mesh Failed:Mesh Failed".
                    if (GetMeshState() == false)
                    {
                        throw new Exception("Mesh Failed");
                    }
                    else
                        _CAToMeshStatus[_crankAngleList[_crankIterator]] = "Mesh Generated";
                    /*Get mesh details*/
                    double iSkewness = 0;
                    double iNumElements = 0;
                    string iZoneList = "";
                    // Skewness, element count and zone list of the new mesh are kept per angle in
                    // the fields; saveData below stores them.
                    GetMeshDetails(ref iSkewness, ref iNumElements, ref iZoneList);
                    _CAToSkewNess[_crankAngleList[_crankIterator]] = iSkewness;
                    _CAToNumElement[_crankAngleList[_crankIterator]] = iNumElements;
                    _CAMeshZoneList[_crankAngleList[_crankIterator]] = iZoneList;
                    /*get model id*/
                    int ModelId = ICUtility.GetMeshModelerId(ICESetupDataContainerRef,_context);
                    if (ModelId >= 0)
                    {
                        _CAToModelId[_crankAngleList[_crankIterator]] = ModelId;
                    }
                    else
                    {
                        if(_CAToModelId.ContainsKey(_crankAngleList[_crankIterator]) == true)
                        {
                            _CAToModelId.Remove(_crankAngleList[_crankIterator]);
                        }
                    }
                    // Status and statistics are stored before the file backups, because
                    // SaveMSHfile reads CAMeshStatus from the store and returns early for an angle
                    // without an entry.
                    saveData();
                    /**** Update Mesh Ends****/
                    /****Save Files starts****/
                    Addin.ExitMesh(ICESetupDataContainerRef,null);
                    /* Save mesh .dat file*/
                    SaveMeshDatfile(_crankAngleList[_crankIterator]);
                    Addin.ExitMesh(ICESetupDataContainerRef,null);
                    SaveMSHfile(_crankAngleList[_crankIterator]);
                    // Pulls in the CAMeshFile entry that SaveMSHfile just stored, so the saveData
                    // two lines below writes it back rather than the old field.
                    loadData();
                    // End mark for this angle: index 2 gives 9.
                    _progressValue = (_crankIterator + 1) * 3;
                    UpdateUIDialog();
                    saveData();
                    WriteMeshInfoFile();
                    /**** Save Files ends****/
                    if (_stopUpdateFlag)
                        break;
                    continue;
                }
                catch(Exception ex)
                {
                    // A failure is recorded for this angle only and the loop continues.
                    // geomMeshState tells whether it happened after the geometry step; the status
                    // gets the exception text after the prefix, the matching backups are still
                    // taken, and the model id is refreshed as on success.
                    if (geomMeshState == 1)
                    {
                        _CAToMeshStatus[_crankAngleList[_crankIterator]] = "Mesh Failed:" + ex.Message;
                        saveData();
                        Addin.ExitMesh(ICESetupDataContainerRef, null);
                        SaveMeshDatfile(_crankAngleList[_crankIterator]);
                        Addin.ExitMesh(ICESetupDataContainerRef, null);
                        SaveMSHfile(_crankAngleList[_crankIterator]);
                        loadData();
                    }
                    else
                    {
                        _CAToMeshStatus[_crankAngleList[_crankIterator]] = "Geometry Failed:" + ex.Message;
                        saveData();
                        Addin.ExitGeometry(ICESetupDataContainerRef, null);
                        SaveGeomfile(_crankAngleList[_crankIterator]);
                        Addin.ExitGeometry(ICESetupDataContainerRef, null);
                        loadData();
                    }
                    int ModelId = ICUtility.GetMeshModelerId(ICESetupDataContainerRef, _context);
                    if (ModelId >= 0)
                    {
                        _CAToModelId[_crankAngleList[_crankIterator]] = ModelId;
                    }
                    else
                    {
                        if (_CAToModelId.ContainsKey(_crankAngleList[_crankIterator]) == true)
                        {
                            _CAToModelId.Remove(_crankAngleList[_crankIterator]);
                        }
                    }
                    // The dialog, keygrid.txt and the stop check are handled the same way after a
                    // failure as after a success.
                    UpdateUIDialog();
                    saveData();
                    WriteMeshInfoFile();
                    if (_stopUpdateFlag)
                        break;
                    continue;
                }
            }
            // After the loop, whether finished or stopped, the default angle's files go back into
            // the work folders so the components show the default again.
            RestorGeomMeshFiles(_defaultangle);
            saveData();
            WriteMeshInfoFile();
            if (_CADialog != null)
                _CADialog.TerminateUpdation();
            _isUpdteActive = false;
            _stopUpdateFlag = false;
            _updaterActive = null;

        }

        /// <summary>
        /// Sends the current message and progress to the dialog along with the slave setup entity;
        /// without a dialog nothing happens.
        /// </summary>
        public void UpdateUIDialog()
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            if (_CADialog != null)
                _CADialog.UpdateCALists(_updateMessage, _progressValue, ICESetupDataRef);
        }
        /// <summary>
        /// Makes iCrankAngle the default angle. It backs up the current default's files, generates
        /// geometry for the new angle when its status is "Not generated", stores the new
        /// DefaultAngle and restores the new angle's files into the work folders. A geometry
        /// failure is recorded in the status but does not stop the switch.
        /// </summary>
        public void SetNewDefault(double iCrankAngle)
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            Addin.ExitGeometry(ICESetupDataContainerRef,null);
            Addin.ExitMesh(ICESetupDataContainerRef,null);
            loadData();
            SaveMSHfile(_defaultangle);
            SaveGeomfile(_defaultangle);
            SaveMeshDatfile(_defaultangle);
            loadData();
            // iCrankAngle must have a status entry; angles in any other state are switched to
            // without regeneration.
            if (_CAToMeshStatus[iCrankAngle] == "Not generated")
            {
                try
                {

                    if (_CADialog != null)
                        _CADialog.UpateProgressStatus("Updating Geometry For Angle " + iCrankAngle.ToString());
                    Addin.ExitGeometry(ICESetupDataContainerRef, _context);
                    // Topologies are compared here by plain string equality, rather than
                    // ICUtility.isTopoEqaul as in UpdateCrankAngle, to choose mode 0 or 1.
                    if (_CAMeshTopoType[_defaultangle] == _CAMeshTopoType[iCrankAngle])
                    {
                        ICESendCAUpdateCommnadToGeom.InvokeAndWait( _context, ICESetupDataContainerRef, iCrankAngle, _CAMeshTopoType[iCrankAngle], 0 );
                    }
                    else
                    {
                        ICESendCAUpdateCommnadToGeom.InvokeAndWait( _context, ICESetupDataContainerRef, iCrankAngle, _CAMeshTopoType[iCrankAngle], 1 );
                    }
                    // The status becomes Geometry Updated before the state check and is replaced
                    // in the catch if the check fails; either way it lives in the field until
                    // saveData below.
                    _CAToMeshStatus[iCrankAngle] = "Geometry Updated";
                    Addin.ExitGeometry(ICESetupDataContainerRef, null);
                    SaveGeomfile(iCrankAngle);
                    Addin.ExitGeometry(ICESetupDataContainerRef, null);
                    if (ICUtility.GetGeomState(_context) == false)
                    {
                        throw new Exception("Geometry Failed");
                    }
                }
                catch (Exception ex)
                {
                    _CAToMeshStatus[iCrankAngle] = "Geometry Failed:" + ex.Message;
                    Addin.ExitGeometry(ICESetupDataContainerRef, null);
                    SaveGeomfile(iCrankAngle);
                    Addin.ExitGeometry(ICESetupDataContainerRef, null);
                }
            }
            // DefaultAngle must be stored before RestorGeomMeshFiles, which reads it from the
            // store to pick the .msh file and mesh settings.
            _defaultangle = iCrankAngle;
            saveData();
            RestorGeomMeshFiles(iCrankAngle);
            // Reloads so the fields see anything RestorGeomMeshFiles left in the store before
            // keygrid.txt is rewritten.
            loadData();
            WriteMeshInfoFile();
        }
        /// <summary>
        /// True when the two references compare equal, as for a type 0 setup created without
        /// duplication, where CreateUpdaterAsync passes one system as both.
        /// </summary>
        public bool IsMasterSlaveSame()
        {
            if (_systemMaster == _systemSlave)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reads the static flag, so it reports an update by any instance, not just this one.
        /// </summary>
        public bool UpdateActive
        {
            get { return _isUpdteActive; }
        }
        public string UpdateMessage
        {
            get { return _updateMessage; }
        }
        /// <summary>
        /// Removes the id from the static registry; an unknown id is ignored.
        /// </summary>
        public static void clearUpdaters(int id)
        {
            if (_updaterList.ContainsKey(id))
            {
                _updaterList.Remove(id);
            }
        }
        /// <summary>
        /// Write-only; setting true asks the running UpdateCrankAngle loop to stop at its next
        /// check.
        /// </summary>
        public bool StopUpdate
        {
            set { _stopUpdateFlag = value; }
        }
        /// <summary>
        /// Re-derives the default angle's status and mesh data from the live Geometry and Mesh
        /// component states. Missing topology, settings and zone entries are filled with defaults
        /// for every selected and unused angle, and all properties are written back to the slave
        /// setup. While ICUtility._keyGridLoadFirstTime is false, it also restores the default
        /// angle's files and then sets that flag.
        /// </summary>
        public void UpdatedefaultAngleStatus()
        {
            double iDefaultCrankAngle = 0;
            List<double> SelectedCrankAngleList = new List<double>();
            List<double> UnUsedCrankAngleList = new List<double>();
            Dictionary<double, string> SelectedCrankAngleDescr = new Dictionary<double, string>();
            Dictionary<double, string> SelectedCrankAngleStatusDict = new Dictionary<double, string>();
            Dictionary<double, string> CrankAngleMeshZone = new Dictionary<double, string>();
            Dictionary<double, double> CrankAngleMeshSkew = new Dictionary<double, double>();
            Dictionary<double, int> SelectedCrankAngleModelIdDict = new Dictionary<double, int>();
            Dictionary<double, double> SelectedCrankAngleElementDict = new Dictionary<double, double>();
            Dictionary<double, string> SelectedCrankAngleMeshDict = new Dictionary<double, string>();
            Dictionary<double, string> SelectedCrankAngleMeshTopoDict = new Dictionary<double, string>();
            Dictionary<double, string> SelectedCrankAngleMeshSettingsDict = new Dictionary<double, string>();
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            SelectedCrankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "SelectedCrankAngles");
            UnUsedCrankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "UnUsedCrankAngles");
            SelectedCrankAngleDescr = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CADescription");
            SelectedCrankAngleStatusDict = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAMeshStatus");
            CrankAngleMeshZone = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAMeshZoneList");
            CrankAngleMeshSkew = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CASkewness");
            SelectedCrankAngleModelIdDict = (Dictionary<double, int>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAModelId");
            SelectedCrankAngleElementDict = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CANumElements");
            SelectedCrankAngleMeshDict = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAMeshFile");
            SelectedCrankAngleMeshTopoDict = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAMeshTopoType");
            SelectedCrankAngleMeshSettingsDict = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "CAMeshSettings");
            iDefaultCrankAngle = (double)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "DefaultAngle");
            DataReference system = null;
            DataContainerReference generalContainer = null;
            system = Addin.GetSystemReferenceFromContainerReference(CurrentContext.AsQueryContext, ICESetupDataContainerRef);
            if (system != null)
            {
                generalContainer = GetContainerForSystemComponentQuery.InvokeAndWait(system, "Mesh");
                var iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(system, "Geometry");
            }
            ReadOnlyCollection<DataReference> compList = GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsCommandContext, generalContainer, false);
            // Only the first component of the Mesh container is inspected for the mesh state.
            State dataOutdatedSate = GetSystemComponentStateQuery.InvokeAndWait(CurrentContext.AsCommandContext, compList[0]).State;
            var geomDataref = GetComponentQuery.InvokeAndWait(system, "Geometry");
            State geomDataOutdatedSate = GetComponentStateQuery.InvokeAndWait(CurrentContext.AsCommandContext, geomDataref).State;
            /*Update Inputs*/
            CrankAngleMeshZone[iDefaultCrankAngle] = "";
            string convertOptionstring = "";
            ICUtility.GetDefaultTopoString(ref convertOptionstring);
            SelectedCrankAngleMeshTopoDict[iDefaultCrankAngle] = convertOptionstring;
            // Checked in order: geometry not UpToDate gives "Geometry Failed"; mesh Modified gives
            // "Geometry Updated"; any other non-UpToDate mesh state gives "Mesh Failed"; an
            // UpToDate mesh that GetMeshState does not report as Updated also gives "Mesh Failed";
            // otherwise "Mesh Generated" with fresh statistics. Every branch but the last zeroes
            // skewness and element count and removes the default angle's CAMeshFile entry.
            if (geomDataOutdatedSate != State.UpToDate)
            {
                SelectedCrankAngleStatusDict[iDefaultCrankAngle] = "Geometry Failed";
                CrankAngleMeshSkew[iDefaultCrankAngle] = 0;
                SelectedCrankAngleElementDict[iDefaultCrankAngle] = 0;
                if (SelectedCrankAngleMeshDict.ContainsKey(iDefaultCrankAngle) == true)
                {
                    SelectedCrankAngleMeshDict.Remove(iDefaultCrankAngle);
                }
            }
            else if(dataOutdatedSate == State.Modified)
            {
                SelectedCrankAngleStatusDict[iDefaultCrankAngle] = "Geometry Updated";
                CrankAngleMeshSkew[iDefaultCrankAngle] = 0;
                SelectedCrankAngleElementDict[iDefaultCrankAngle] = 0;
                if (SelectedCrankAngleMeshDict.ContainsKey(iDefaultCrankAngle) == true)
                {
                    SelectedCrankAngleMeshDict.Remove(iDefaultCrankAngle);
                }
            }
            else if (dataOutdatedSate != State.UpToDate)
            {
                SelectedCrankAngleStatusDict[iDefaultCrankAngle] = "Mesh Failed";
                CrankAngleMeshSkew[iDefaultCrankAngle] = 0;
                SelectedCrankAngleElementDict[iDefaultCrankAngle] = 0;
                if (SelectedCrankAngleMeshDict.ContainsKey(iDefaultCrankAngle) == true)
                {
                    SelectedCrankAngleMeshDict.Remove(iDefaultCrankAngle);
                }
            }
            else if (GetMeshState() == false)
            {
                SelectedCrankAngleStatusDict[iDefaultCrankAngle] = "Mesh Failed";
                CrankAngleMeshSkew[iDefaultCrankAngle] = 0;
                SelectedCrankAngleElementDict[iDefaultCrankAngle] = 0;
                if (SelectedCrankAngleMeshDict.ContainsKey(iDefaultCrankAngle) == true)
                {
                    SelectedCrankAngleMeshDict.Remove(iDefaultCrankAngle);
                }
            }
            else
            {
                SelectedCrankAngleStatusDict[iDefaultCrankAngle] = "Mesh Generated";
                double iDefaultSkewness = 0;
                double iDefaultNumElements = 0;
                string iDefaultMeshZone = "";
                GetMeshDetails(ref iDefaultSkewness, ref iDefaultNumElements, ref iDefaultMeshZone);
                CrankAngleMeshSkew[iDefaultCrankAngle] = iDefaultSkewness;
                SelectedCrankAngleElementDict[iDefaultCrankAngle] = iDefaultNumElements;
                CrankAngleMeshZone[iDefaultCrankAngle] = iDefaultMeshZone;
            }
            // Same rule as in UpdateCrankAngle: a nonnegative modeler id is recorded for the
            // default angle, a negative one removes its entry.
            int iDefaultModelId = ICUtility.GetMeshModelerId(ICESetupDataContainerRef, _context);
            if (iDefaultModelId >= 0)
            {
                SelectedCrankAngleModelIdDict[iDefaultCrankAngle] = iDefaultModelId;
            }
            else if (SelectedCrankAngleModelIdDict.ContainsKey(iDefaultCrankAngle) == true)
            {
                SelectedCrankAngleModelIdDict.Remove(iDefaultCrankAngle);
            }
            /*Update properties of other angles*/
            int _index;
            // Selected and unused angles without a topology entry inherit the default angle's,
            // which was just reset above.
            for (_index = 0; _index < SelectedCrankAngleList.Count; _index++)
            {
                if (SelectedCrankAngleMeshTopoDict.ContainsKey(SelectedCrankAngleList[_index]) == false)
                {
                    SelectedCrankAngleMeshTopoDict[SelectedCrankAngleList[_index]] = SelectedCrankAngleMeshTopoDict[iDefaultCrankAngle];
                }
            }
            for (_index = 0; _index < UnUsedCrankAngleList.Count; _index++)
            {
                if (SelectedCrankAngleMeshTopoDict.ContainsKey(UnUsedCrankAngleList[_index]) == false)
                {
                    SelectedCrankAngleMeshTopoDict[UnUsedCrankAngleList[_index]] = SelectedCrankAngleMeshTopoDict[iDefaultCrankAngle];
                }
            }
            // Selected angles followed by unused ones; the remaining defaults apply to both lists
            // alike.
            List<double> allCrankAngleList = new List<double>();
            for (_index = 0; _index < SelectedCrankAngleList.Count; _index++)
            {
                allCrankAngleList.Add(SelectedCrankAngleList[_index]);
            }
            for (_index = 0; _index < UnUsedCrankAngleList.Count; _index++)
            {
                allCrankAngleList.Add(UnUsedCrankAngleList[_index]);
            }
            for (_index = 0; _index < allCrankAngleList.Count; _index++)
            {
                // An angle without mesh settings gets the default settings string. For solution
                // type 3 with at least one spark location, "Spark SOI=Yes;SOI Radius=<r>;" is
                // appended when ICUtility.isSparkBOIValid accepts the angle, else "Spark SOI=No;".
                if (SelectedCrankAngleMeshSettingsDict.ContainsKey(allCrankAngleList[_index]) == false)
                {
                    string ampSettings = "";
                    string modelerString = "";
                    ICUtility.GetDefaultMeshTypeSize(ref modelerString, ref ampSettings);
                    string iDefaultAmpMeshSettings = "";
                    ICUtility.GetDefaultMeshSettings(out iDefaultAmpMeshSettings);
                    SelectedCrankAngleMeshSettingsDict[allCrankAngleList[_index]] = iDefaultAmpMeshSettings;
                    List<double[]> iSparkLocationList = new List<double[]>();
                    ICUtility.GetSparkLocation(ref iSparkLocationList);
                    double vPointSparkRadius = 0;
                    // The radius is ICUtility._sperkRadiusConvFactor times the number parsed from
                    // modelerString, as filled by GetDefaultMeshTypeSize.
                    vPointSparkRadius = ICUtility._sperkRadiusConvFactor * ICUtility.ConvertToDblICE(modelerString);
                    if (ICUtility.getsolutionType() == 3 && iSparkLocationList.Count > 0) //For VPoint SOI
                    {
                        if(ICUtility.isSparkBOIValid(allCrankAngleList[_index]) == true )
                        {
                            SelectedCrankAngleMeshSettingsDict[allCrankAngleList[_index]] = SelectedCrankAngleMeshSettingsDict[allCrankAngleList[_index]] + String.Format("Spark SOI=Yes;SOI Radius={0};", vPointSparkRadius.ToString());
                        }
                        else
                        {
                            SelectedCrankAngleMeshSettingsDict[allCrankAngleList[_index]] = SelectedCrankAngleMeshSettingsDict[allCrankAngleList[_index]] + String.Format("Spark SOI=No;", vPointSparkRadius.ToString());
                        }
                    }
                }
            }
            for (_index = 0; _index < allCrankAngleList.Count; _index++)
            {
                // Angles without a zone entry get an empty string, which WriteMeshInfoFile writes
                // as an empty zone-list.
                if (CrankAngleMeshZone.ContainsKey(allCrankAngleList[_index]) == false)
                {
                    CrankAngleMeshZone[allCrankAngleList[_index]] = "";
                }
            }
            for (_index = 0; _index < allCrankAngleList.Count; _index++)
            {
                // A topology string lacking "Topology Option" is wrapped with the default angle's
                // Chamber Decomposition value, parsed with ';' and '='. For "Full" and a default
                // holding "Chamber Decomposition=Yes", the result is "Topology Option=Full;Chamber
                // Decomposition=Yes". The default's string must contain a Chamber Decomposition
                // entry, or the lookup throws.
                if (SelectedCrankAngleMeshTopoDict[allCrankAngleList[_index]].Contains(@"Topology Option") == false)
                {
                    UtilityClass oUtilityObject = new UtilityClass();
                    Dictionary<string, string> property_values_dict = new Dictionary<string, string>();
                    oUtilityObject.createPropertyDictionaryFromString(SelectedCrankAngleMeshTopoDict[iDefaultCrankAngle], ref property_values_dict, ';', '=');

                    SelectedCrankAngleMeshTopoDict[allCrankAngleList[_index]] = String.Format("Topology Option={0};Chamber Decomposition={1}", SelectedCrankAngleMeshTopoDict[allCrankAngleList[_index]], property_values_dict["Chamber Decomposition"]);
                }
            }
            // All twelve properties are written back, including the angle lists, which are stored
            // as they were read.
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "SelectedCrankAngles", SelectedCrankAngleList);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "UnUsedCrankAngles", UnUsedCrankAngleList);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "CADescription", SelectedCrankAngleDescr);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "CAMeshStatus", SelectedCrankAngleStatusDict);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "CAMeshZoneList", CrankAngleMeshZone);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "CASkewness", CrankAngleMeshSkew);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "CAModelId", SelectedCrankAngleModelIdDict);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "CANumElements", SelectedCrankAngleElementDict);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "CAMeshFile", SelectedCrankAngleMeshDict);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "CAMeshTopoType", SelectedCrankAngleMeshTopoDict);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "CAMeshSettings", SelectedCrankAngleMeshSettingsDict);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupDataRef, "DefaultAngle", iDefaultCrankAngle);
            // Restores the default angle's files only once per run of the program, guarded by the
            // static ICUtility._keyGridLoadFirstTime flag.
            if (ICUtility._keyGridLoadFirstTime == false)
            {
                
                RestorGeomMeshFiles(iDefaultCrankAngle);
                ICUtility._keyGridLoadFirstTime = true;
            }
        }
        /// <summary>
        /// Writes the twelve instance fields to the slave setup entity, one property each, the same
        /// set loadData reads. Callers pair it with loadData so entries that other methods write
        /// straight to the store, such as SaveMSHfile's CAMeshFile, are not overwritten by stale
        /// fields.
        /// </summary>
        private void saveData()
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "SelectedCrankAngles", _crankAngleList);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "UnUsedCrankAngles", _unUsedCrankAngleList);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "CADescription",_CAToDescription);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "CAMeshStatus",  _CAToMeshStatus);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "CAMeshZoneList", _CAMeshZoneList);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "CASkewness", _CAToSkewNess);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "CAModelId", _CAToModelId);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "CANumElements", _CAToNumElement);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "CAMeshFile", _CAToMeshFile);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "CAMeshTopoType",_CAMeshTopoType);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "CAMeshSettings", _CAToMeshSettings);
            SetEntityPropertyCommand.InvokeAndWait(_context, ICESetupDataRef, "DefaultAngle", _defaultangle);
        }
        /// <summary>
        /// Replaces all twelve fields with the values the slave setup entity returns, discarding
        /// unsaved changes; call saveData first when the fields hold edits.
        /// </summary>
        private void loadData()
        {
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, false);
            _crankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "SelectedCrankAngles");
            _unUsedCrankAngleList = (List<double>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "UnUsedCrankAngles");
            _CAToDescription = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CADescription");
            _CAToMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshStatus");
            _CAMeshZoneList = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshZoneList");
            _CAToSkewNess = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CASkewness");
            _CAToModelId = (Dictionary<double, int>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAModelId");
            _CAToNumElement = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CANumElements");
            _CAToMeshFile = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshFile");
            _CAToMeshSettings = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef,  "CAMeshSettings");
            _CAMeshTopoType = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "CAMeshTopoType");
            _defaultangle = (double)GetEntityPropertyQuery.InvokeAndWait(_context, ICESetupDataRef, "DefaultAngle");
        }

        /// <summary>
        /// For a master setup (type 1) whose PairSystem is null or no longer alive, sets
        /// KeyGridSytemType to 0, so later lookups use the system itself as both master and slave.
        /// Other types are left unchanged. The setup is found through the system owning
        /// iselectedICESetupContainer.
        /// </summary>
        internal static void CheckValiditySlaveFunction(DataContainerReference iselectedICESetupContainer, IProtectedContext context)
        {
            
            DataReference system = Addin.GetSystemReferenceFromContainerReference(context, iselectedICESetupContainer);
            DataContainerReference ICESetupDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, system, "ICE Solver Setup");
            DataReference ICESetupDataRef;
            using (context.ContainerReadLock(ICESetupDataContainerRef))
            {
                ICESetupDataRef = context.Project.GetDataReferencesByType(ICESetupDataContainerRef, "ICESetupData")[0];
            }
            
            int iCreateMaster = (int)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "KeyGridSytemType");
            if (iCreateMaster != 1)
            {
                return;
            }
            DataReference iPairSystem = (DataReference)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "PairSystem");
            if ((iPairSystem == null) ||(iPairSystem.IsAlive == false))
            {
                SetEntityPropertyCommand.InvokeAndWait(context, ICESetupDataRef, "KeyGridSytemType", 0);
            }
            
            return;
        }

        /// <summary>
        /// Builds an updater for the system owning iselectedICESetupContainer after running the
        /// validity check. Type 1 makes that system the master with PairSystem as slave, and any
        /// type other than 0 or 1 makes it the slave with PairSystem as master. Type 0 uses it for
        /// both unless iDuplicate asks for a copy.
        /// </summary>
        internal static void CreateUpdaterAsync(DataContainerReference iselectedICESetupContainer, IProtectedContext context, out KeyGridUpdater oUpdater, bool iDuplicate = false)
        {
            CheckValiditySlaveFunction(iselectedICESetupContainer, context);

            DataReference system = Addin.GetSystemReferenceFromContainerReference(context, iselectedICESetupContainer);
            DataContainerReference ICESetupDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, system, "ICE Solver Setup");
            DataReference ICESetupDataRef;
            using (context.ContainerReadLock(ICESetupDataContainerRef))
            {
                ICESetupDataRef = context.Project.GetDataReferencesByType(ICESetupDataContainerRef, "ICESetupData")[0];
            }
            
            int iCreateMaster = (int)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "KeyGridSytemType");
            DataReference localSystem;
            DataReference iSlaveSystem;
            if (iCreateMaster == 0)
            {
                // The original system becomes type 1 with PairSystem set to the new copy, and the
                // copy becomes type 2 pointing back, so the original is master and the copy is
                // slave from then on.
                if (iDuplicate == true)
                {
                    localSystem = system;
                    iSlaveSystem = CreateDuplicateICESysCommand.InvokeAndWait(context, system);
                    ICESetupDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, localSystem, "ICE Solver Setup");
                    using (context.ContainerReadLock(ICESetupDataContainerRef))
                    {
                        ICESetupDataRef = context.Project.GetDataReferencesByType(ICESetupDataContainerRef, "ICESetupData")[0];
                    }
                    SetEntityPropertyCommand.InvokeAndWait(context, ICESetupDataRef, "KeyGridSytemType", 1);
                    SetEntityPropertyCommand.InvokeAndWait(context, ICESetupDataRef, "PairSystem", iSlaveSystem);
                    ICESetupDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, iSlaveSystem, "ICE Solver Setup");
                    using (context.ContainerReadLock(ICESetupDataContainerRef))
                    {
                        ICESetupDataRef = context.Project.GetDataReferencesByType(ICESetupDataContainerRef, "ICESetupData")[0];
                    }
                    SetEntityPropertyCommand.InvokeAndWait(context, ICESetupDataRef, "KeyGridSytemType", 2);
                    SetEntityPropertyCommand.InvokeAndWait(context, ICESetupDataRef, "PairSystem", localSystem);
                }
                else
                {
                    localSystem = system;
                    iSlaveSystem = system;
                }
            }
            else if (iCreateMaster == 1)
            {
                localSystem = system;
                iSlaveSystem = (DataReference)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "PairSystem");
            }
            else
            {
                iSlaveSystem = system;
                localSystem = (DataReference)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "PairSystem");
            }
            // The constructor takes the slave first and the master second.
            oUpdater = new KeyGridUpdater(iSlaveSystem, localSystem, context);
            return;
        }
        /// <summary>
        /// Returns the slave of the pair after the validity check: PairSystem for type 1, and the
        /// system itself for type 0 or any other type.
        /// </summary>
        internal static void GetSlaveSystem(DataContainerReference iselectedICESetupContainer, IProtectedContext context, out DataReference oSlave)
        {
            CheckValiditySlaveFunction(iselectedICESetupContainer, context);
            DataReference system = Addin.GetSystemReferenceFromContainerReference(context, iselectedICESetupContainer);
            DataContainerReference ICESetupDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, system, "ICE Solver Setup");
            DataReference ICESetupDataRef;
            using (context.ContainerReadLock(ICESetupDataContainerRef))
            {
                ICESetupDataRef = context.Project.GetDataReferencesByType(ICESetupDataContainerRef, "ICESetupData")[0];
            }
            
            int iCreateMaster = (int)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "KeyGridSytemType");
            if (iCreateMaster == 0)
            {
                oSlave = system;
                return;
            }
            else if (iCreateMaster == 1)
            {
                oSlave = (DataReference)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "PairSystem");
                return;
            }
            oSlave = system;
            return;
        }
        /// <summary>
        /// Returns the master of the pair through the out parameter after the validity check: the
        /// system itself for types 0 and 1, and PairSystem for any other type.
        /// </summary>
        internal static void GetMasterSystem(DataContainerReference iselectedICESetupContainer, IProtectedContext context, out DataReference oSlave)
        {
            
            CheckValiditySlaveFunction(iselectedICESetupContainer, context);
            DataReference system = Addin.GetSystemReferenceFromContainerReference(context, iselectedICESetupContainer);
            DataContainerReference ICESetupDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, system, "ICE Solver Setup");
            DataReference ICESetupDataRef;
            using (context.ContainerReadLock(ICESetupDataContainerRef))
            {
                ICESetupDataRef = context.Project.GetDataReferencesByType(ICESetupDataContainerRef, "ICESetupData")[0];
            }
            
            int iCreateMaster = (int)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "KeyGridSytemType");
            if (iCreateMaster == 0)
            {
                oSlave = system;
                return;
            }
            else if (iCreateMaster == 1)
            {
                oSlave = system;
                return;
            }
            oSlave = (DataReference)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "PairSystem");
        }

    }
}
