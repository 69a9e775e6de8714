/*
 * Resolves where an AQWA system's files live, starts or reuses the remote AQWA editor for a model,
 * and maintains per-model state such as duplicated cell flags, database file cleanup and
 * registered file types. File paths are built from a system directory name, found through the
 * container's system or a directory-name query, and joined with the active addin directory. Editor
 * connections are keyed by each model's ModelHash in the shared _addinConMgrDic:
 * StartAndConnectToAQWA fills it and IsAqwaEditorRunning reads it. RegisterFileTypes and
 * CreateContainer serve the addin's load and container creation.
 */
using System;
using Melviren.IPC.Remoting.Server;
using Melviren.IPC.Remoting.Client;
using Melmedex.Utilities;
using System.IO;
using System.Runtime.Remoting;
using Melviren.AQWA.RemoteItf;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Addins;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Addins.Infrastructure;
using Melmedex.AQWA.Core.Migration;
using Melmedex.AQWA.Core;
using Melmedex.AQWA.DataModel;
using Melmedex.AQWA.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Preferences;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Preference.Queries;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;


namespace Melmedex.AQWA
{
    /// <summary>
    /// API from Core for addin development.
    /// </summary>
    public partial class CoreAddin : PersistableAddinBase
    {

		/// <summary>
		/// Builds one name used as both the type name and the display text, for example extension
		/// "lis" gives "AQWA lis File". It registers that name with OpenFileCommand and the bare
		/// extension.
		/// </summary>
		internal static DataReference GetAQWAFileTypeRef(IFullContext context, string extension)
        {
            DataReference returnValue = null;

            string fileTypeName = "AQWA " + extension + " File";
            context.Session.FileTypeRepository.RegisterFileTypeTemplate(fileTypeName, typeof(OpenFileCommand), fileTypeName, null, null, extension);
            return returnValue;
        }

        /// <summary>
        /// Gets the full path of the AQWA database file for the system.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <param name="systemId"></param>
        /// <returns></returns>
        public static string GetAQWAFilePath(IFullContext context, DataContainerReference container, string systemId = null)
        {
            // The system id may be omitted; GetUniqueFileName then derives it from the container.
            return GetUniqueFileName(context, container, systemId, ".aqdb");
        }

        /// <summary>
        /// Gets the full path of the AQWA mesh file for the system.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <param name="systemId"></param>
        /// <returns></returns>
        public static string GetAQWAMeshFilePath(IFullContext context, DataContainerReference container, string systemId)
        {
            // Uses the same directory and base name as GetAQWAFilePath, so for system "SYS" the
            // two results differ only in their ending: SYS.aqdb and SYS.aqdb.mesh.
            return GetUniqueFileName(context, container, systemId, ".aqdb.mesh");
        }

        /// <summary>
        /// Builds a file name from the system directory name and the extension inside the active addin directory.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="modelContainer"></param>
        /// <param name="systemId"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static string GetUniqueFileName(IFullContext context, DataContainerReference modelContainer, string systemId, string extension)
        {
            string systemDirectoryName = systemId;
            // A null or empty id is replaced by the container's own system id; if that lookup also
            // yields null, the original argument is restored.
            if (string.IsNullOrEmpty(systemId))
            {
                systemDirectoryName = GetSystemIDForContainer(context, modelContainer);
            }
            if (systemDirectoryName == null)
            {
                systemDirectoryName = systemId;
            }

            // For directory D, id "SYS" and extension ".aqdb", the result is D, then the platform
            // separator, then SYS.aqdb; no check is made that the file exists.
            string addinDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirectoryName, "AQW");
            string fileName = addinDirectory + Path.DirectorySeparatorChar + systemDirectoryName + extension;
            return fileName;
        }

