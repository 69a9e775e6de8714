/*
 * Static helpers on the partial ICUtility class that collect engine setup data. Each helper first
 * resolves the active setup container, either from a stored component that is still alive or from
 * the Project Schematic selection. It then has the geometry or mesh application write the values
 * to a text file in the data saving folder, and parses that file into dictionaries, arrays, lists
 * or formatted solver strings. Most readers share icetemp.txt, which is produced by an
 * "all_values" request, and send that request only when the file is missing, so one write serves
 * every later read. Each reader then scans the file for its own section header. Hydraulic diameter
 * lookups that depend on a name re-send their request on every call, and named-selection lists use
 * one file per option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.IO;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI.Views;
using Melmedex.UI;
using Melmedex.ProjectSchematic.View;
using Melmedex.ICEngine.Commands;
using Melmedex.ICEngine.GUI;

using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.ICEngine
{
    public partial class ICUtility
    {

        /// <summary>
        /// Static and initialised to null, so any value assigned to it is shared by every ICUtility
        /// call rather than held per instance.
        /// </summary>
        static DataContainerReference _iceSetupComponent = null;
        /// <summary>
        /// Static dialog reference, initialised to null and shared across all ICUtility calls.
        /// </summary>
        static CrankAngleSelectionDialog _CADialog = null;
        
        
        #region Common Data

        /// <summary>
        /// Get the Active Connection for ICESetup[3], defaulting to the selected item
        /// </summary>
        /// <param name="ICESetupDataContainerRef"></param>
        /// <param name="context"></param>
        internal static void GetICESetupDataContainerRef(out DataContainerReference ICESetupDataContainerRef, IProtectedContext context = null)
        {
            // Callers may omit the context; the current command context is then used for the
            // system lookup below.
            if (context == null)
            {
                context = CurrentContext.AsCommandContext;
            }
            DataContainerReference _iceSetupComponent_c = null;
            DataContainerReference iceSetup_DataContainerRef = null;
            // A stored setup component is preferred, but only while IsAlive is true; a deleted
            // component falls through to the schematic selection instead.
            ICUtility.getICESetupComponent(out _iceSetupComponent_c);
            if (_iceSetupComponent_c != null && _iceSetupComponent_c.IsAlive)
            {
                iceSetup_DataContainerRef = _iceSetupComponent_c;
            }
            if (iceSetup_DataContainerRef == null)
            {
                // Any exception raised while reading the active workspace or its schematic
                // selection is swallowed, leaving the reference null rather than failing the
                // caller.
                try
                {
                    ProjectSchematicView PSView = (ProjectSchematicView)UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
                    iceSetup_DataContainerRef = PSView.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
                }
                catch { }
            }
            // Whichever source supplied the container, it is kept only if it maps to a system
            // reference. The out value is therefore null or a container that has a system behind
            // it.
            if (iceSetup_DataContainerRef != null)
            {
                // Check that Ref is alive
                DataReference iceSysRef = Addin.GetSystemReferenceFromContainerReference(context, iceSetup_DataContainerRef);
                if (iceSysRef == null)
                {
                    iceSetup_DataContainerRef = null;
                }

            }
            ICESetupDataContainerRef = iceSetup_DataContainerRef;
        }

        /// <summary>
        /// Gets the ICEData dataref and ICE container ref from the selected/active ICESetup[3] container
        /// </summary>
        /// <param name="ICEDataContainerRef"></param>
        /// <param name="ICEDataRef"></param>
        /// <param name="context"></param>
        internal static void GetICEDataRefAndDataContainerRef(out DataContainerReference ICEDataContainerRef, out DataReference ICEDataRef, IProtectedContext context=null)
        {
            if (context == null)
            {
                context = CurrentContext.AsCommandContext;
            }
            DataContainerReference ICESetupDataContainerRef=null;
            GetICESetupDataContainerRef(out ICESetupDataContainerRef, context);
            // The setup container is turned into its system reference so that the query below can
            // find the component named "ICE" within that system.
            DataReference eicesetupref = Addin.GetSystemReferenceFromContainerReference(context, ICESetupDataContainerRef);
            ICEDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait((IQueryContext)context, eicesetupref, "ICE");
            // The read lock is held only while the container's data references are listed, and it
            // is released by the using block before returning.
            using (((IReadLockContainer)context).ContainerReadLock(ICEDataContainerRef))
            {
                // Index 0 is taken without a count check, so the ICE container must hold at least
                // one "ICEData" reference or this line throws.
                ICEDataRef = context.Project.GetDataReferencesByType(ICEDataContainerRef, "ICEData")[0];
            }
        }

        /// <summary>
        /// Gets the ICESetupData dataref and ICE container ref from the selected/active ICESetup[3] container
        /// </summary>
        /// <param name="ICESetupDataContainerRef"></param>
        /// <param name="ICESetupDataRef"></param>
        /// <param name="context"></param>
        internal static void GetICESetupDataRefAndDataContainerRef(out DataContainerReference ICESetupDataContainerRef, out DataReference ICESetupDataRef, IProtectedContext context = null)
        {
            if (context == null)
            {
                context = CurrentContext.AsCommandContext;
            }
            DataContainerReference ICESetupDataContainerRef1 = null;
            GetICESetupDataContainerRef(out ICESetupDataContainerRef1, context);
            DataReference eicesetupref = Addin.GetSystemReferenceFromContainerReference(context, ICESetupDataContainerRef1);
            // Same steps as GetICEDataRefAndDataContainerRef, but for the "ICE Solver Setup"
            // component and its "ICESetupData" reference; most file readers below use this
            // container to send geometry commands.
            ICESetupDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait((IQueryContext)context, eicesetupref, "ICE Solver Setup");
            using (((IReadLockContainer)context).ContainerReadLock(ICESetupDataContainerRef))
            {
                // As above, the container must hold at least one "ICESetupData" reference.
                ICESetupDataRef = context.Project.GetDataReferencesByType(ICESetupDataContainerRef, "ICESetupData")[0];
            }
        }

        /// <summary>
        /// Fills CylValues in place. Existing keys are overwritten and other keys are left alone,
        /// so the caller owns the dictionary and must create it before the call.
        /// </summary>
        internal static void GetCylData( ref Dictionary<string, double> CylValues)
        {
            string lString = "";
            // The folder comes from getDataSavingLocationPath, and the file name is appended to
            // it.
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp.txt");

            // The path is embedded in a quoted script string, so separators are doubled for that
            // string. For example, C:\w\f.txt becomes C:\\w\\f.txt, and any "//" becomes "////".
            // The same escaped text is also used for File.Exists and the reader below.
            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");



            if (lString == "")
            {
                return;
            }

            // The "all_values" request asks the geometry side to write every section (cylinder,
            // patching, injection, sparks, post planes) into this one file.
            string cmdstr = "ag.m.ICGetSolverData(\"all_values\", \"" + lString + "\");";

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            // The request is sent only when the file is absent. An existing icetemp.txt is read as
            // it is, so every reader of this file sees the data from the first write.
            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            string lLine;
            //find copied section
            bool cyldatapresent = false;
            // Lines are skipped until one that trims to exactly "Cylinder Data"; the reader is
            // left positioned just after that header.
            while ((lLine = lReader.ReadLine()) != null)
            {
                if (lLine.Trim() == "Cylinder Data")
                {
                    cyldatapresent = true;
                    break;
                }
            }

            //If present then read the cylinder values
            if (cyldatapresent)
            {
                // Reading continues to the end of the file, not just to the next header, and each
                // line is split on single spaces. For example, the line "CylRadius 0.05" stores
                // ConvertToDblICE("0.05") under "CylRadius". Lines with an unrecognised first
                // token are ignored.
                while ((lLine = lReader.ReadLine()) != null)
                {
                    string[] parts = lLine.Split(' ');
                    if (parts[0].Trim() == "CylRadius")
                    {
                        CylValues["CylRadius"] = ConvertToDblICE(parts[1]);
                    }
                    else if (parts[0].Trim() == "DecompAngle")
                    {
                        CylValues["DecompAngle"] = ConvertToDblICE(parts[1]);
                    }
                    else if (parts[0].Trim() == "SectorAngle")
                    {
                        CylValues["SectorAngle"] = ConvertToDblICE(parts[1]);
                    }
                    else if (parts[0].Trim() == "MeshSize")
                    {
                        CylValues["MeshSize"] = ConvertToDblICE(parts[1]);
                    }
                }
            }
            else
            {
                // Without the section, the method returns before the crank values are read, so the
                // dictionary gets none of the keys.
                lReader.Close();
                return;
            }
            //clean up
            lReader.Close();

            DataContainerReference ContDataContRef;
            DataReference ContDataRef;
            // The crank geometry is read from the ICE data entity, not from the file.
            GetICEDataRefAndDataContainerRef(out ContDataContRef, out ContDataRef);
            
            Quantity lQ = (Quantity)GetEntityPropertyQuery.InvokeAndWait(ContDataRef, "CrankRadius");
            // The three lengths are converted to metres with GetConvertedValue("m").
            CylValues["CrankRadius"]   = lQ.GetConvertedValue("m");

            lQ = (Quantity)GetEntityPropertyQuery.InvokeAndWait(ContDataRef, "PistonOffset");
            // The values are stored under "PistonPinOffset" and "ConnRodLenght" exactly as
            // spelled, not under the property names, so consumers must look them up by these keys.
            CylValues["PistonPinOffset"] = lQ.GetConvertedValue("m");

            lQ = (Quantity)GetEntityPropertyQuery.InvokeAndWait(ContDataRef, "CRLength");
            CylValues["ConnRodLenght"] = lQ.GetConvertedValue("m");

            lQ = (Quantity)GetEntityPropertyQuery.InvokeAndWait(ContDataRef, "EngineSpeed");
            // Engine speed is taken as the raw Value with no unit conversion.
            CylValues["rpm"] = lQ.Value;
        }

        /// <summary>
        /// This gets the material points data for the ICE setup. The dictionary is gives the material name / material point name as well as all the material point data
        /// Get the material points for the ICE Setup in the Forte Data Format. Data returned as a dictionary, with Key = material name, value [0-2] is locations.
        /// </summary>
        /// <param name="oCentroidVal"></param>
        internal static void GetForteMaterialPoints(ref Dictionary<string, List<double>> oCentroidVal)
        {
            // Uses its own file, iceFortetemp.txt, and a "forte" request. It follows the same path
            // escaping and only-if-missing rule as icetemp.txt.
            string lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "iceFortetemp.txt");
            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");

            if (lString == "")
            {
                return;
            }
            string cmdstr = "ag.m.ICGetSolverData(\"forte\", \"" + lString + "\");";
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            string lLine;
            //find copied section
            bool forteDataPresent = false;
            while ((lLine = lReader.ReadLine()) != null)
            {
                // The header must trim to exactly "Forte Data".
                if (lLine.Trim() == "Forte Data")
                {
                    forteDataPresent = true;
                    break;
                }
            }

            //If present then read the centroids
            if (forteDataPresent)
            {
                // Only the run of lines directly after the header that contain "Centroid" is read;
                // the first line without it ends the loop.
                while ((lLine = lReader.ReadLine()) != null)
                {
                    if (lLine.Contains("Centroid"))
                    {
                        // Token 1 is the key and tokens 2 to 4 are x, y and z. For example,
                        // "Centroid fluid 0.1 0.2 0.3" stores [0.1, 0.2, 0.3] under "fluid". A
                        // repeated name overwrites the earlier entry.
                        string[] parts = lLine.Split(' ');
                        List<double> Atemp = new List<double>();
                        Atemp.Add(ConvertToDblICE(parts[2].Trim()));
                        Atemp.Add(ConvertToDblICE(parts[3].Trim()));
                        Atemp.Add(ConvertToDblICE(parts[4].Trim()));
                        oCentroidVal[parts[1]] = Atemp;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            //clean up
            lReader.Close();

        }

        /// <summary>
        /// This fills the patching pressure and temperature in the referenced values based on the aggregated values
        /// </summary>
        /// <param name="oPressure"></param>
        /// <param name="oTemperature"></param>
        internal static void GetPatchingValues(ref double oPressure, ref double oTemperature)
        {
            // Defaults are assigned before anything else, so they are what the caller gets on an
            // early return or when the file has no PatchingValues section.
            oPressure = 1e6;
            oTemperature = 900.0;


            String lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp.txt");
            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");


            if (lString == "")
            {
                return;
            }

            String cmdstr = "ag.m.ICGetSolverData(\"all_values\", \"" + lString + "\");";

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            String lLine;

            // The whole file is scanned. After each "PatchingValues" header the next line is the
            // pressure and the one after it is the temperature. If the header appears more than
            // once, the last occurrence wins.
            while ((lLine = lReader.ReadLine()) != null)
            {
                if (lLine.Trim() == "PatchingValues")
                {
                    if ((lLine = lReader.ReadLine()) != null)
                    {
                        oPressure = ConvertToDblICE(lLine);
                    }
                    if ((lLine = lReader.ReadLine()) != null)
                    {
                        oTemperature = ConvertToDblICE(lLine);
                    }
                }
            }
            //clean up
            lReader.Close();
        }
#endregion
        #region Sim Details

        /// <summary>
        /// Looks up the name in the inlet/outlet file first. Only when that lookup reports failure
        /// does it fall back to asking the mesh application through GetHydraulicDiaOther.
        /// </summary>
        internal static void GetHydraulicDia(string nameslection, ref double HydraulicDia,ref double Intensity)
        {
            bool goodhydraulicdia = false;
            GetHydraulicDiaIO(nameslection,ref HydraulicDia,ref Intensity, ref goodhydraulicdia);
            if (!goodhydraulicdia)
            {
                GetHydraulicDiaOther(nameslection, ref HydraulicDia, ref Intensity);
            }
        }
        internal static void GetHydraulicDiaIO(string nameslection, ref double HydraulicDia, ref double Intensity, 
            ref bool oSuccess)
        {
           
            // The flag starts false, so every early return below reports failure to
            // GetHydraulicDia and triggers its fallback.
            oSuccess = false;
            string lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "iceIOHydDia.txt");

            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");
            if (lString == "")
            {
                return;
            }
            // The "IOHyDia" request writes data for all inlet/outlet selections at once. Because
            // the file is reused whenever it exists, later names are looked up in the same file
            // without a new request.
            string inletoutlethyddia = "IOHyDia";
            String cmdstr = "ag.m.ICGetSolverData(\"" + inletoutlethyddia  + "\", \"" + lString + "\");";

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            // The first line must be present and must trim to "Inlet-Outlet Hyd Dia". Otherwise
            // the method returns with the outputs unchanged and the flag false.
            String lLine = lReader.ReadLine();
            if (string.IsNullOrEmpty(lLine))
            {
                lReader.Close();
                return;
            }
            if (lLine.Trim() != "Inlet-Outlet Hyd Dia")
            {
                lReader.Close();
                return;
            }

            while ((lLine = lReader.ReadLine()) != null)
            {
                // The name selection is matched by comparing trimmed lines exactly. The two lines
                // after the match are the diameter and then the intensity.
                if (lLine.Trim() == nameslection.Trim())
                {
                    if ((lLine = lReader.ReadLine()) != null)
                    {
                        HydraulicDia = ConvertToDblICE(lLine);
                    }
                    if ((lLine = lReader.ReadLine()) != null)
                    {
                        Intensity = ConvertToDblICE(lLine);
                    }
                    // Success is reported once the name is found, even if one or both value lines
                    // are missing and the outputs keep their incoming values.
                    oSuccess = true;
                    break;
                }
            }
            //clean up
            lReader.Close();
        }

        /// <summary>
        /// Unlike the icetemp.txt readers, this one always sends its request to the mesh
        /// application. The request depends on the selection name, and the same icetemp1.txt is
        /// rewritten for each name.
        /// </summary>
        internal static void GetHydraulicDiaOther(string nameslection, ref double HydraulicDia, ref double Intensity, IProtectedContext context = null)
        {
            //Send command to mesh to get hyd dia. Read the data in
            if (context == null)
            {
                context = CurrentContext.AsCommandContext;
            }
            // If no context can be found, the method returns before the defaults are set, so the
            // caller's values are left untouched.
            if (context == null)
            {
                return;
            }
            string lString = "";
            // These defaults are what the caller gets if the file has no "Hydraulic Diameter"
            // header or its value lines cannot be converted.
            HydraulicDia = 1.0;
            Intensity = 2.0;
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp1.txt");

            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");
            string komp = "";
            // The path has already been escaped above, and the selection name is escaped with
            // EscapeForScript, so quotes or backslashes in either cannot end the script string
            // early.
            komp = lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.getHydraulicDia(\"" + lString + "\",\"" + EscapeForScript(nameslection) + "\");";
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;


            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, context);
            // The provided context is passed both to the container lookup and to the mesh command,
            // and the command completes before the file is opened.
            ICESendCommandToMesh.InvokeAndWait(context, ICESetupDataContainerRef,komp);

            //To read file
            StreamReader lReader = new StreamReader(lString);
            string lLine = lReader.ReadLine();
            if (string.IsNullOrEmpty(lLine))
            {
                lReader.Close();
                return;
            }
            if (lLine.Trim() != "Hydraulic Diameter")
            {
                lReader.Close();
                return;
            }

            // A line that cannot be converted is ignored, and so is a missing line. A diameter
            // already read is kept even if the intensity then fails.
            try
            {
                HydraulicDia = ConvertToDblICE(lReader.ReadLine());
                Intensity = ConvertToDblICE(lReader.ReadLine());
            }
            catch
            {

            }
            //clean up
            lReader.Close();
        }

        /// <summary>
        /// Variant that asks the geometry side instead of the mesh. It sends "HydDia|" plus the
        /// escaped name on every call and sets no defaults, so the outputs change only when both
        /// header and value lines are present.
        /// </summary>
        internal static void GetHydraulicDiaOther1(string nameslection, ref double HydraulicDia, ref double Intensity)
        {
            //Send command to geometry to get hyd dia. Read the data in
            string lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp1.txt");

            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");



            if (lString == "")
            {
                return;
            }
            string hydradia = "HydDia|" + EscapeForScript(nameslection);
            String cmdstr = "ag.m.ICGetSolverData(\"" + hydradia + "\", \"" + lString + "\");";

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;


            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            // There is no File.Exists check here, because icetemp1.txt holds the answer for a
            // single name and must be rewritten for each request.
            ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            String lLine = lReader.ReadLine();
            if (string.IsNullOrEmpty(lLine))
            {
                lReader.Close();
                return;
            }
            if (lLine.Trim() != "Hydraulic Diameter")
            {
                lReader.Close();
                return;
            }
            if ((lLine = lReader.ReadLine()) != null)
            {
                HydraulicDia = ConvertToDblICE(lLine);
            }
            if ((lLine = lReader.ReadLine()) != null)
            {
                Intensity = ConvertToDblICE(lLine);
            }
            //clean up
            lReader.Close();
        }

        /// <summary>
        /// Escapes a value so it can be placed inside a quoted script string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeForScript(string value)
        {
            // Null is passed through unchanged.
            if (value == null)
            {
                return value;
            }
            // Backslashes are doubled before quotes are escaped. If the order were reversed, the
            // backslash added for a quote would be doubled again. For example, a"b\c becomes
            // a\"b\\c.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }


        /// <summary>
        /// Writes indices 0 to 2 of the caller's arrays, so both must hold at least three elements.
        /// An array whose line is absent from the Cylinder Data section keeps its existing
        /// contents.
        /// </summary>
        internal static void GetCylAxisandOrigin( ref double[] origin, ref double[] axis)
        {
            String lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp.txt");
            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");

            if (lString == "")
            {
                return;
            }
            String cmdstr = "ag.m.ICGetSolverData(\"all_values\", \"" + lString + "\");";
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            String lLine;
            //find copied section
            bool cyldatapresent = false;
            while ((lLine = lReader.ReadLine()) != null)
            {
                if (lLine.Trim() == "Cylinder Data")
                {
                    cyldatapresent = true;
                    break;
                }
            }

            //If present then read the cylinder axis and origin
            if (cyldatapresent)
            {
                // As in GetCylData, every line to the end of the file is checked. For example,
                // "CylAxis 0 0 1" sets axis to (0, 0, 1), and a later CylAxis line would overwrite
                // it.
                while ((lLine = lReader.ReadLine()) != null)
                {
                    String[] parts = lLine.Split(' ');
                    if (parts[0].Trim() == "CylAxis")
                    {
                        axis[0] = ConvertToDblICE(parts[1].Trim());
                        axis[1] = ConvertToDblICE(parts[2].Trim());
                        axis[2] = ConvertToDblICE(parts[3].Trim());
                    }
                    else if (parts[0].Trim() == "CylOrigin")
                    {
                        origin[0] = ConvertToDblICE(parts[1].Trim());
                        origin[1] = ConvertToDblICE(parts[2].Trim());
                        origin[2] = ConvertToDblICE(parts[3].Trim());
                    }
                }
            }
            //clean up
            lReader.Close();


        }
        /// <summary>
        /// Get the spray directions and locations of the injections
        /// </summary>
        /// <param name="oLocation"></param>
        /// <param name="oDirection"></param>
        /// <param name="oNames"></param>
        internal static void GetSpraydirectionAndLocation(ref List<double[]> oLocation, ref List<double[]> oDirection, ref List<string> oNames)
        {
            string lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp.txt");

            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");


            if (lString == "")
            {
                return;
            }

            String cmdstr = "ag.m.ICGetSolverData(\"all_values\", \"" + lString + "\");";

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            String lLine;
            //find copied section
            bool injectiondatapresent = false;
            while ((lLine = lReader.ReadLine()) != null)
            {
                // The section header must trim to exactly "Injection"; the per-injection lines are
                // found by a lowercase "injection" substring.
                if (lLine.Trim() == "Injection")
                {
                    injectiondatapresent = true;
                    break;
                }
            }

            //If present then look for injections
            if (injectiondatapresent)
            {
                while ((lLine = lReader.ReadLine()) != null)
                {
                    // Once the first line containing "injection" is found, the inner loop reads to
                    // the end of the file. Later injection lines match neither key and fall
                    // through, so spray lines from all injections are collected in one pass.
                    if (lLine.Contains("injection"))
                    {
                        while ((lLine = lReader.ReadLine()) != null)
                        {
                            String[] interiorparts = lLine.Split(' ');
                            if (interiorparts[0].Trim() == "SprayLocation")
                            {
                                double[] temp = new double[3];
                                temp[0] = ConvertToDblICE(interiorparts[1].Trim());
                                temp[1] = ConvertToDblICE(interiorparts[2].Trim());
                                temp[2] = ConvertToDblICE(interiorparts[3].Trim());
                                // Locations and directions go into separate lists in file order,
                                // so they pair by index only if every injection writes both lines.
                                oLocation.Add(temp); 
                            }
                            else if (interiorparts[0].Trim() == "SprayDirection")
                            {
                                double[] temp = new double[3];
                                temp[0] = ConvertToDblICE(interiorparts[1].Trim());
                                temp[1] = ConvertToDblICE(interiorparts[2].Trim());
                                temp[2] = ConvertToDblICE(interiorparts[3].Trim());
                                oDirection.Add(temp); 
                            }
                        }
                    }
                }
            }
            //clean up
            lReader.Close();
            
        }

        /// <summary>
        /// Get the locations of the sparks
        /// </summary>
        /// <param name="oLocation"></param>
        internal static void GetSparkLocation(ref List<double[]> oLocation)
        {
            string lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp.txt");

            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");

            if (lString == "")
            {
                return;
            }

            String cmdstr = "ag.m.ICGetSolverData(\"all_values\", \"" + lString + "\");";

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            String lLine;
            //find copied section
            bool sparkdatapresent = false;
            while ((lLine = lReader.ReadLine()) != null)
            {
                if (lLine.Trim() == "Sparks")
                {
                    sparkdatapresent = true;
                    break;
                }
            }

            //If present then look for spark locations
            if (sparkdatapresent)
            {
                while ((lLine = lReader.ReadLine()) != null)
                {
                    String[] parts = lLine.Split(' ');
                    // Contains is used rather than equality, so first tokens such as
                    // "SparkLocation1" also match. Each match adds one (x, y, z) array.
                    if (parts[0].Contains("SparkLocation"))
                    {
                        double[] temp = new double[3];
                        temp[0] = ConvertToDblICE(parts[1].Trim());
                        temp[1] = ConvertToDblICE(parts[2].Trim());
                        temp[2] = ConvertToDblICE(parts[3].Trim());
                        oLocation.Add(temp);
                    }
                }
            }
            //clean up
            lReader.Close();

        }
#endregion

        #region Mesh Details
        /// <summary>
        /// Builds one formatted plane entry per line of the PostPlanes section. An empty list is
        /// returned when the section is absent.
        /// </summary>
        internal static List<string> GetPostPlaneListstring()
        {
            List<string> PostPlaneList = new List<string>();

            string lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp.txt");

            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");


            if (lString == "")
            {
                return PostPlaneList;
            }

            String cmdstr = "ag.m.ICGetSolverData(\"all_values\", \"" + lString + "\");";

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            String lLine;
            //find copied section
            bool injectiondatapresent = false;
            // The flag marks the "PostPlanes" header despite its name.
            while ((lLine = lReader.ReadLine()) != null)
            {
                if (lLine.Trim() == "PostPlanes")
                {
                    injectiondatapresent = true;
                    break;
                }
            }

            //If present then look for all post planes
            if (injectiondatapresent)
            {
                // Every line after the header, to the end of the file, is treated as a plane. Each
                // needs a name and at least nine numeric tokens, because indices up to 9 are read.
                while ((lLine = lReader.ReadLine()) != null)
                {
                    String[] parts = lLine.Split(' ');

                    double[] values = new double[9];
                    string pname = parts[0].Trim();

                    for (int i = 0; i < 9; i++)
                    {
                        values[i] = ConvertToDblICE(parts[i + 1]);
                    }

                    // Example: "p1 0 0 0 1 0 0 0 1 0" becomes four tabs, then ("p1" followed by
                    // the triples ( 0 0 0 ), ( 1 0 0 ) and ( 0 1 0 ), each set off by a tab, and a
                    // closing parenthesis. The numbers are written with default double-to-string
                    // conversion.
                    string lout = "\t\t\t\t(\"" + pname + "\" ";
                    lout += " \t ( " + values[0] + " " + values[1] + " " + values[2] + " )";
                    lout += " \t ( " + values[3] + " " + values[4] + " " + values[5] + " )";
                    lout += " \t ( " + values[6] + " " + values[7] + " " + values[8] + " )";
                    lout += ")";

                    PostPlaneList.Add(lout);
                }
            }
            //clean up
            lReader.Close();
            return PostPlaneList;
        }
        internal static List<string> GetSwirlPlaneListstring()
        {
            List<string> SwirlPlaneList = new List<string>();


            string lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp.txt");

            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");


            if (lString == "")
            {
                return SwirlPlaneList;
            }

            String cmdstr = "ag.m.ICGetSolverData(\"all_values\", \"" + lString + "\");";

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            String lLine;
            //find copied section
            bool injectiondatapresent = false;
            while ((lLine = lReader.ReadLine()) != null)
            {
                if (lLine.Trim() == "PostPlanes")
                {
                    injectiondatapresent = true;
                    break;
                }
            }
            //If present then look for all post planes
            if (injectiondatapresent)
            {
                // The counter numbers only the swirl planes, starting at 1 in file order,
                // regardless of how many other planes come before them.
                int number = 1;

                double[] origin = new double[3];
                double[] axis = new double[3];
                // The cylinder axis is read once, before the loop, and the same axis is used for
                // every swirl plane. This opens icetemp.txt a second time while the outer reader
                // is still open on it.
                GetCylAxisandOrigin(ref origin, ref axis);
                while ((lLine = lReader.ReadLine()) != null)
                {
                    String[] parts = lLine.Split(' ');

                    double[] values = new double[9];
                    string pname = parts[0].Trim();

                    // Lines whose name does not contain "ice_swirl_plane" are skipped without
                    // being parsed, so only swirl planes need the nine numeric tokens.
                    if (pname.IndexOf("ice_swirl_plane") >= 0)
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            values[i] = ConvertToDblICE(parts[i + 1]);
                        }

                        // The first triple becomes the swirl centre, and the name comes from the
                        // counter, not from the file.
                        string lout = "\t\t\t\t((name \"swirl" + number.ToString() + "\") ";
                        lout += " \t (swirl-center (" + values[0] + "\t" + values[1] + "\t" + values[2] + " ))";
                        lout += " \t (swirl-axis (" + axis[0] + "\t" + axis[1] + "\t" + axis[2] + " ))";
                        // The function is the dot product of the axis with the plane's momentum
                        // terms. For example, with axis (0, 0, 1) the second swirl plane gets
                        // "(0*am_x_swirl2)  +  (0*am_y_swirl2)  +  (1*am_z_swirl2)".
                        lout += " \t (function \"(" + axis[0] + "*am_x_swirl" + number.ToString()
                            + ")  +  (" + axis[1] + "*am_y_swirl" + number.ToString()
                            + ")  +  (" + axis[2] + "*am_z_swirl" + number.ToString() + ")\")";
                        lout += ")";
                        SwirlPlaneList.Add(lout);

                        number = number + 1;
                    }
                }
            }
            //clean up
            lReader.Close();
            return SwirlPlaneList;
        }
        internal static List<string> GetPostPlaneViewList()
        {
            List<string> PostPlaneList = new List<string>();

            string lString = "";
            getDataSavingLocationPath(ref lString);
            lString = Path.Combine(lString, "icetemp.txt");

            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");

            if (lString == "")
            {
                return PostPlaneList;
            }
            string cmdstr = "ag.m.ICGetSolverData(\"all_values\", \"" + lString + "\");";

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef);

            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            String lLine;
            //find copied section
            bool injectiondatapresent = false;
            while ((lLine = lReader.ReadLine()) != null)
            {
                if (lLine.Trim() == "PostPlanes")
                {
                    injectiondatapresent = true;
                    break;
                }
            }

            //If present then look for all post planes
            if (injectiondatapresent)
            {
                // Only the first token of each line is kept, so this list follows the same order
                // as GetPostPlaneListstring.
                while ((lLine = lReader.ReadLine()) != null)
                {
                    String[] parts = lLine.Split(' ');
                    string pname = parts[0].Trim();
                    PostPlaneList.Add(pname);
                }
            }
            //clean up
            lReader.Close();
            return PostPlaneList;

        }
        /// <summary>
        /// Option is passed through to both paths. In the file-based path, 1 means surface, 2
        /// volume and 0 all selections.
        /// </summary>
        internal static List<string> GetNSList(int Option, IProtectedContext context = null)
        {
            List<string> lNSList = new List<string>();

            // A solver type of 2 uses the file-based lookup in GetNSListDM. Any other value goes
            // through a KeyGridUpdater built on the setup system.
            if (getsolverType() == 2)//DM
            {
                lNSList = GetNSListDM(Option, context);
                return lNSList;
            }


            if (context == null)
            {
                context = CurrentContext.AsCommandContext;
            }
            if (context == null)
            {
                return lNSList;
            }
            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;


            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, context);
            DataReference eICESetupRef = Addin.GetSystemReferenceFromContainerReference(context, ICESetupDataContainerRef);
            //Have to do this to copy genericupdater functions into this addin
            KeyGridUpdater lGeneric = new KeyGridUpdater(eICESetupRef, eICESetupRef, context);
            lNSList = lGeneric.GetNSList(Option);
            // The updater is cleared by its own id right after the list is taken, before the
            // method returns.
            KeyGridUpdater.clearUpdaters(lGeneric.GetUpdaterId());
            return lNSList;
         }
        /// <summary>
        /// based on  the surface type it will save the named selections and return it.
        /// </summary>
        /// <param name="Option"></param>
        /// <returns></returns>
        internal static List<string> GetNSListDM(int Option, IProtectedContext context = null)
        {
            List<string> lNSList = new List<string>();
            if (context == null)
            {
                context = CurrentContext.AsCommandContext;
            }
            if (context == null)
            {
                return lNSList;
            }

            string lString = "";
            // Unlike the other readers, this one passes the context on to
            // getDataSavingLocationPath.
            getDataSavingLocationPath(ref lString, context);
            string filename = "";
            // Only 0, 1 and 2 choose a file name here and a request below; any other Option leaves
            // both empty. Each option has its own file, so cached surface, volume and all lists do
            // not overwrite one another.
            if (Option == 1)
            {
                filename = "iceSurfaceNSDM.txt";
            }
            else if(Option==2)
            {
                filename = "iceVolumeNSDM.txt";
            }
            else if(Option==0)
            {
                filename = "iceAllNSDM.txt";
            }
            lString = Path.Combine(lString, filename);

            lString = lString.Replace("\\", "\\\\");
            lString = lString.Replace("//", "////");


            if (lString == "")
            {
                return lNSList;
            }

            string cmdstr = "";
            if (Option ==1)
            {
                 cmdstr = "ag.m.ICGetSolverData(\"ns_surface\",\"" + lString + "\");";
            }
            else if(Option==2)
            {
                 cmdstr = "ag.m.ICGetSolverData(\"ns_volume\",\"" + lString + "\");";
            }
            else if(Option==0)
            {
                cmdstr = "ag.m.ICGetSolverData(\"ns_all\",\"" + lString + "\");";
            }

            DataContainerReference ICESetupDataContainerRef;
            DataReference ICESetupDataRef;

            GetICESetupDataRefAndDataContainerRef(out ICESetupDataContainerRef, out ICESetupDataRef, context);

            // As with icetemp.txt, the request for a given option is sent only when its file does
            // not yet exist.
            if (!File.Exists(lString))
                ICESendCommandToGeom.InvokeAndWait(ICESetupDataContainerRef, cmdstr);
            //To read file
            StreamReader lReader = new StreamReader(lString);
            // The first line is read and discarded as a header. If it is an empty string the
            // method returns an empty list; if the file is empty, the loop below simply does not
            // run.
            string lLine = lReader.ReadLine();
            if (lLine == "")
            {
                lReader.Close();
                return lNSList;
            }
            // Every remaining line is trimmed and added, including blank lines and duplicates, in
            // file order.
            while ((lLine = lReader.ReadLine()) != null)
            {
                    lNSList.Add(lLine.Trim());
            }
            //clean up
            lReader.Close();
            return lNSList;
        }
#endregion
    }
}
