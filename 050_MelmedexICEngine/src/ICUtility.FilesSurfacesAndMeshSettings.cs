/*
 * Static helpers for the ICE add-in that hold name and unit lookup tables, copy or delete project
 * files, and read or write settings stored as properties on the ICE setup entity. Most accessors
 * first resolve the setup container and entity through GetICESetupDataRefAndDataContainerRef, then
 * run a get or set query on a named property such as "IsoSurfaces", "AdditionalQuanities" or
 * "BCSaveFlag", so each call works on current project state rather than on a cached copy. Several
 * readers scan the solver settings file for a keyword line and take the token that follows it.
 * Mesh settings move between the add-in's "name=value;" form and the AMP "Key-value;" form through
 * a two-way key map. The file dialogs share one remembered browse directory, and the setup
 * component reference is kept in a static field set by setICESetupComponent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.UI;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEngine
{
    /// <summary>
    /// Class containing all ICE utility functions
    /// </summary>
    public partial class ICUtility
    {
        /// <summary>
        /// Get quantity display name - solver variable name dictionary
        /// </summary>
        /// <param name="oDictionary"></param>
        internal static void getQaunityWriteNameDictionary(ref Dictionary<string, string> oDictionary)
        {
            // Adds entries to the caller's dictionary without clearing it, and overwrites any
            // existing keys. Each entry maps a UI display name to a solver field name. Several
            // spellings and synonyms share one target: "Static pressure" and "Pressure" both yield
            // "pressure", and "Turbulent kinetic energy" and "Turbulent kenetic energy" both yield
            // "tke".
            oDictionary["Static pressure"] = "pressure";
            oDictionary["Pressure"] = "pressure";
            oDictionary["Absolute pressure"] = "absolute-pressure";
            oDictionary["Density"] = "density";
            oDictionary["Velocity"] = "velocity-magnitude";
            oDictionary["Velocity magnitude"] = "velocity-magnitude";
            oDictionary["Velocity-Magnitude"] = "velocity-magnitude";
            oDictionary["Mach number"] = "mach-number";
            oDictionary["Cell Reynold’s number"] = "cell-reynolds-number";
            oDictionary["Temperature"] = "temperature";
            oDictionary["Static temperature"] = "temperature";
            oDictionary["Total temperature"] = "total-temperature";
            oDictionary["Enthalpy"] = "enthalpy";
            oDictionary["Entropy"] = "entropy";
            oDictionary["Turbulent kinetic energy"] = "tke";
            oDictionary["Turbulent kenetic energy"] = "tke";
            oDictionary["Turbulent intensity"] = "turb-intensity";
            oDictionary["Turbulent dissipation rate"] = "tdr";
            oDictionary["Turbulent viscosity"] = "viscosity-turb";
            oDictionary["Turbulent viscosity ratio"] = "viscosity-ratio";
            oDictionary["Wall Yplus"] = "y-plus";
            oDictionary["Total surface heat flux"] = "heat-flux";
            oDictionary["Cell equivolume skew"] = "cell-equivolume-skew";
            oDictionary["Dpm concentration"] = "dpm-concentration";
            oDictionary["Mean mixture fraction"] = "fmean";
            oDictionary["Mixture fraction variance"] = "fvar";
            oDictionary["Progress variable"] = "premixc";
            oDictionary["Turbulent flame speed"] = "turbulent-flame-speed";
            oDictionary["Inert mass fraction"] = "inert";
        }

        /// <summary>
        /// Rebuilds two static tables that chain a setting name to a unit suffix.
        /// _variableToQauntity gives the quantity kind, and _qauntityToUnit gives its bracketed
        /// unit. For example "Engine Speed" resolves to "ang-velocity" and then "(rpm)", while "SOI
        /// Radius" resolves to "distanceMM" and then "(mm)".
        /// </summary>
        internal static void setUnitMaps()
        {
            // Clearing first means repeated calls leave the same contents, and it drops anything
            // added to the table since the last rebuild.
            _qauntityToUnit.Clear();
            _qauntityToUnit["pressure"] = "(pascal)";
            _qauntityToUnit["temperature"] = "(k)";
            _qauntityToUnit["angle"] = "(deg)";
            _qauntityToUnit["time"] = "(s)";
            _qauntityToUnit["distance"] = "(m)";
            _qauntityToUnit["distanceMM"] = "(mm)";
            _qauntityToUnit["no_unit"] = "";
            _qauntityToUnit["velocity"] = "(m/s)";
            _qauntityToUnit["turbulent_kinetic_energy"] = "(m2/s2)";
            _qauntityToUnit["turbulent_dissipation_rate"] = "(m2/s3)";
            _qauntityToUnit["energy"] = "(j)";
            _qauntityToUnit["mass_flow"] = "(kg/s)";
            _qauntityToUnit["ang-velocity"] = "(rpm)";

            // Keys here are UI labels. The three velocity components share one quantity kind, as
            // do the position and centre coordinates.
            _variableToQauntity.Clear();
            _variableToQauntity["Gauge Pressure"] = "pressure";
            _variableToQauntity["Pressure"] = "pressure";
            _variableToQauntity["X Velocity"] = "velocity";
            _variableToQauntity["Y Velocity"] = "velocity";
            _variableToQauntity["Z Velocity"] = "velocity";
            _variableToQauntity["Temperature"] = "temperature";
            _variableToQauntity["Mass Flow Rate"] = "mass_flow";
            _variableToQauntity["X-Position"] = "distance";
            _variableToQauntity["Y-Position"] = "distance";
            _variableToQauntity["Z-Position"] = "distance";
            _variableToQauntity["Diameter"] = "distance";
            _variableToQauntity["Start CA"] = "angle";
            _variableToQauntity["End CA"] = "angle";
            _variableToQauntity["Velocity Magnitude"] = "velocity";
            _variableToQauntity["Cone Angle"] = "angle";
            _variableToQauntity["Cone Radius"] = "distance";
            _variableToQauntity["Total Flow Rate"] = "mass_flow";
            _variableToQauntity["Min Diameter"] = "distance";
            _variableToQauntity["Max Diameter"] = "distance";
            _variableToQauntity["Mean Diameter"] = "distance";
            _variableToQauntity["X-Center"] = "distance";
            _variableToQauntity["Y-Center"] = "distance";
            _variableToQauntity["Z-Center"] = "distance";
            _variableToQauntity["Initial Radius"] = "distance";
            _variableToQauntity["Transition Radius"] = "distance";
            _variableToQauntity["Start Crank Angle"] = "angle";
            _variableToQauntity["End Crank Angle"] = "angle";
            _variableToQauntity["Duration"] = "time";
            _variableToQauntity["Energy"] = "energy";
            _variableToQauntity["Turbulent Kinetic Energy"] = "turbulent_kinetic_energy";
            _variableToQauntity["Turbulent Dissipition Rate"] = "turbulent_dissipation_rate";
            _variableToQauntity["Engine Speed"] = "ang-velocity";
            _variableToQauntity["Point X"] = "distance";
            _variableToQauntity["Point Y"] = "distance";
            _variableToQauntity["Point Z"] = "distance";
            _variableToQauntity["Radius"] = "distance";
            _variableToQauntity["SOI Radius"] = "distanceMM";
            _variableToQauntity["Mesh Size"] = "distanceMM";
        }

        /// <summary>
        /// Copies a given ICE file to the ICEngine Setup dump path.
        /// </summary>
        /// <param name="iFilePath">File to copy</param>
        internal static string CopyAndRegisterICEFile(string iFilePath, IProtectedContext context = null)
        {
            // The input path is the fallback result. It is returned unchanged when the file does
            // not exist or when any later step throws.
            string lReturn = iFilePath;
            if (context == null)
                context = CurrentContext.AsCommandContext;
            try
            {
                if (File.Exists(iFilePath) == true)
                {
                    DataContainerReference iceSetupComponent;
                    DataReference lSystemReference;
                    GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out lSystemReference,context);

                    Melmedex.Core.DataModel.DataReference dataRefOfMechanicalSystem = Addin.GetSystemReferenceFromContainerReference(context, iceSetupComponent);

                    // The system's unique directory name starts the returned path. The result
                    // joins that name, Addin.AddinName and the source file name with Path.Combine,
                    // so a source ending in bc.prof yields the directory name, then the add-in
                    // name, then bc.prof.
                    string dirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, iceSetupComponent);
                    string lDesignPointDir = context.Project.FileManager.DesignPointWorkDirectoryName;
                    // Asks the file manager for this system's add-in directory under the design
                    // point work directory, with the final flag set to true, before the copy runs.
                    context.Project.FileManager.GetAddinDirectoryPath(lDesignPointDir, dirName, Addin.AddinName, true);
                    lReturn = Path.Combine(dirName, Addin.AddinName);
                    string iFileName = Path.GetFileName(iFilePath);
                    lReturn = Path.Combine(lReturn, iFileName);

                    // The copy runs after the result path is built. If the copy command throws,
                    // the catch block below resets the result to the source path.
                    Commands.ICECopyFile.InvokeAndWait(context, iceSetupComponent, iFilePath);
                }
            }
            catch (Exception lExp)
            {
                // Any exception is absorbed here, so the caller receives the source path exactly
                // as in the missing-file case.
                lReturn = iFilePath;
            }

            return lReturn;
        }

        internal static void DeletFile(string iPath, IProtectedContext context = null)
        {
            if(context == null)
                context = CurrentContext.AsCommandContext;
            // Without a command context, either passed in or current, the method returns without
            // deleting anything.
            if (context == null) return;

            DataContainerReference oICESetupDataContainer;
            DataReference oICESetupData;
            // Resolves the ICE data entity through GetICEDataRefAndDataContainerRef with a null
            // context. The entity, not the container, is handed to the delete command.
            GetICEDataRefAndDataContainerRef(out oICESetupDataContainer, out oICESetupData,null);

            try
            {
                // The three boolean arguments go straight to DeleteFileCommand. Any exception it
                // raises is swallowed, so a failed delete gives the caller no signal.
                DeleteFileCommand.InvokeAndWait(context, oICESetupData, iPath, true, false, true);
            }
            catch
            {
            }
        }

        internal static void DeletDirectory(string iPath, IProtectedContext context = null)
        {
            if (context == null)
                context = CurrentContext.AsCommandContext;
            // Uses the same context fallback as DeletFile: without a command context nothing is
            // deleted.
            if (context == null) return;
            DataContainerReference oICESetupDataContainer;
            DataReference oICESetupData;
            GetICEDataRefAndDataContainerRef(out oICESetupDataContainer, out oICESetupData,null);

            try
            {
                List<string> oFailedDeletionFiles = new List<string>();
                // DeleteDirectoryFilesCommand receives a fresh list to collect names it could not
                // delete. That list and any exception both stay inside this method.
                DeleteDirectoryFilesCommand.InvokeAndWait(context, iPath, true, false, true, true, oFailedDeletionFiles);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Back up the add-in, mesh and geometry files of the system
        /// </summary>
        internal static void BackupICEFiles(IProtectedContext context = null,
            DataContainerReference ICESetupDataContainer = null, DataReference ICESetupData = null)
        {
            if (context == null)
                context = CurrentContext.AsCommandContext;
            // Without a command context there is no project file manager to back up with, so the
            // method returns.
            if (context == null) return;
            
            // Only a missing container triggers the lookup, which fills both references. A
            // container passed without its data entity leaves the entity null, and only the
            // container is used below.
            if (ICESetupDataContainer == null)
            {
                GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainer, out ICESetupData,null);
            }
            string dirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context,
                ICESetupDataContainer);

            // Backs up three folders of the same system directory in turn: the add-in folder,
            // "Mesh" and "DM".
            context.Project.FileManager.BackupAddinFiles(dirName, Addin.AddinDirName);
            context.Project.FileManager.BackupAddinFiles(dirName, "Mesh");
            context.Project.FileManager.BackupAddinFiles(dirName, "DM");
        }

        /// <summary>
        /// Setting the ICESetup data
        /// </summary>
        /// <param name="iceSetupComponent"></param>
        public static void setICESetupComponent(DataContainerReference iceSetupComponent)
        {
            // Stores the reference in a static field shared by all callers. getICESetupComponent
            // hands back whatever was last stored here.
            _iceSetupComponent = iceSetupComponent;
        }

        /// <summary>
        /// Getting the ICE setup data
        /// </summary>
        /// <param name="iceSetupComponent"></param>
        internal static void getICESetupComponent(out DataContainerReference iceSetupComponent)
        {
            iceSetupComponent = _iceSetupComponent;
        }

        /// <summary>
        /// Boundary condition file saved flag. This flag is changed whenever BC
        /// file is modified.
        /// </summary>
        /// <param name="iValue"></param>
        internal static void setbcFileSaved(bool iValue)
        {
            DataContainerReference iceSetupComponent;
            DataReference oICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out oICESetupData,null);
            // Persists the flag as the "BCSaveFlag" property of the ICE setup entity, so it is
            // kept with the project rather than in memory.
            SetEntityPropertyCommand.InvokeAndWait(oICESetupData, "BCSaveFlag", iValue);
        }

        /// <summary>
        /// Boundary condition file saved flag. This flag is changed whenever BC
        /// file is modified.
        /// </summary>
        internal static bool getbcfileSaved()
        {
            bool lBCFileStatusFlag = true;
            DataContainerReference iceSetupComponent;
            DataReference lICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out lICESetupData,null);
            // The stored value is unboxed directly to bool, so the property must already hold a
            // boolean. The initial true is replaced by the stored value.
            lBCFileStatusFlag = (bool)(GetEntityPropertyQuery.InvokeAndWait(lICESetupData, "BCSaveFlag"));
            return lBCFileStatusFlag;
        }

        internal static void getIsoSurfaceDictionary(ref Dictionary<string, string> oDictionary)
        {
            DataContainerReference iceSetupComponent;
            DataReference lICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out lICESetupData,null);
            // Replaces the caller's reference with the dictionary returned for "IsoSurfaces".
            // Whatever the caller passed in is discarded, not merged.
            oDictionary = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICESetupData, "IsoSurfaces");
        }
        
        internal static void getIsoSurfaceList(ref List<string> oDictionary)
        {
            DataContainerReference iceSetupComponent;
            DataReference lICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out lICESetupData, null);
            Dictionary<string, string> lISODictionary = new Dictionary<string,string>();
            // The freshly built dictionary is immediately replaced by the stored one, and only its
            // keys are used.
            lISODictionary = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICESetupData, "IsoSurfaces");
            foreach (string lKey in lISODictionary.Keys)
            {
                // Keys are appended without clearing the caller's list, so calling twice with the
                // same list duplicates every name.
                oDictionary.Add(lKey);
            }
        }
        internal static void getPostPlaneSurfaces(ref List<string> oList)
        {
            // Builds the post-processing surface list. Iso-surface names come first in stored key
            // order, followed by view-entity names merged with new-surface names and sorted
            // together. For example, iso {"iso1"}, views ["zplane","cut"] and new surfaces ["mid"]
            // give ["iso1","cut","mid","zplane"].
            oList.Clear();
            List<string> lNSList = GetNSList(1); // new surfaces
            List<string> lViewList = GetPostPlaneViewList(); // View Entities.
            List<string> lISOList = new List<string>();
            getIsoSurfaceList(ref lISOList);
            for (int i = 0; i < lISOList.Count; i++)
            {
                oList.Add(lISOList[i]);
            }

            for (int i = 0; i < lNSList.Count; i++)
            { 
                // New-surface names are added into the list from GetPostPlaneViewList so that a
                // single sort orders both groups. Iso-surface names are not sorted.
                lViewList.Add(lNSList[i]);
            }

            lViewList.Sort();
            for(int i=0;i<lViewList.Count;i++)
            {
                oList.Add(lViewList[i]);
            }
        }

        internal static void setIsoSurfaceDictionary(Dictionary<string, string> iDictionary)
        {
            DataContainerReference iceSetupComponent;
            DataReference lICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out lICESetupData,null);
            // Overwrites the whole "IsoSurfaces" property with the given dictionary.
            SetEntityPropertyCommand.InvokeAndWait(lICESetupData, "IsoSurfaces", iDictionary);
        }

        internal static void deleteIsoSurface(string iSurface)
        {
            DataContainerReference iceSetupComponent;
            DataReference lICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out lICESetupData,null);
            Dictionary<string, string> lDictionary = new Dictionary<string, string>();
            lDictionary = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICESetupData, "IsoSurfaces");
            // Removal of an absent name is skipped, but the dictionary is written back in every
            // case.
            if (lDictionary.ContainsKey(iSurface))
            {
                lDictionary.Remove(iSurface);
            }
            SetEntityPropertyCommand.InvokeAndWait(lICESetupData, "IsoSurfaces", lDictionary);
        }
        internal static List<string> getExtraVariableList(string iQtyType)
        {
            List<string> lList = new List<string>();
            DataContainerReference iceSetupComponent;
            DataReference lICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out lICESetupData,null);
            Dictionary<string, string> lDictionary = new Dictionary<string, string>();
            // "AdditionalQuanities" maps a quantity type to a semicolon-separated list of names. A
            // type with no entry returns an empty list.
            lDictionary = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICESetupData, "AdditionalQuanities");
            if (lDictionary.ContainsKey(iQtyType) == false) return lList;
            string lString = lDictionary[iQtyType];
            string[] lStringList = lString.Split(new char[] { ';' });
            for (int lCount = 0; lCount < lStringList.Length; lCount++)
            {
                // Blank pieces, such as the empty tail after the final ';', are dropped. Kept
                // pieces are added untrimmed, so "tke; tdr;" gives "tke" and " tdr".
                if (string.IsNullOrEmpty(lStringList[lCount].Trim()) == false)
                {
                    lList.Add(lStringList[lCount]);
                }
            }
            return lList;
        }

        internal static void addExtraQaunity(string iQtyType, string iQuntity)
        {
            DataContainerReference iceSetupComponent;
            DataReference lICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out lICESetupData,null);
            Dictionary<string, string> lDictionary = new Dictionary<string, string>();
            lDictionary = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICESetupData, "AdditionalQuanities");
            // The name is trimmed before the checks, and an empty result leaves the property
            // untouched.
            iQuntity = iQuntity.Trim();
            if (String.IsNullOrEmpty(iQuntity)) return;
            string lList = "";
            if (lDictionary.ContainsKey(iQtyType)) lList = lDictionary[iQtyType];
            // A name counts as present when the name followed by ';' appears anywhere in the
            // stored text, and then nothing is written. With "tke;" stored, adding "tke" changes
            // nothing, while adding "tdr" stores "tke;tdr;".
            if (lList.IndexOf(iQuntity + ";") >= 0) return;
            lList = lList + iQuntity + ";";
            lDictionary[iQtyType] = lList;
            SetEntityPropertyCommand.InvokeAndWait(lICESetupData, "AdditionalQuanities", lDictionary);
        }
        
        /// <summary>
        /// Browse file
        /// </summary>
        /// <param name="value"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        internal static string BrowseFile(string value, string filter = "")
        {
            // Opens in the directory remembered from the last successful pick, then remembers the
            // chosen file's directory for the next dialog. A cancelled dialog leaves the
            // remembered directory as it was.
            FileDialogReturnData fileData = UIUtilities.ShowOpenFileDialog(value, true, _browseDirectory, "", filter, 1);
            string lFilePath = fileData.SelectedPath;
            if (!string.IsNullOrEmpty(lFilePath))
            {
                _browseDirectory = Path.GetDirectoryName(lFilePath);
            }
            return lFilePath;
        }

        /// <summary>
        /// Save file
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static string SaveFile(string value)
        {
            // Shares the remembered directory with the other dialogs and proposes
            // "ICESettings.xml" as the file name.
            FileDialogReturnData fileData = UIUtilities.ShowSaveFileDialog(value, true, true, _browseDirectory, "ICESettings.xml",
                "Setting xml (.xml)|*xml", 1);
            string lFilePath = fileData.SelectedPath;
            if (!string.IsNullOrEmpty(lFilePath))
            {
                _browseDirectory = Path.GetDirectoryName(lFilePath);
            }
            return lFilePath;
        }

        /// <summary>
        /// Browse profile file.
        /// </summary>
        /// <param name="oSelectedIndex"></param>
        /// <returns></returns>
        internal static string BrowseProfileFile(ref int oSelectedIndex)
        {
            string title = "Browse profile file";
            FileDialogReturnData fileData;
            // A remembered directory that no longer exists is replaced by an empty initial
            // directory, so the dialog is not pointed at a deleted folder.
            if (Directory.Exists(_browseDirectory))
                fileData = UIUtilities.ShowOpenFileDialog(title, true, _browseDirectory, "",
                    "Profile Files (.prof)|*.prof|Transient Tables (.ttab)|*.ttab|CSV Files (.csv)|*.csv|All Files (*.*)|*.*", 0);
            else
            {
                string lBrowseDirectory = "";
                fileData = UIUtilities.ShowOpenFileDialog(title, true, lBrowseDirectory, "",
                    "Profile Files (.prof)|*.prof|Transient Tables (.ttab)|*.ttab|CSV Files (.csv)|*.csv|All Files (*.*)|*.*", 0);
            }
            string lFilePath = fileData.SelectedPath;
            // The chosen filter index is passed back so the caller can tell which kind was picked:
            // profile, transient table, CSV or all files.
            oSelectedIndex = fileData.SelectedFilterIndex;
            if (!string.IsNullOrEmpty(lFilePath))
            {
                _browseDirectory = Path.GetDirectoryName(lFilePath);
            }
            return lFilePath;
        }

        /// <summary>
        /// Get profile names.
        /// </summary>
        /// <returns></returns>
        public static List<string> GetProfileNames()
        {
            DataContainerReference iceSetupComponent;
            DataReference lICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out lICESetupData,null);
            List<string> oSelectionList = new List<string>();
            List<string> lNameList = new List<string>();
            // "Profiles" holds one ';'-separated record per profile, and only the first field is
            // listed, so "inlet;prof" gives "inlet". Sorting happens before the loop, and
            // "Constant" and "PROFILE EDITOR" are placed first, so those two always lead the
            // result.
            oSelectionList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lICESetupData, "Profiles");
            oSelectionList.Sort();
            lNameList.Add("Constant");
            lNameList.Add("PROFILE EDITOR");
            for (int i = 0; i < oSelectionList.Count; i++)
            {
                string[] lv = oSelectionList[i].Split(new char[] { ';' });
                if (lv.Length >= 1) lNameList.Add(lv[0]);
            }
            return lNameList;
        }

        /// <summary>
        /// check whether a string is an ASCII string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static bool IsASCII(string value)
        {
            // UTF-8 encodes a character in one byte only when its code point is below 128, so
            // equal byte and character counts mean every character is ASCII. "abc" gives 3 bytes
            // and 3 characters, so true. "é" gives 2 bytes for 1 character, so false.
            return System.Text.Encoding.UTF8.GetByteCount(value) == value.Length;
        }

        internal static string getDisplayString(string lName)
        {
            // Maps internal setting keys to labels shown in the UI, and any unlisted name is
            // returned unchanged. All checks run in sequence, but the keys are distinct, so at
            // most one label applies.
            string lReturn = lName;
            if (lName == "Blind Modifier") lReturn = "Blint Modifier";
            // This label contains a line break, so it displays on two lines.
            if (lName == "Deactivate Port") lReturn = "Deactivate Port\n(for closed valve)";
            if (lName == "Spark SOI") lReturn = "Local Refinement Around Spark";
            if (lName == "SOI Radius") lReturn = "Refinement Radius";
            if (lName == "Mesh Size") lReturn = "Reference Size";
            if (lName == "Chamber Decomposition") lReturn = "Decompose Chamber";
            if (lName == "AdaptiveTSEnabled") lReturn = "Enable Adaptive Timestep";
            if (lName == "maxCAStepSize") lReturn = "Max CA Step Size";
            if (lName == "minCAStepSize") lReturn = "Min CA Step Size";
            if (lName == "TSIncThreshold") lReturn = "Max CA Before Increasing Step Size";
            if (lName == "TSDecThreshold") lReturn = "Max CA Before Decreasing Step Size";
            if (lName == "Qauntity") lReturn = "Quantity";
            if (lName == "Inflation") lReturn = "Inflation in Chamber";
            if (lName == "Num_Inflation_Lyr") lReturn = "Number of Inflation Layers";


            return lReturn;
        }

        /// <summary>
        /// Gets a value indicating whether platform is Linux.
        /// </summary>
        public static bool IsLinux
        {
            get
            {
                // Any Unix-family platform reported by the runtime counts as Linux here.
                return Environment.OSVersion.Platform == PlatformID.Unix;
            }
        }

        /// <summary>
        /// Exposes the static lErrorMessage field as a readable and writable property shared by all
        /// callers.
        /// </summary>
        public static string ErrorMessage
        {
            get { return lErrorMessage; }
            set { lErrorMessage = value; }
        }

        internal static void GetCrankAngleFromDysettingFile(ref double oCrankAngle)
        {
            string lPath = "";
            getsolversettingFilePath(ref lPath);
            using (StreamReader lReader = new StreamReader(lPath))
            {
                // The result is reset to 0 once the file is open, so it stays 0 when no line
                // mentions "start_crank_angle". The first matching line wins.
                oCrankAngle = 0;
                string lRead;
                while ((lRead=lReader.ReadLine())!=null)
                {
                    if (lRead.IndexOf("start_crank_angle") >= 0)
                    {
                        // The line is split on single spaces and the second token taken, so the
                        // value must follow the key after exactly one space: "start_crank_angle
                        // 340" yields 340.
                        string[] lSplit = lRead.Split(new char[] { ' ' });
                        oCrankAngle = ConvertToDblICE(lSplit[1]);
                        break;
                    }
                }
            }
        }

        internal static void GetCylAxis(ref List<double> oCylAxis)
        {
            string lPath = "";
            getsolversettingFilePath(ref lPath);
            using (StreamReader lReader = new StreamReader(lPath))
            {
                // The caller's list is cleared first, so it stays empty when no line carries the
                // key.
                oCylAxis.Clear();
                string lRead;
                while ((lRead = lReader.ReadLine()) != null)
                {
                    if (lRead.IndexOf("cylinder_axis") >= 0)
                    {
                        // Removes the key and the parentheses, then splits on spaces and tabs, so
                        // "cylinder_axis (0 0 1)" yields 0, 0 and 1. The line must carry at least
                        // three numbers.
                        string lStr = lRead.Replace("cylinder_axis", "");
                        lStr = lStr.Replace("(", "");
                        lStr = lStr.Replace(")", "");
                        lStr = lStr.Trim();
                        string[] lSplit = lStr.Split(new char[] { ' ','\t' },StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < 3; i++)
                        {
                            oCylAxis.Add(ConvertToDblICE(lSplit[i]));
                        }
                        break;
                    }
                }
            }
        }

        internal static double GetRefsizeValue()
        {
            string lValue = "";
            // The value read from the solver settings is scaled by 1000, so 0.0015 in the file
            // becomes 1.5. The starting value is overwritten by the conversion.
            double lSize = 0.0010;
            GetValueFromDysettingFile("reference_mesh_size", ref lValue);
            lSize = ConvertToDblICE(lValue);
            lSize = lSize*1000;
            return lSize;
        }

        internal static void GetValueFromDysettingFile(string iProperty,ref string oValue)
        {
            string lPath = "";
            getsolversettingFilePath(ref lPath);
            using (StreamReader lReader = new StreamReader(lPath))
            {
                oValue ="";
                string lRead;
                while ((lRead = lReader.ReadLine()) != null)
                {
                    // Matches the property name anywhere in a line, so the first line containing
                    // it as a substring is used. The second whitespace-separated token becomes the
                    // value, and oValue stays empty when no line matches.
                    if (lRead.IndexOf(iProperty) >= 0)
                    {
                        string[] lSplit = lRead.Split(new char[]{' ','\t'},StringSplitOptions.RemoveEmptyEntries);
                        oValue = lSplit[1];
                        break;
                    }
                }
            }
        }
        internal static void setTimeStepChFlag(bool iValue)
        {
            DataContainerReference iceSetupComponent;
            DataReference oICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out oICESetupData,null);
            // Persists the timestep-changed flag as "FlagTimestepChanged" on the ICE setup entity,
            // where getTimeStepChFlag reads it back.
            SetEntityPropertyCommand.InvokeAndWait(oICESetupData,"FlagTimestepChanged", iValue);
        }

        internal static void convertToAMPSettingString(string iString, out string oStringMeshSize, out string oStringCombustion, IProtectedContext context = null)
        {
            if (context == null)
                context = CurrentContext.AsCommandContext;
            oStringMeshSize = "";
            // Splits add-in settings given as "name=value;" pairs into two AMP strings of
            // "Key-value;" pairs. The stored AMP mesh string decides the mode: when it is empty, a
            // new mesh string is assembled; otherwise each value is replaced inside it.
            GetMeshAMPSettings(ref oStringMeshSize,context);
            oStringCombustion = "";
            Dictionary<string, string> lAddinSetupData = new Dictionary<string, string>();
            Dictionary<string, string> lAMPData = new Dictionary<string, string>();
            // Option 1 selects the add-in-to-AMP key direction.
            GetAddinToAMPMeshSettingMap(ref lAddinSetupData,1);
            Melmedex.ICEngine.GUI.UtilityClass lClass = new ICEngine.GUI.UtilityClass();
            lClass.createPropertyDictionaryFromString(iString, ref lAMPData, ';', '=');
            string lMeshSettings = "";
            foreach (string lKey in lAMPData.Keys)
            {
                string lValue = lAMPData[lKey];
                // AMP stores these two switches as 1 or 0, so "Yes" becomes "1" and anything else
                // becomes "0".
                if (lKey == "Spark SOI"|| lKey=="Inflation")
                {
                    if (lValue == "Yes")
                        lValue = "1";
                    else
                        lValue = "0";
                }
                // This is a substring test, so "Spark SOI" and "SOI Radius" both go to the
                // combustion string. For example, "Spark SOI=Yes;SOI Radius=3;Mesh Size=2;" with
                // no stored mesh string gives combustion "SparkSOI-1;SoiRadius-3;" and mesh
                // "RefSize-2;".
                if (lKey.Contains("SOI"))
                {
                    string lSetupKeyString = "";
                    if (lAddinSetupData.ContainsKey(lKey))
                        lSetupKeyString = lAddinSetupData[lKey];
                    oStringCombustion = oStringCombustion +
                        lSetupKeyString + "-" + lValue + ";";
                }
                else
                { 
                    if (String.IsNullOrEmpty(oStringMeshSize))
                    {
                        string lSetupKeyString = "";
                        if (lAddinSetupData.ContainsKey(lKey))
                            lSetupKeyString = lAddinSetupData[lKey];
                        lMeshSettings = lMeshSettings + lSetupKeyString + "-"
                        + lValue + ";";
                    }
                    else
                    {
                        // Sets the mapped AMP key's value inside the stored mesh string, with ';'
                        // between pairs and '-' between name and value. This indexer requires the
                        // add-in key to be present in the map.
                        oStringMeshSize = lClass.ChangeValueinNameValueString(oStringMeshSize, lAddinSetupData[lKey], lValue, ';', '-');
                    }
                }
            }
            // The newly built string is used only when no mesh string was stored.
            if (String.IsNullOrEmpty(oStringMeshSize))
            {
                oStringMeshSize = lMeshSettings;
            }
        }

        internal static string convertFromAMPSettingString(string iString)
        {
            string lReturn = "";
            Dictionary<string, string> lAddinSetupData = new Dictionary<string, string>();
            Dictionary<string, string> lAMPData = new Dictionary<string, string>();
            // Option 0 maps AMP keys back to add-in names, and AMP keys not in the map are
            // dropped. For example, "SparkSOI-1;RefSize-2;Other-3;" yields the pairs "Spark
            // SOI=Yes;" and "Mesh Size=2;".
            GetAddinToAMPMeshSettingMap(ref lAddinSetupData,0);
            Melmedex.ICEngine.GUI.UtilityClass lClass = new ICEngine.GUI.UtilityClass();
            lClass.createPropertyDictionaryFromString(iString, ref lAMPData,';','-');
            foreach (string lAMPKey in lAMPData.Keys)
            {
                if (lAddinSetupData.ContainsKey(lAMPKey))
                {
                    string lValue = lAMPData[lAMPKey];
                    if (lAMPKey == "SparkSOI" || lAMPKey == "ChInflation")
                    {
                        // Any value other than "1" becomes "No", including an empty value.
                        if (lValue == "1")
                            lValue = "Yes";
                        else
                            lValue = "No";
                    }
                    string lSetupKeyString = "";
                    if (lAddinSetupData.ContainsKey(lAMPKey))
                        lSetupKeyString = lAddinSetupData[lAMPKey];
                    lReturn = lReturn +
                        lSetupKeyString + "=" + lValue + ";";
                }
            }
            return lReturn;
        }

        internal static void GetAddinToAMPMeshSettingMap(ref Dictionary<string, string> oDictionary, int option=1)
        {
            // Option 1 maps add-in names to AMP keys, and any other value gives the inverse. Both
            // tables hold the same six pairs in opposite directions, so a round trip restores each
            // key.
            if (option == 1)
            { 
            oDictionary["Spark SOI"]="SparkSOI";
            oDictionary["SOI Radius"] = "SoiRadius";
            oDictionary["Mesh Type"] = "MeshType";
            oDictionary["Mesh Size"] = "RefSize";
            oDictionary["Inflation"] = "ChInflation";
            oDictionary["Num_Inflation_Lyr"] = "NbInflation";
            }
            else
            {
                oDictionary["SparkSOI"] = "Spark SOI";
                oDictionary["SoiRadius"] = "SOI Radius";
                oDictionary["MeshType"] = "Mesh Type";
                oDictionary["RefSize"] = "Mesh Size";
                oDictionary["ChInflation"] = "Inflation";
                oDictionary["NbInflation"] = "Num_Inflation_Lyr";
            }
        }

        /// <summary>
        /// Getting the time step changed flag.
        /// </summary>
        internal static bool getTimeStepChFlag()
        {
            bool lFlag = false;
            DataContainerReference iceSetupComponent;
            DataReference oICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out oICESetupData,null);
            // The stored value is unboxed directly to bool, so "FlagTimestepChanged" must already
            // hold a boolean.
            lFlag = (bool)(GetEntityPropertyQuery.InvokeAndWait(oICESetupData, "FlagTimestepChanged"));
            return lFlag;
        }

        internal static void setEqnChFlag(bool iValue)
        {
            DataContainerReference iceSetupComponent;
            DataReference oICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out oICESetupData,null);
            // Persists the equation-changed flag as "FlagEqnChanged", which getEqnChFlag reads
            // back.
            SetEntityPropertyCommand.InvokeAndWait(oICESetupData, "FlagEqnChanged", iValue); 
        }
        /// <summary>
        /// Getting the equation changed flag.
        /// </summary>
        internal static bool getEqnChFlag()
        {
            bool lFlag = false;
            DataContainerReference iceSetupComponent;
            DataReference oICESetupData;
            GetICESetupDataRefAndDataContainerRef(out iceSetupComponent, out oICESetupData,null);
            // The stored value is unboxed directly to bool, so the property must already hold a
            // boolean.
            lFlag = (bool)(GetEntityPropertyQuery.InvokeAndWait(oICESetupData, "FlagEqnChanged"));
            return lFlag;
        }

        internal static void GetDefaultMeshTypeSize(ref string lMeshSize, ref string lMeshType, IProtectedContext context = null)
        {
            if (context == null)
                context = CurrentContext.AsCommandContext;
            Melmedex.ICEngine.GUI.UtilityClass lClass = new ICEngine.GUI.UtilityClass();
            string lProperty = "";

            GetMeshAMPSettings(ref lProperty,context);
            // With no stored AMP mesh settings, defaults come from the solver settings file: the
            // scaled reference size and the mesh type "Medium".
            if (String.IsNullOrEmpty(lProperty))
            {
                double lSize = ICUtility.GetRefsizeValue();
                lMeshType = "Medium";
                // When the solution type is 3 and the combustion solution type is not 1, the mesh
                // type starts at "Coarse" instead.
                if (getsolutionType() == 3 && getCombustionSolutionType()!=1) lMeshType = "Coarse";
                // Formats to three decimals in the current culture, so a file value of 0.0015
                // becomes 1.5 and then "1.500".
                lMeshSize=lSize.ToString("F3");
                return;
            }
            Dictionary<string, string> lDictionary = new Dictionary<string, string>();
            lClass.createPropertyDictionaryFromString(lProperty, ref lDictionary, ';', '-');
            // A stored string must contain both MeshType and RefSize, because the indexer throws
            // for a missing key.
            lMeshType = lDictionary["MeshType"];
            lMeshSize = lDictionary["RefSize"];
            
        }

        internal static void GetDefaultMeshSettings(out string lSettings, IProtectedContext context = null)
        {
            lSettings = "";
            // Forwards the context as given, even when null. The AMP "Key-value;" string is then
            // rewritten by convertFromAMPSettingString as "name=value;" pairs with add-in names.
            GetMeshAMPSettings(ref lSettings,context);
            // Lets convert the string in dictionary of name value pair with 
            // addin Keys.
            lSettings = convertFromAMPSettingString(lSettings);
        }

        internal static string GetAMPropertyString(IProtectedContext context = null)
        {
            if (context == null)
                context = CurrentContext.AsCommandContext;
            DataContainerReference lContainerRef;
            DataReference lEntityRef;
            GetICESetupDataRefAndDataContainerRef(out lContainerRef, out lEntityRef, context);
            Melmedex.Core.DataModel.DataReference dataRefOfMechanicalSystem = Addin.GetSystemReferenceFromContainerReference(context, lContainerRef);
            // The system reference obtained first is replaced by the out value of
            // KeyGridUpdater.GetSlaveSystem, and the mesh container is looked up on that system.
            KeyGridUpdater.GetSlaveSystem(lContainerRef, context, out dataRefOfMechanicalSystem);

            DataContainerReference lMeshContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(context,
                dataRefOfMechanicalSystem, "Mesh");
            DataReference lMerhEntityRes;
            using (context.ContainerReadLock(lMeshContainerRef))
            {
                // The read lock is held only while the entity is fetched. The first
                // "MechanicalSystemType" entity in the mesh container is taken, so the container
                // must hold at least one.
                lMerhEntityRes = context.Project.GetDataReferencesByType(lMeshContainerRef, "MechanicalSystemType")[0];
            }

            string lProperty = (string)GetEntityPropertyQuery
                .InvokeAndWait(context, lMerhEntityRes, "ICEngineMeshPanelValues");
            if (!String.IsNullOrEmpty(lProperty))
            {
                // When the stored panel values lack RefSize, it is appended from "RefMeshSize"
                // converted to millimetres.
                if (lProperty.Contains("RefSize") == false)
                {
                    Quantity lRefSize = (Quantity)GetEntityPropertyQuery.InvokeAndWait(context,
                        lMerhEntityRes, "RefMeshSize");
                    lProperty = lProperty + ";RefSize-" + lRefSize.GetConvertedValue("mm").ToString();
                    // Collapses the doubled separator that appears when the stored string already
                    // ends in ';'. "MeshType-Medium;" plus ";RefSize-1.5" becomes
                    // "MeshType-Medium;RefSize-1.5". An empty or null property is returned
                    // unchanged.
                    lProperty = lProperty.Replace(";;", ";");
                }
            }
            return lProperty;
        }
     }
}
