/*
 * Static helpers for the AUTODYN commands: they find typed data objects inside project data
 * containers, pair solution and results cells that share a unique system directory, and re-link a
 * solution's files after project files change. Each lookup helper resolves a container reference
 * through the project, takes the container's read lock and returns the first data object of the
 * requested type, returning null at each failed step. CopyFilesLocal reads a CAERep XML document
 * with the XPath name getters and copies the files it names into a target directory, throwing when
 * required ones are missing. The remaining methods query component state and system membership,
 * build the IPC port file path, send window titles and keep a static remove-request counter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Data;
using Melmedex.AUTODYN.DataModel;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Every member is static; the only shared state is the remove-request counter.
    /// </summary>
    public class Utilities
    {
        //Static function to return the solution data object from a data container reference
        public static AUTODYNSolutionDataObject GetSolutionDataObjectFromContainerRef (IReadDataModel project, DataContainerReference dataContainerRef )
        {
            // The project resolves the reference. If the result is not a DataObjectContainer, or
            // is null, the `as` cast gives null and the method returns null instead of throwing.
            IDataContainer cont = project.GetContainerObject(dataContainerRef, "AUTODYN internal string constant");
            DataObjectContainer dataObjectContainer = cont as DataObjectContainer;
            if( dataObjectContainer == null)
                return null;
            return Utilities.GetSolutionDataObjectFromContainer(dataObjectContainer);
        }

        //Static function to return the solution data object from a data object container
        public static AUTODYNSolutionDataObject GetSolutionDataObjectFromContainer (DataObjectContainer dataObjContainer)
        {
            AUTODYNSolutionDataObject solnDataObject = null;
            // The read lock is held for the whole enumeration and is released by the using block
            // even if enumeration throws.
            using (dataObjContainer.LockForReads())
            {
                foreach (DataObject dataObject in dataObjContainer.GetAllDataObjects())
                {
                    // The `as` cast gives null for other types, so the variable is overwritten on
                    // every pass. It ends non-null only when the loop breaks on a match, and it
                    // stays null for an empty container.
                    solnDataObject = dataObject as AUTODYNSolutionDataObject;
                    if (solnDataObject != null)
                        break;
                }
            }
            return solnDataObject;
        }

        public static UpstreamConnectionsObject GetUpstreamConnectionsObjectFromContainerRef(IReadDataModel project, DataContainerReference dataContainerRef)
        {
            // Resolves the container the same way as for the solution object; a missing container,
            // or one that is not a DataObjectContainer, gives null.
            IDataContainer cont = project.GetContainerObject(dataContainerRef, "AUTODYN internal string constant");
            DataObjectContainer dataObjectContainer = cont as DataObjectContainer;
            if (dataObjectContainer == null)
                return null;
            return Utilities.GetUpstreamConnectionsObjectFromContainer(dataObjectContainer);
        }

        //Static function to return the upstream connections object from a data object container
        public static UpstreamConnectionsObject GetUpstreamConnectionsObjectFromContainer(DataObjectContainer dataObjContainer)
        {
            // Scans under the read lock and returns the first UpstreamConnectionsObject, or null
            // when none is present.
            UpstreamConnectionsObject obj = null;
            using (dataObjContainer.LockForReads())
            {
                foreach (DataObject dataObject in dataObjContainer.GetAllDataObjects())
                {
                    obj = dataObject as UpstreamConnectionsObject;
                    if (obj != null)
                        break;
                }
            }
            return obj;
        }

        //Static function to return the results data object from a data container reference
        public static AUTODYNResultsDataObject GetResultsDataObjectFromContainerRef(IReadDataModel project, DataContainerReference dataContainerRef)
        {
            
            // Resolves the container and delegates to GetResultsDataObjectFromContainer; it
            // returns null when the container is not a DataObjectContainer.
            IDataContainer cont = project.GetContainerObject(dataContainerRef, "AUTODYN internal string constant");
            DataObjectContainer dataObjectContainer = cont as DataObjectContainer;
            if (dataObjectContainer == null)
                return null;

            return Utilities.GetResultsDataObjectFromContainer(dataObjectContainer);
        }

        /// <summary>
        /// Calls SignalUpdated on the resolved container. A null context, a null reference, or a
        /// container that is not a DataObjectContainer each make it a silent no-op.
        /// </summary>
        public static void SetStatesUpdated(IFullContext context, DataContainerReference dc)
        {
            if (context == null) return;
            if (dc == null) return;
            
            IDataContainer cont = context.Project.GetContainerObject(dc, "AUTODYN internal string constant");
            DataObjectContainer dataObjectContainer = cont as DataObjectContainer;

            if (dataObjectContainer != null)
            {
                //lock the data container
                using (context.ContainerReadLock(dataObjectContainer.ContainerReference))
                {
                    //Update the signal
                    dataObjectContainer.SignalUpdated();
                }
            }
        }

        //Static function to return the results data object from a data object container
        public static AUTODYNResultsDataObject GetResultsDataObjectFromContainer(DataObjectContainer dataObjContainer)
        {
            // Like the other getters, this one enumerates while holding the container's read
            // lock.
            AUTODYNResultsDataObject resDataObject = null;

            using (dataObjContainer.LockForReads())
            {
                foreach (DataObject dataObject in dataObjContainer.GetAllDataObjects())
                {
                    // The first results object found wins through the break; the method returns
                    // null if there is none.
                    resDataObject = dataObject as AUTODYNResultsDataObject;
                    if (resDataObject != null)
                        break;
                }
            }
            return resDataObject;
        }

        //Static function to return the path and name of the port file of AutoDyn
        public static string GetADPortFilePath()
        {
            // Uses the configured temp path first and expands $(TMP) only when that path is empty.
            // For example, a temp path T gives T\wbipcport.ipc. If both sources are empty, the
            // empty string is returned with no file name appended.
            string aPortFilePath = ApplicationConfiguration.DefaultConfiguration.GetTempPath();
            if(aPortFilePath.Length > 0)
            {
                aPortFilePath += "\\wbipcport.ipc";
            }
            else
            {
                aPortFilePath = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand("$(TMP)");
                if (aPortFilePath.Length > 0)
                {
                    aPortFilePath += "\\wbipcport.ipc";
                }
            }
            return aPortFilePath;
        }

        /// <summary>
        /// Static counter shared by every caller. It starts at zero and changes only by one step
        /// per call: AddRemoveRequest raises it, DelRemoveRequest lowers it, and
        /// GetRemoveRequestCount reads it.
        /// </summary>
        private static int iRemoveRequests = 0;
        public static void AddRemoveRequest() { ++iRemoveRequests;}
        public static void DelRemoveRequest() { --iRemoveRequests;}
        public static int GetRemoveRequestCount() { return iRemoveRequests; }

        /// <summary>
        /// Sends the solution's SystemName as the title, using the same "PNM" message code as
        /// SendWindowTitle.
        /// </summary>
        public static void SendWindowTitleToAutodyn(AUTODYNIPC ipc, AUTODYNSolutionDataObject solnDataObject)
        {
            string sCode = "PNM";
            ipc.SendMessageToAd(sCode, solnDataObject.SystemName);
        } 

        /// <summary>
        /// Sends any title string under the "PNM" code through the given IPC channel.
        /// </summary>
        public static void SendWindowTitle(AUTODYNIPC ipc, string title)
        {
            string sCode = "PNM";
            ipc.SendMessageToAd(sCode, title);
        }

        /// <summary>
        /// Searches the project's results containers for one whose unique system directory name
        /// equals the solution container's. It returns the first match in enumeration order, or
        /// null when none matches.
        /// </summary>
        public static DataContainerReference GetMatchingResultsCell(IFullContext context, DataContainerReference dcrSolution)
        {
            IEnumerable<DataContainerReference> dcrs;
            // The list of results containers is fetched while the solution container's read lock
            // is held. The directory-name queries below run after the lock is released.
            using(context.ContainerReadLock(dcrSolution))
                dcrs = context.Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results");
            foreach (DataContainerReference dcr in dcrs)
            {
                string solDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, dcr);
                // The name for dcrSolution is queried again on every pass, so two queries run per
                // candidate.
                string resDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, dcrSolution);
                if (resDir == solDir)
                    return dcr;
            }
            return null;
        }

        /// <summary>
        /// Works the same way as GetMatchingResultsCell in reverse: returns the first solution
        /// container that shares the results container's unique system directory name, or null.
        /// </summary>
        public static DataContainerReference GetMatchingSolutionCell(IFullContext context, DataContainerReference dcrResults)
        {
            IEnumerable<DataContainerReference> dcrs;
            using (context.ContainerReadLock(dcrResults))
                dcrs = context.Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
            foreach (DataContainerReference dcr in dcrs)
            {
                string solDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, dcr);
                string resDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, dcrResults);
                if (solDir == resDir)
                    return dcr;
            }
            return null;
        }

        /// <summary>
        /// Runs the same search as the IFullContext overload, for callers that hold only an
        /// IQueryContext.
        /// </summary>
        public static DataContainerReference GetMatchingSolutionCell(IQueryContext context, DataContainerReference dcrResults)
        {
            IEnumerable<DataContainerReference> dcrs;
            using (context.ContainerReadLock(dcrResults))
                dcrs= context.Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
            foreach (DataContainerReference dcr in dcrs)
            {
                string solDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, dcr);
                string resDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, dcrResults);
                if (solDir == resDir)
                    return dcr;
            }
            return null;
        }

        /// <summary>
        /// Re-points the container's solution data object at the project's current file references,
        /// and falls back to scanning the ATD addin directory. Returns early when the container
        /// holds no solution object.
        /// </summary>
        public static void RefreshSolutionData(IFullContext context, DataContainerReference container)
        {
            AUTODYNSolutionDataObject masterSol = GetSolutionDataObjectFromContainerRef(context.Project, container);

            if (masterSol == null)
                return;
            
            // The original values are captured before the loop because the loop overwrites these
            // properties on masterSol. Every comparison below uses these snapshots, not the
            // updated values.
            string filename     = masterSol.FileName;
            string directory    = masterSol.Directory;
            DataReference fref  = masterSol.FileReference;
            DataReference caref = masterSol.CAERepReference;

            string loc = null;

            // Only a match on the main file clears this flag. A CAERep match alone leaves it set,
            // so the directory search still runs.
            bool notfound = true;

            ReadOnlyCollection<DataReference> fileRefs = null;
            using (context.ContainerReadLock(context.Project.FileManager.ContainerReference))
                fileRefs = context.Project.FileManager.CurrentFiles;

            // The loop never breaks. When several files match, the last one in CurrentFiles
            // decides the final FileName, FileReference and Directory. Files that match neither
            // reference, including every file when fref is null, go to the bare-name comparison.
            foreach (DataReference dr in fileRefs)
            {
                //various different ways to determine the file which is changed

                //check CAERep file reference first
                if (caref != null && dr.Name == caref.Name)
                {
                    masterSol.CAERepReference = dr;
                }
                //Check main .adres binary reference
                else if (fref != null && dr.Name == fref.Name)
                {
                    masterSol.FileReference = dr;
                    // Location is read from the file's data model properties, and FileName and
                    // Directory are rebuilt from it. For example, a location A\B\x gives FileName
                    // A\B\x and Directory A\B.
                    loc = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, dr, "Location");
                    masterSol.FileName = loc;
                    masterSol.Directory = System.IO.Path.GetDirectoryName(loc);
                    notfound = false;
                }
                //if not matching references, then check the filename
                else
                {
                    // Matches by bare file name. A stored FileName P\x and a current file at Q\x
                    // both give x, so the solution is re-pointed to Q\x with Directory Q.
                    loc = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, dr, "Location");
                    string loc1 = System.IO.Path.GetFileName(loc);
                    string loc2 = System.IO.Path.GetFileName(filename);
                    if (loc1 == loc2)
                    {
                        masterSol.FileName = loc;
                        masterSol.FileReference = dr;
                        masterSol.Directory = System.IO.Path.GetDirectoryName(loc);
                        notfound = false;
                    }
                }
            }   //end loop over current files in the file manager

            //the last-ditch attempt, if we haven't found a matching file, is to look for an ATD file in the relevant directory
            if (notfound)
            {
                // masterSol.FileName still holds the original value here, because no branch of the
                // loop assigned it.
                string filename2 = System.IO.Path.GetFileName(masterSol.FileName);
                string ad_cellname = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                // The search directory is the active addin directory for "ATD" under the
                // container's unique system directory name. Directory.GetFiles throws if that
                // directory does not exist.
                string dir = context.Project.FileManager.GetActiveAddinDirectoryPath(ad_cellname, "ATD");
                string[] files = System.IO.Directory.GetFiles(dir);
                foreach (string f in files)
                {
                    string f2 = System.IO.Path.GetFileName(f);
                    if (f2 == filename2)
                    {
                        // The first file with the same bare name wins: it is registered with the
                        // file manager and the returned reference is stored. Nothing changes when
                        // no file matches.
                        masterSol.FileName = f;
                        masterSol.Directory = System.IO.Path.GetDirectoryName(f);

                        DataReference fr = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, f, null, null);
                        masterSol.FileReference = fr;
                        break;
                    }
                }
            }   //end clause to handle case where ATD file also not matched
        }

        /// <summary>
        /// Returns true only when the container's sources include the key "MechanicalSetup". A null
        /// context or container gives false without running the query.
        /// </summary>
        static private bool ConnectedToSimulationSetup(IQueryContext context, DataContainerReference container)
        {
            if (context == null || container == null)
                return false;

            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);

            if (sources.ContainsKey("MechanicalSetup"))
                return true;

            return false;
        }

        /// <summary>
        /// Copies the files named by the CAERep document at caerep, plus the CAERep itself, from
        /// its directory into adloc, overwriting existing copies. files and output are parallel
        /// lists: entry i of each holds the source and destination of the same file.
        /// </summary>
        public static void CopyFilesLocal(string caerep, string adloc, IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            List<string> files = new List<string>();
            List<string> output = new List<string>();
            string caerepDirectory = Path.GetDirectoryName(caerep);
            string errmsg = "";

            XPathDocument caerepDocument = new XPathDocument(caerep);
            XPathNavigator nav = caerepDocument.CreateNavigator();
            // The CAERep is copied under the fixed name CAERep.xml from its directory, whatever
            // the name of the file passed in.
            files.Add(caerepDirectory + "\\CAERep.xml");
            output.Add(adloc + "\\CAERep.xml");
            string f_materials = GetMaterialsFileName(nav);
            string f_parts = GetPartsFileName(nav);
            string f_assembly = GetAssemblyFileName(nav);
            string f_indepmesh = GetIndepependentMeshFileName(nav);
            string f_result = "file.rst";
            // Materials, parts and assembly are required. If any getter returned the empty string,
            // the three names go into the message and nothing is copied.
            if (f_materials == "" || f_parts == "" || f_assembly == "")
            {
                errmsg = "Could not get all the file names from the CAERep.\n" + f_materials + "\n" + f_parts + "\n" + f_assembly;
                throw new ApplicationException(errmsg);
            }
            files.Add(caerepDirectory + "\\" + f_assembly);
            output.Add(adloc + "\\" + f_assembly);

            files.Add(caerepDirectory + "\\" + f_parts);
            output.Add(adloc + "\\" + f_parts);

            files.Add(caerepDirectory + "\\" + f_materials);
            output.Add(adloc + "\\" + f_materials);
            // file.rst is added only when it already exists in the source directory, so its
            // absence is not an error.
            if(File.Exists(caerepDirectory + "\\" + f_result))
            {
                files.Add(caerepDirectory + "\\" + f_result);
                output.Add(adloc + "\\" + f_result);
            }
            // A missing independent mesh is allowed unless the container has a MechanicalSetup
            // source. In that case a user-readable failure is raised before any file is copied.
            if (f_indepmesh != "") // This is optional.
            {
                files.Add(caerepDirectory + "\\" + f_indepmesh);
                output.Add(adloc + "\\" + f_indepmesh);
            }
            else if(ConnectedToSimulationSetup(context, container))
            {
                throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("Failed to refresh upstream data as one or more files are missing. The upstream data may have been generated in a previous release. Please regenerate the upstream data."));
            }
            // Copies in list order: CAERep, assembly, parts, materials, then the optional files.
            // The first missing source throws, and any files copied before it stay in adloc.
            for (int i = 0; i < files.Count; i++)
            {
                if (File.Exists(files[i]))
                {
                    File.Copy(files[i], output[i], true);
                }
                else
                {
                    errmsg = "Could not copy all the required input files.\n" + files[i];
                    throw new ApplicationException(errmsg);
                }
            }
        }

        /// <summary>
        /// Returns the text of the first PartsAssembly node that contains ".bin" in any letter
        /// case, keeping its original case, or the empty string when no node matches. The other
        /// three name getters follow the same pattern with their own path and extension.
        /// </summary>
        public static string GetPartsFileName(XPathNavigator nav)
        {
            string sval = "";
            bool found = false;
            XPathNodeIterator it = nav.Select("/CAERep/GeometryRep/PartsAssembly");
            while (it.MoveNext() && !found)
            {
                XPathNavigator cur = it.Current.Clone();
                if (cur.Value.ToString().ToLower().Contains(".bin"))
                {
                    sval = cur.Value.ToString();
                    found = true;
                }
            }
            return sval;
        }
        /// <summary>
        /// Runs the same scan over MaterialLibraryRep, matching ".xml". An empty result means not
        /// found, and CopyFilesLocal treats it as an error.
        /// </summary>
        public static string GetMaterialsFileName(XPathNavigator nav)
        {
            string sval = "";
            bool found = false;
            XPathNodeIterator it = nav.Select("/CAERep/MaterialLibraryRep");
            while (it.MoveNext() && !found)
            {
                XPathNavigator cur = it.Current.Clone();
                if (cur.Value.ToString().ToLower().Contains(".xml"))
                {
                    found = true;
                    sval = cur.Value.ToString();
                }
            }
            return sval;
        }
        /// <summary>
        /// Runs the same scan over AssemblyMesh nodes for a ".bin" value.
        /// </summary>
        public static string GetAssemblyFileName(XPathNavigator nav)
        {
            string sval = "";
            bool found = false;
            XPathNodeIterator it = nav.Select("/CAERep/MeshRep/AssemblyMesh");
            while (it.MoveNext() && !found)
            {
                XPathNavigator cur = it.Current.Clone();
                if (cur.Value.ToLower().Contains(".bin"))
                {
                    sval = cur.Value;
                    found = true;
                }
            }
            return sval;
        }
        /// <summary>
        /// Runs the same scan over IndependentMesh for ".bin". CopyFilesLocal accepts an empty
        /// result unless a MechanicalSetup source exists.
        /// </summary>
        public static string GetIndepependentMeshFileName(XPathNavigator nav)
        {
            string sval = "";
            bool found = false;
            XPathNodeIterator it = nav.Select("/CAERep/MeshRep/IndependentMesh");
            while (it.MoveNext() && !found)
            {
                XPathNavigator cur = it.Current.Clone();
                if (cur.Value.ToLower().Contains(".bin"))
                {
                    sval = cur.Value;
                    found = true;
                }
            }
            return sval;
        }

        /// <summary>
        /// Returns true as soon as any initial-condition caption contains neither "velocity" nor
        /// "none", ignoring case. Captions such as "None" or "Velocity" give false, and so does a
        /// document with no captions.
        /// </summary>
        public static bool IsImplicitLinked(XPathNavigator nav)
        {
            XPathNodeIterator it = nav.Select("/CAERep/EngineeringRep/BCRep/InitialConditionsRep/Caption");
            while (it.MoveNext())
            {
                XPathNavigator infields = it.Current.Clone();
                string tmp = infields.Value.ToString().ToLower();
                if (tmp.Contains("velocity") == false && tmp.Contains("none") == false)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves the container's master component, then the system that owns it. Any exception
        /// from either query is swallowed and reported as null.
        /// </summary>
        public static DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                DataReference component = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
                return GetSystemForComponentQuery.InvokeAndWait(context, component);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Binds system to a SystemEntity and returns the first of its containers whose type string
        /// equals type exactly. Returns null when binding fails or no container matches.
        /// </summary>
        public static DataContainerReference GetDataContainerReferenceByContainerType(string type, IQueryContext context, DataReference system)
        {
            //use that system to get the container of the given type.
            SystemEntity systemEntity = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.TryBind<SystemEntity>(context, system);
            if (systemEntity == null)
            {
                return null;
            }

            return systemEntity.ContainsContainers.FirstOrDefault(container => context.Project.GetContainerType(container) == type);
        }

        /// <summary>
        /// Returns up to two containers, the AUTODYN solution container first and then the results
        /// container, each added only if found. A null system gives an empty list.
        /// </summary>
        public static List<DataContainerReference> GetAllContainersInSystem(IProtectedContext context, DataReference system)
        {
            List<DataContainerReference> containers = new List<DataContainerReference>();
            if (system != null)
            {
                //use that system to get the solution cell.
                DataContainerReference ADSolution = Utilities.GetDataContainerReferenceByContainerType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", context, system);
                if (ADSolution != null)
                {
                    containers.Add(ADSolution);
                }

                //use that system to get the results cell.
                DataContainerReference ADResults = Utilities.GetDataContainerReferenceByContainerType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results", context, system);
                if (ADResults != null)
                {
                    containers.Add(ADResults);
                }
            }

            return containers;
        }

        /// <summary>
        /// Uses the container's first component; First throws InvalidOperationException when the
        /// query returns none. A missing component state is reported as NotYetAvailable.
        /// </summary>
        public static State GetCellState(IQueryContext context, DataContainerReference container)
        {
            DataReference cell = GetComponentsForContainerQuery.InvokeAndWait(context, container, false).First();
            ComponentState cellState = GetComponentStateQuery.InvokeAndWait(context, cell);
            if (cellState == null)
            {
                return State.NotYetAvailable;
            }

            return cellState.State;
        }

        public static bool IsAnyContainerRefreshRequired(IProtectedContext context, List<DataContainerReference> containers)
        {
            // Any stops at the first RefreshRequired, so later containers are not queried. An
            // empty list gives false.
            return containers.Select(container => GetCellState(context, container)).Any(state => state == State.RefreshRequired);
        }

        /// <summary>
        /// Returns true only when the cell state is exactly Unfulfilled; any other state, including
        /// NotYetAvailable, gives false.
        /// </summary>
        public static bool IsContainerUnfufilled(IProtectedContext context, DataContainerReference container)
        {
            State state = GetCellState(context, container);
            if (state != State.Unfulfilled)
            {
                return false;
            }
            return true;
        }

    }

}