        /// <summary>
        /// Gets the unique system directory name of the system owning the container.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public static string GetSystemIDForContainer(IQueryContext context, DataContainerReference container)
        {
            DataReference systemRef = GetSystemForContainer(context, container);
            // A container with no resolvable system falls back to a directory-name query on the
            // container itself; otherwise the system's UniqueSystemDirectoryName property is
            // returned.
            if (null == systemRef)
            {
                return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            }

            string systemId = DataModelHelper.GetProperty<string>(context, systemRef, "UniqueSystemDirectoryName");
            return systemId;
        }

        internal static DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
        {
            // Resolution takes two steps: first the container's master component, then the system
            // that owns that component.
            DataReference componentRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
            return GetSystemForComponentQuery.InvokeAndWait(context, componentRef);
        }
				
		/// <summary>
        /// Queries learned geometry file location from Geomia from AQWA.
        /// </summary>
        /// <param name="geomRef">identifies a learned geometry reference</param>
        /// <param name="strplugInName">name of plug-in capable of handling the learned geometry.</param>
        /// <returns>A full path and filename, for the learned geometry being passed across from Geomia 
        /// to AQWA. Currently returns the foreground file.</returns>
        public static string GetLatestGeometryFromDesignModeler(IProtectedContext context, DataReference geomRef, out string strplugInName)
        {
            // A null geometry reference returns null for both the path and the plug-in name
            // without invoking any command.
            if (null != geomRef)
            {
                Output<string> geomFilename = new Output<string>();
                Output<string> plugInName = new Output<string>();

                ArgumentDictionary args = new ArgumentDictionary();
                args.Add("Container", geomRef.Container);
                args.Add("GeometryFilePath", geomFilename);
                args.Add("GeometryPlugInName", plugInName);

                // The command fills the two Output objects, and waiting on the result makes sure
                // they are set before Get reads them.
                CommandAsyncResult result = context.InvokeAsync("DesignModeler.GetGeometryFile", args);
                result.Wait();

                strplugInName = plugInName.Get();
                return geomFilename.Get();
            }
            else
            {
                strplugInName = null;
                return null;
            }
        }
		
		
		/// <summary>
        /// Gets the AQWA model DataReference for the provided model container, or otherwise for the 
        /// model container of the system
        /// </summary>
        /// <param name="context"></param>
        /// <param name="systemRef"> System to get the model DataReference for </param>
        /// <param name="container"> DataContainerReference for the model if it is already being resolved. </param>
        /// <returns>AQWA model DataReference</returns>
        public static DataReference GetAQWAConnectionReference(IQueryContext context, DataReference systemRef, 
                                DataContainerReference container)
        {
            DataContainerReference dcr = null;
            // A container that is already an AqwaModel container is used as given. Any other
            // container is replaced by the AqwaModel container found for the system, and the
            // AqwaModel entity of that container is returned.
            if (context.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaModel")
            {
                dcr = container;
            }
            else
            {
                dcr = ContainerHelper.GetDataContainerReferenceByContainerType(
                        "Melmedex.AQWA.CoreAddin:AqwaModel", context, systemRef);
            }
            DataSourceHelper dsh = new DataSourceHelper(context);
            DataReference cobj = dsh.GetEntity(dcr, "AqwaModel");

            return cobj;
        }

        /// <summary>
        /// Starts the AQWA editor.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="modelContainer"> The container containing the AQDB file to be used by AQWA</param>
        /// <returns>Returns the connection manager of the AQWA editor, or null if it could not be started </returns>
        public static AddinConnectionManager StartAndConnectToAQWA(IFullContext context, DataContainerReference modelContainer)
        {
            DataSourceHelper dshMODEL = new DataSourceHelper(context);
            Output<object> connectionHost = new Output<object>();
            Output<object> remoteObject = new Output<object>();
            
            // The model's ModelHash is the key under which its connection manager is stored and
            // looked up.
            DataReference aqwaModel = dshMODEL.GetEntity(modelContainer, "AqwaModel");
            string modelHash = DataModelHelper.GetProperty<string>(context, aqwaModel, "ModelHash");

            AddinConnectionManager addinManager;

            // If a client exists try connecting to it
            if (_addinConMgrDic.TryGetValue(modelHash, out addinManager) && addinManager._AQWAConnection != null)
            {
                // An existing manager is reused only while its client reports running and
                // connected; otherwise a new editor is started below.
                if (addinManager._AQWAConnection.IsClientRunningAndConnected())
                {
                    return addinManager;
                }
                else
                {
                    // The stale connection is closed before the replacement manager overwrites the
                    // dictionary entry for this hash.
                    addinManager._AQWAConnection.Close();
                }
            }

            // Start fills connectionHost and remoteObject; a null host means the editor could not
            // be started, and null is returned.
            Start.InvokeAndWait(context, connectionHost, remoteObject);

            if ((null == connectionHost.Get()))
            {
                return null;
            }
            else
            {
                // The new connection also becomes the addin-wide most recent connection in the
                // static _AQWAConnection, separate from the per-model entry.
                _AQWAConnection = connectionHost.Get() as ServerToClientConnection;
                AQWACallbackHelper Callbacks = remoteObject.Get() as AQWACallbackHelper;
                   
                // The remote IAQWAHelper proxy is wrapped, and the wrapper is what the manager
                // exposes as _melvirenHelper.
                IAQWAHelper remoteDiscreteItf = _AQWAConnection.Connect(typeof(IAQWAHelper)) as IAQWAHelper; 
                
                IAQWAHelperWrapper wbHelperWrapper = new IAQWAHelperWrapper();
                wbHelperWrapper.Initialize(remoteDiscreteItf);

                addinManager = new AddinConnectionManager(modelHash, _AQWAConnection, wbHelperWrapper, Callbacks);

                // Inserts or replaces, so each model hash maps to exactly one manager, the newest.
                if(!_addinConMgrDic.ContainsKey(modelHash))
                    _addinConMgrDic.Add(modelHash, addinManager);
                else
                    _addinConMgrDic[modelHash] = addinManager;

                // Links the callback helper received from Start to the manager it belongs to.
                Callbacks.SetConMgr(addinManager);

                // Blocks until remoting is initialized, because the calls that follow go to the
                // editor.
                addinManager._melvirenHelper.WaitForRemotingInitialization();

                // The ShowBetaOptions preference is cast directly to bool and passed to the editor
                // through WB2Set.
                bool beta = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
                addinManager._melvirenHelper.WB2Set(beta);

                // Runs only after the manager is registered in the dictionary and remoting is
                // ready.
                PreferenceHandler.FirePreferencesChanged(context);

                // The result is read back from the dictionary under the model hash instead of
                // being returned from the local variable.
                _addinConMgrDic.TryGetValue(modelHash, out addinManager);

                return addinManager;
            }
        }

        /// <summary>
        /// True only when the model entity exists, a manager is registered under its ModelHash,
        /// that manager has a connection, and the client reports running and connected; any missing
        /// step gives false.
        /// </summary>
        internal static bool IsAqwaEditorRunning(IFullContext context, DataContainerReference modelContainer)
        {
            DataSourceHelper dsh = new DataSourceHelper(context);
            DataReference aqwaModel = dsh.GetEntity(modelContainer, "AqwaModel");

            if (null != aqwaModel)
            {
                string modelHash = DataModelHelper.GetProperty<string>(context, aqwaModel, "ModelHash");

                AddinConnectionManager addinManager = null;

                _addinConMgrDic.TryGetValue(modelHash, out addinManager); 

                return (null != addinManager && null != addinManager._AQWAConnection && addinManager._AQWAConnection.IsClientRunningAndConnected());
            }
            else
            {
                return false;
            }
        }

		/// <summary>
		/// Copies the source container's state onto a duplicated target. A Modified component
		/// blocks the refreshed signal, and a Cleared, Changed or AboutToChange component blocks
		/// the outputs-generated signal. Any Expired component marks the target modified.
		/// </summary>
		internal static void AdjustDuplicateCellState(IFullContext context,
                                              DataContainerReference sourceContainer,
                                              DataContainerReference targetContainer
                                             )
        {
            ///////////////////////////////////////////////////////////////
            // START - Adjust change flags based on source state
            DataObjectContainer doc = (DataObjectContainer)context.Project.GetContainerObject(targetContainer, AQWACommandsStringConstants.MagicKey);
            // Both flags start true and can only be cleared, so a source with no components
            // signals the target as both refreshed and outputs generated.
            bool sourceContainerIsRefreshed = true;
            bool sourceContainerHasSolutions = true;

            foreach (DataReference modelRef in GetComponentsForContainerQuery.InvokeAndWait(context, sourceContainer, true))
            {
                Melmedex.ProjectSchematic.State state = GetComponentStateQuery.InvokeAndWait(context, modelRef).State;
                if (state == Melmedex.ProjectSchematic.State.Modified)
                {
                    sourceContainerIsRefreshed = false;
                }
                if ((state == Melmedex.ProjectSchematic.State.Cleared) || (state == Melmedex.ProjectSchematic.State.Changed) || (state == Melmedex.ProjectSchematic.State.AboutToChange))
                {
                    sourceContainerHasSolutions = false;
                }
            }

            // The signals change the target container, so they are made under its write lock; the
            // component states are read before the lock is taken.
            using (context.ContainerWriteLock(targetContainer))
            {
                if (sourceContainerIsRefreshed)
                {
                    doc.SignalRefreshed();
                }
                if (sourceContainerHasSolutions)
                {
                    doc.SignalOutputsGenerated();
                }
            }

            bool someExpired = false;
            // A second pass over the same components looks only for Expired states, after the
            // refresh and output signals have been applied.
            foreach (DataReference modelRef in GetComponentsForContainerQuery.InvokeAndWait(context, sourceContainer, true))
            {
                Melmedex.ProjectSchematic.State state = GetComponentStateQuery.InvokeAndWait(context, modelRef).State;
                if (state == Melmedex.ProjectSchematic.State.Expired)
                {
                    someExpired = true;
                }
            }

            // Marking the target modified comes last, after any refreshed or outputs-generated
            // signal.
            using (context.ContainerWriteLock(targetContainer))
            {
                if (someExpired)
                {
                    context.Project.SignalModified(doc.ContainerReference);
                }
            }

            // END - Adjust change flags based on source state
            ///////////////////////////////////////////////////////////////
        }

        /// <summary>
        /// Deletes the AQWA database file and its folder
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="dcr">The container reference of the container</param>
        public static void ClearAllAQWAFiles(IProtectedContext context, DataContainerReference dcr)
        {
            DataSourceHelper dsh = null;
            DataReference dreffile = null;
            dsh = new DataSourceHelper(context);
            dreffile = dsh.GetEntity(dcr, "AqwaModel");
            // Deletion needs both the AQDBDatabaseFilesWritten flag and a location. A missing
            // FileReference leaves the path empty, so nothing is deleted.
            var aqdbFilesWritten = DataModelHelper.GetProperty<bool>(context, dreffile, "AQDBDatabaseFilesWritten");
            DataReference datfilecontTmp = DataModelHelper.GetProperty<DataReference>(context, dreffile, "FileReference");
            string filePath = string.Empty;
            if (datfilecontTmp != null)
                filePath = DataModelHelper.GetProperty<string>(context, datfilecontTmp, "Location");

            if (aqdbFilesWritten && filePath.Length != 0)
            {
                string folderpath = System.IO.Path.GetDirectoryName(filePath);
                // The folder checked is the one named after the database file without its extension,
                // for example C:\dir\SYS next to C:\dir\SYS.aqdb; it is deleted with its contents.
                folderpath = folderpath + "\\" + System.IO.Path.GetFileNameWithoutExtension(filePath);
                // The file and the folder are checked separately, so either one can be missing
                // without stopping removal of the other.
                if (System.IO.File.Exists(filePath))
                    System.IO.File.Delete(filePath);
                if (System.IO.Directory.Exists(folderpath))
                    System.IO.Directory.Delete(folderpath, true);
            }
        }
		private static void RegisterFileTypes(AddinLoadContext context)
        {
            // extensionTypes and extensionTypeIDs are parallel arrays: entry i of one is
            // registered together with entry i of the other.
            string[] extensionTypes = new string[] { "AQWAWBDatabase", "AQWAPLT", "AQWAPAG", "AQWALIS", "AQWAVAC", "AQWAUSS", "AQWARES", "AQWAPOT", "AQWAPAC", "AQWAHYD", "AQWADAT", "AQWAPLD", "AQWAPLS" };
            string[] extensionTypeIDs = new string[] { Message.Format("AQWAWB Database"), Message.Format("AQWA PLT File"), Message.Format("AQWA PAG File"), Message.Format("AQWA LIS File"), Message.Format("AQWA VAC File"), Message.Format("AQWA USS File"), Message.Format("AQWA Result File"), Message.Format("AQWA POT File"), Message.Format("AQWA PAC File"), Message.Format("AQWA HYD File"), Message.Format("AQWA Data Dec File"), Message.Format("AQWA PLD File"), Message.Format("AQWA PLS File"), Message.Format("ExternalLoadOuputXmlFileType") };
            // Only the database entry gets the Diffraction_Radiation category and the
            // ImportAqwaDatabase type; the entries that follow pass null for that type.
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[0], null, extensionTypeIDs[0], "Diffraction_Radiation", typeof(ImportAqwaDatabase), new string[] { "aqdb" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[1], null, extensionTypeIDs[1], "file", null, new string[] { "plt" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[2], null, extensionTypeIDs[2], "file", null, new string[] { "pag" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[3], null, extensionTypeIDs[3], "file", null, new string[] { "lis" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[4], null, extensionTypeIDs[4], "file", null, new string[] { "vac" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[5], null, extensionTypeIDs[5], "file", null, new string[] { "uss" });            // wbjn
            // The res entry uses the result category instead of file.
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[6], null, extensionTypeIDs[6], "result", null, new string[] { "res" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[7], null, extensionTypeIDs[7], "file", null, new string[] { "pot" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[8], null, extensionTypeIDs[8], "file", null, new string[] { "pac" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[9], null, extensionTypeIDs[9], "file", null, new string[] { "hyd" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[10], null, extensionTypeIDs[10], "file", null, new string[] { "dat" });            // wbjn
            // The PLD and PLS entries use their own type names, display names and extensions.
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[11], null, extensionTypeIDs[11], "file", null, new string[] { "pld" });            // wbjn
            context.FileTypeRepository.RegisterFileTypeTemplate(extensionTypes[12], null, extensionTypeIDs[12], "file", null, new string[] { "pls" });            // wbjn

            // The XML output is registered under the external load output type name, the name
            // UpdateSolution looks it up by.
            context.FileTypeRepository.RegisterFileTypeTemplate("ExternalLoadOuputXmlFileType", null, Message.Format("External Data output File"), null, null, new string[] { "xml" });            // wbjn
        }

        /// <summary>
        /// Creates the AQWA container
        /// </summary>
        /// <param name="typeToCreate"></param>
        /// <returns></returns>
        public override IDataContainer CreateContainer(string typeToCreate)
        {
            Console.WriteLine("AQWA Melmedex.AQWA.CoreAddin.IPersistableAddin: Load Called");
            // Only the four AQWA container types are created, through CreateDataContainer; any
            // other type name throws an Exception that names it.
            if (typeToCreate == "Melmedex.AQWA.CoreAddin:AqwaModel"
                || typeToCreate == "Melmedex.AQWA.CoreAddin:AqwaSetup"
                || typeToCreate == "Melmedex.AQWA.CoreAddin:AqwaSolution"
                || typeToCreate == "Melmedex.AQWA.CoreAddin:AqwaResults")
            {
                return CreateDataContainer(typeToCreate);
            }

            throw new Exception("Unknown Type " + typeToCreate);
        }
	}
}
