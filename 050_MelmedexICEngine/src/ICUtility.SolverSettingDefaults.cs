/*
 * Builds and stores the default solver setup for internal-combustion runs, and writes the solver
 * and meshing settings files. InitializedefaultsSolverSetting is the entry point: it picks one of
 * the cold-flow, port-flow or combustion initializers by solution type, then runs the shared setup
 * steps. Each initializer reads the setup entity's BoundaryConditions, MonitorSettings,
 * PostPlaneImages, BasicSettings and PatchSettings dictionaries, fills defaults from named
 * selections and post-plane views, and writes them back. Every entry is a "Key=Value;" string. The
 * injection image helpers keep PostPlaneImages in step with the Injections entries, and share the
 * imageN key numbering with the initializers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using Melmedex.ICEngine;
using Melmedex.ICEngine.GUI;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Units.Commands;
using Melmedex.ICEngine.Commands;


namespace Melmedex.ICEngine
{
    public partial class ICUtility
    {
        /// <summary>
        /// Writes the combustion settings as tab-separated "name value" lines to the path from
        /// getsolversettingFilePath. The crank angle step and both vectors are always written.
        /// Every other entry is written only when GetCylData returned its key, so a missing key
        /// drops that line rather than writing a zero.
        /// </summary>
        internal static void saveSolverSettingFile()
        {
            String file = "";
            getsolversettingFilePath(ref file);
            using (StreamWriter writer = new StreamWriter(file))
            {
                // Fixed crank angle step; no input changes it, and it is written as 0.250000.
                double time_step = 0.25;
                // These are zeroed before GetCylAxisandOrigin fills them, so the two vector lines
                // always get three numbers even if a component is not set.
                double[] axis = new double[3];
                double[] origin = new double[3];
                for (int i = 0; i < 3; i++)
                {
                    axis[i] = 0.0;
                    origin[i] = 0.0;
                }
                // Default in millimetres. Only the MeshSize branch below writes a mesh size, so
                // this default never reaches the file.
                double meshSize = 1.0;//mm
                // Cylinder values keyed by name. Each key checked below is read only after
                // ContainsKey, so an absent key cannot throw.
                Dictionary<string, double> CylData = new Dictionary<string, double>();
                ICUtility.GetCylData(ref CylData);
                ICUtility.GetCylAxisandOrigin(ref origin, ref axis);
                // The solution type and sector simulation type are written as quoted strings,
                // unlike the numeric entries.
                writer.WriteLine("solution-type    \t  \t\"combustion\"");
                writer.WriteLine("combustion_simulation_type    \t  \t\"Sector\"");
                if (CylData.ContainsKey("rpm"))
                {
                    // Unlike the entries below, rpm goes through WriteLine's format overload with
                    // the current culture, not F6 with the invariant culture.
                    writer.WriteLine("rpm \t\t\t\t{0}", CylData["rpm"]);
                }
                // F6 with the invariant culture writes six decimals with a dot and no group
                // separators. For example, 0.25 becomes 0.250000 and 1234.5 becomes 1234.500000.
                // The "\n" adds a blank line after the entry.
                writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "crank_angle_step_size \t\t{0:F6}\n", time_step));
                if (CylData.ContainsKey("CrankRadius"))
                {
                    writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "crank_radius \t\t\t{0:F6}\n", CylData["CrankRadius"]));
                }
                if (CylData.ContainsKey("PistonPinOffset"))
                {
                    writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "piston_pin_offset \t\t{0:F6}\n", CylData["PistonPinOffset"]));
                }
                // The dictionary key is spelled as it stands here; it has to match the key
                // GetCylData stores.
                if (CylData.ContainsKey("ConnRodLenght"))
                {
                    writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "connecting_rod_length \t\t{0:F6}\n", CylData["ConnRodLenght"]));
                }
                if (CylData.ContainsKey("SectorAngle"))
                {
                    writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "sector_angle \t\t\t{0:F6}\n", CylData["SectorAngle"]));
                }
                if (CylData.ContainsKey("DecompAngle"))
                {
                    // The decomposition angle from the cylinder data is written as the solver's
                    // start crank angle.
                    writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "start_crank_angle \t\t\t{0:F6}\n", CylData["DecompAngle"]));
                }
                writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "cylinder_axis \t\t\t ( {0:F6}\t{1:F6}\t{2:F6} )\n", axis[0], axis[1], axis[2]));
                writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "cylinder_axis_origin \t\t ( {0:F6}\t{1:F6}\t{2:F6} )\n", origin[0], origin[1], origin[2]));
                if (CylData.ContainsKey("CylRadius"))
                {
                    writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "cylinder_radius \t\t   {0:F6} \n", CylData["CylRadius"]));
                }
                if (CylData.ContainsKey("MeshSize"))
                {
                    meshSize = CylData["MeshSize"];
                    //Since the input is in mm we need to devide it by 1000
                    meshSize = meshSize / 1000.0;
                    writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "reference_mesh_size \t\t{0:F6}\n", meshSize));
                }
            }
        }
        /// <summary>
        /// Entry point for default solver setup. Step order matters: RectifyOldData normalises
        /// monitor names before any initializer reads MonitorSettings. The type-specific
        /// initializer runs before the shared init, time-step, solution-control and profile steps.
        /// </summary>
        internal static void InitializedefaultsSolverSetting()
        {
            // Forte solver runs of the Scs type get none of these defaults and leave the stored
            // setup untouched.
            if (ICUtility.getsolverType() == (int)ICUtility.ICESolverTypes.Forte && ICUtility.getForteType() == (int)ICUtility.ICEForte.Scs)
            {
                return;
            }
            ICUtility.setUnitMaps();
            // Runs on every call, including projects whose monitors are already correct, because
            // it rewrites MonitorSettings as a whole.
            ICUtility.RectifyOldData();
            // Only one branch runs. A solution type or combustion sub-type that matches none of
            // them still runs the shared steps below.
            if (ICUtility.getsolutionType() == (int)ICUtility.ICEAnalTypes.Cold)
            {
                InitializeDefaultSolverSettingColdFlow();
            }
            else if (ICUtility.getsolutionType() == (int)ICUtility.ICEAnalTypes.Port)
            {
                InitializeDefaultSolverSettingPortFlow();
            }
            else if (ICUtility.getsolutionType() == (int)ICUtility.ICEAnalTypes.Combustion && ICUtility.getCombustionSolutionType() == (int)ICUtility.ICECombSimType.Sector)
            {
                ICUtility.InitializeDefaultSolverSettingSectorCombustion();
            }
            else if (ICUtility.getsolutionType() == (int)ICUtility.ICEAnalTypes.Combustion && ICUtility.getCombustionSolutionType() == (int)ICUtility.ICECombSimType.Full3DCyl)
            {
                // Full 3D cylinder and full-geometry combustion share the same initializer; only
                // sector combustion has its own.
                ICUtility.InitializeDefaultSolverSettingFEFCCombustion();
            }
            else if (ICUtility.getsolutionType() == (int)ICUtility.ICEAnalTypes.Combustion && ICUtility.getCombustionSolutionType() == (int)ICUtility.ICECombSimType.FullGeometry)
            {
                ICUtility.InitializeDefaultSolverSettingFEFCCombustion();
            }
            setDefaulfInitSetting();
            InitializeTimeStepProfile(false);
            InitializeSolutionControls();
            readDefaultProfileFiles();
        }
        /// <summary>
        /// Asks the mesher to write its settings to ice-mesh-settings.txt in the ICE folder. Runs
        /// for every case except port flow and sector combustion.
        /// </summary>
        internal static void writeSolverMeshingData()
        {
            if (getsolutionType() == (int)ICEAnalTypes.Port)
            {
                return;
            }
            if (ICUtility.getsolutionType() == (int)ICUtility.ICEAnalTypes.Combustion &&
                ICUtility.getCombustionSolutionType() == (int)ICUtility.ICECombSimType.Sector)
            {
                return;
            }
            DataContainerReference lICEContainerRef;
            DataReference lICERef;
            GetICESetupDataRefAndDataContainerRef(out lICEContainerRef, out lICERef);
            string lfilePath = "";
            lfilePath = GetICEFolderFilePath("ice-mesh-settings.txt");
            // The path is embedded in a double-quoted script string literal, so each backslash is
            // doubled. Example: C:\w\ice-mesh-settings.txt becomes C:\\w\\ice-mesh-settings.txt.
            lfilePath = lfilePath.Replace(@"\", @"\\");
            // Doubles forward-slash pairs in the same way, turning // into ////.
            lfilePath = lfilePath.Replace("//", @"////");
            string commandStr = "";
            commandStr = lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.writeMeshSettings(\"" + lfilePath + "\");";
            // Blocks until the mesher has run the command, so the file exists once this method
            // returns.
            ICESendCommandToMesh.InvokeAndWait(lICEContainerRef, commandStr);
        }
        /// <summary>
        /// Rewrites every MonitorSettings description, replacing the spelling "Kenetic" with
        /// "Kinetic" and copying the other entries unchanged.
        /// </summary>
        internal static void RectifyOldData()
        {
            DataContainerReference lICEContainerRef;
            DataReference lICERef;
            GetICESetupDataRefAndDataContainerRef(out lICEContainerRef, out lICERef);
            Dictionary<string, string> templist = new Dictionary<string, string>();
            Dictionary<string, string> tempmon = new Dictionary<string, string>();
            // The cast assumes the property holds a Dictionary<string, string>; any other type
            // throws InvalidCastException.
            templist = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "MonitorSettings");
            // Writes go into tempmon rather than templist, so the dictionary being enumerated is
            // never changed during the loop.
            foreach (string lKey in templist.Keys)
            {
                if (templist[lKey].Contains("Kenetic"))
                {
                    tempmon[lKey] = templist[lKey].Replace("Kenetic", "Kinetic");
                }
                else
                {
                    tempmon[lKey] = templist[lKey];
                }
            }
            // Written back unconditionally, even when no entry contained the old spelling.
            SetEntityPropertyCommand.InvokeAndWait(lICERef, "MonitorSettings", tempmon);
        }
        /// <summary>
        /// Port-flow defaults. These apply only when no boundary conditions exist yet. Otherwise
        /// the method returns before writing anything, including basic settings.
        /// </summary>
        internal static void InitializeDefaultSolverSettingPortFlow()
        {
            Dictionary<string, string> nameToBCDescpt = new Dictionary<string, string>();
            Dictionary<string, string> nameToMonitorDescpt = new Dictionary<string, string>();
            Dictionary<string, string> nameToPostPlaneImageDescpt = new Dictionary<string, string>();
            Dictionary<string, string> nameToBasicSettingDescpt = new Dictionary<string, string>();
            List<string> patchSettingsList = new List<string>();
            DataContainerReference lICEContainerRef;
            DataReference lICERef;
            GetICESetupDataRefAndDataContainerRef(out lICEContainerRef, out lICERef);
            nameToBCDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "BoundaryConditions");
            nameToMonitorDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "MonitorSettings");
            nameToPostPlaneImageDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "PostPlaneImages");
            nameToBasicSettingDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "BasicSettings");
            // PatchSettings is only read here and later written back as read.
            patchSettingsList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "PatchSettings");
            //if nameToBCDescpt.count == 0 Initialize with defaults
            if (nameToBCDescpt.Count != 0)
            {
                return;
            }
            else
            {
                //Initialize with defaults
                //Initialize the BCs dictionary
                List<string> lolyNSList = new List<string>();
                // Named selections of zone type drive both the boundary conditions and the
                // monitored zones.
                lolyNSList = GetNSList((int)ICEngine.Commands.Enums.ICInitBCEnums.zone);
                string inletPortNameString = "";
                List<string> FlowNSList = new List<string>();
                for (int i = 0; i < lolyNSList.Count; i++)
                {
                    // Matching is by substring and the checks are not exclusive. A name containing
                    // both "ice-inlet" and "ice-outlet" ends up with the outlet string, because
                    // that assignment comes later.
                    if (lolyNSList[i].IndexOf("ice-inlet") >= 0)
                    {
                        nameToBCDescpt[(string)lolyNSList[i]] = ICUtility.GetInletOutletBCDataString((string)lolyNSList[i], "pressure-inlet");
                    }
                    if (lolyNSList[i].IndexOf("ice-outlet") >= 0)
                    {
                        nameToBCDescpt[(string)lolyNSList[i]] = ICUtility.GetInletOutletBCDataString((string)lolyNSList[i], "pressure-outlet");
                    }
                    if (lolyNSList[i].IndexOf("ice-slipwall") >= 0)
                    {
                        double lDefTemp = 300;
                        // A slip wall gets a constant 300 K wall description. Temperature is
                        // whole, so formatting gives "Temperature=300".
                        nameToBCDescpt[(string)lolyNSList[i]] = String.Format(@"Type=wall;Temperature Profile Option=Constant;Temperature={0};Slipwall=Yes;", lDefTemp);
                    }
                    if (lolyNSList[i].IndexOf("ice-inlet") >= 0 ||
                    lolyNSList[i].IndexOf("ice-outlet") >= 0)
                    {
                        // Collects inlet and outlet names, each followed by a comma, e.g.
                        // "ice-inlet1,ice-outlet1,". This list becomes the zones of the mass-flow
                        // monitor.
                        inletPortNameString = inletPortNameString + lolyNSList[i] + ",";
                    }
                    //Form FlowNSList
                    if (lolyNSList[i].IndexOf("fluid-") >= 0 || lolyNSList[i].IndexOf("-port") >= 0 ||
                        lolyNSList[i].IndexOf("-ib") >= 0 || lolyNSList[i].IndexOf("-vlayer") >= 0)
                    {
                        FlowNSList.Add(lolyNSList[i]);
                    }
                }
                //Will not set initiam condition as user can change it

                //Initi post plane images
                List<string> PostPlaneViewList = GetPostPlaneViewList();
                // Image keys are image1, image2, … with one per post-plane view, so keys follow
                // the view list order.
                int imagenum = 1;
                for (int i = 0; i < PostPlaneViewList.Count; i++)
                {
                    if (PostPlaneViewList[i].IndexOf("ice_swirl_plane") >= 0)
                    {
                        // Swirl planes get a single-frame image: frequency 0 and no animation,
                        // tagged swirl-plane-tag.
                        nameToPostPlaneImageDescpt["image" + imagenum] = String.Format("surfaces={0},;View={1}-view;Qauntity=velocity-magnitude;Start Interval=0;End Interval=0;Fequency=0;Animation=No;Table=Yes;Rows=5;Columns=3;Tag=swirl-plane-tag;",
                            PostPlaneViewList[i], PostPlaneViewList[i]);
                    }
                    else
                    {
                        // Every other plane is animated every 50 steps and tagged by its number.
                        // The third view, for example, gets Tag=image3d-tag.
                        nameToPostPlaneImageDescpt["image" + imagenum] = String.Format("surfaces={0},;View={1}-view;Qauntity=velocity-magnitude;Start Interval=0;End Interval=0;Fequency=50;Animation=Yes;Table=Yes;Rows=5;Columns=3;Tag=image{2}d-tag;",
                            PostPlaneViewList[i], PostPlaneViewList[i], imagenum);

                    }
                    ++imagenum;
                }
                // Passes one more than the number of image entries, e.g. 3 images give 4.
                PostImagesCreateDialog.setNumOfImages(nameToPostPlaneImageDescpt.Count + 1);

                //Initialize monitor
                nameToMonitorDescpt["mass-flow-rate-mon"] = String.Format("Type=Surface;Report Type=Mass Flow Rate;Field Variable=;zones={0};",
                                        inletPortNameString);
                // Swirl monitors are numbered separately from images. The first swirl plane
                // becomes swirl1-mon with field variable Swirl1, even if it is the fifth view.
                int swirlnum = 1;
                for (int i = 0; i < PostPlaneViewList.Count; i++)
                {
                    if (PostPlaneViewList[i].IndexOf("ice_swirl_plane") >= 0)
                    {
                        nameToMonitorDescpt["swirl" + swirlnum + "-mon"] = String.Format("Type=Surface;Report Type=Flow Rate;Field Variable=Swirl{0};zones={1};",
                                        swirlnum, PostPlaneViewList[i]);
                        ++swirlnum;
                    }
                }
                // Fills defaults into the dictionary just read, then all five properties are
                // written back together.
                ICUtility.getDefaulfBasicSettingDictionary(ref nameToBasicSettingDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "BoundaryConditions", nameToBCDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "MonitorSettings", nameToMonitorDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "PostPlaneImages", nameToPostPlaneImageDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "BasicSettings", nameToBasicSettingDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "PatchSettings", patchSettingsList);
            }
        }
        /// <summary>
        /// Builds a pressure inlet or outlet description with constant profiles. Gauge pressure is
        /// 0, except for port-flow zones whose name contains "outlet", which get -5000. Example:
        /// port flow, "ice-outlet1", "pressure-outlet" gives "Type=pressure-outlet;Profile
        /// Option=Constant;Temperature Profile Option=Constant;Gauge
        /// Pressure=-5000;Temperature=300;".
        /// </summary>
        internal static string GetInletOutletBCDataString(string lNSName, string bcOption)
        {
            string returnstring = "";
            double pressure = 0.0;
            if (getsolutionType() == (int)ICEAnalTypes.Port)
            {
                // The test is on "outlet" anywhere in the name, not on bcOption. An inlet zone
                // whose name contains "outlet" would also get -5000.
                if (lNSName.IndexOf("outlet") >= 0)
                {
                    pressure = -5000;
                }
            }
            double temperature = 300;
            returnstring = String.Format("Type={0};Profile Option=Constant;Temperature Profile Option=Constant;Gauge Pressure={1};Temperature={2};",
                bcOption, pressure, temperature);
            // Combustion runs add zero progress variable and mixture fraction entries with
            // constant profiles to both inlet and outlet descriptions.
            if (getsolutionType() == (int)ICEAnalTypes.Combustion)
            {
                returnstring = returnstring + "Progress Variable=0;Progress Variable ProfOption=Constant;" +
                    "Mean Mixture Fraction=0;Mean Mixture Fraction ProfOption=Constant;Mixture Fraction Variance=0;Mixture Fraction Variance ProfOption=Constant;";
            }
            return returnstring;
        }
        /// <summary>
        /// Cold-flow defaults. Basic settings are defaulted and written on every call. Boundary
        /// conditions, monitors, images and patch settings are filled only when both boundary
        /// conditions and monitors are empty.
        /// </summary>
        internal static void InitializeDefaultSolverSettingColdFlow()
        {
            Dictionary<string, string> nameToBCDescpt = new Dictionary<string, string>();
            Dictionary<string, string> nameToMonitorDescpt = new Dictionary<string, string>();
            Dictionary<string, string> nameToPostPlaneImageDescpt = new Dictionary<string, string>();
            Dictionary<string, string> nameToBasicSettingDescpt = new Dictionary<string, string>();
            List<string> patchSettingsList = new List<string>();
            DataContainerReference lICEContainerRef;
            DataReference lICERef;
            GetICESetupDataRefAndDataContainerRef(out lICEContainerRef, out lICERef);
            nameToBCDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "BoundaryConditions");
            nameToMonitorDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "MonitorSettings");
            nameToPostPlaneImageDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "PostPlaneImages");
            nameToBasicSettingDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "BasicSettings");
            patchSettingsList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "PatchSettings");
            // Runs before the emptiness check below, so basic settings are refreshed even when the
            // rest of the setup is kept.
            ICUtility.getDefaulfBasicSettingDictionary(ref nameToBasicSettingDescpt);
            SetEntityPropertyCommand.InvokeAndWait(lICERef, "BasicSettings", nameToBasicSettingDescpt);

            //if nameToBCDescpt.count == 0 Initialize with defaults
            if (nameToBCDescpt.Count != 0 || nameToMonitorDescpt.Count != 0)
            {
                return;
            }
            else
            {
                //Initialize with defaults
                //Initialize the BCs dictionary
                List<string> MeshNSLists = new List<string>();
                // Mesh-type named selections pick the fluid volumes for the monitors. The
                // zone-type list below supplies the inlet and outlet faces.
                MeshNSLists = GetNSList((int)ICEngine.Commands.Enums.ICInitBCEnums.mesh);
                List<string> MeshZoneNSLists = new List<string>();
                MeshZoneNSLists = GetNSList((int)ICEngine.Commands.Enums.ICInitBCEnums.zone);
                var meshFluidStrList = "";
                var meshFlowStr = "";
                //Form condition strings only 
                for (int i = 0; i < MeshZoneNSLists.Count; i++)
                {
                    // Only inlet and outlet zones get boundary conditions here; slip walls are not
                    // handled in cold flow.
                    if (MeshZoneNSLists[i].IndexOf("ice-inlet") >= 0)
                    {
                        nameToBCDescpt[(string)MeshZoneNSLists[i]] = ICUtility.GetInletOutletBCDataString((string)MeshZoneNSLists[i], "pressure-inlet");
                    }
                    if (MeshZoneNSLists[i].IndexOf("ice-outlet") >= 0)
                    {
                        nameToBCDescpt[(string)MeshZoneNSLists[i]] = ICUtility.GetInletOutletBCDataString((string)MeshZoneNSLists[i], "pressure-outlet");
                    }
                }
                for (int i = 0; i < MeshNSLists.Count; i++)
                {
                    // Chamber, piston, layer and crevice fluid volumes are joined with trailing
                    // commas, e.g. "fluid-ch,fluid-piston,". This list is the zones string of all
                    // four monitors.
                    if (MeshNSLists[i].IndexOf("fluid-ch") >= 0 || MeshNSLists[i].IndexOf("fluid-piston") >= 0
                        || MeshNSLists[i].IndexOf("fluid-layer") >= 0 || MeshNSLists[i].IndexOf("fluid-crevice") >= 0)
                    {
                        meshFluidStrList = meshFluidStrList + MeshNSLists[i] + ",";
                    }
                    //Report init beginning
                    if (MeshNSLists[i].IndexOf("fluid-") >= 0)
                    {
                        if (MeshNSLists[i].IndexOf("-port") >= 0 || MeshNSLists[i].IndexOf("-ib") >= 0
                            || MeshNSLists[i].IndexOf("-vlayer") >= 0)
                        {
                            meshFlowStr = meshFlowStr + MeshNSLists[i] + ",";
                        }
                    }
                }
                // Initi post plane images
                List<string> PostPlaneViewList = GetPostPlaneViewList();
                // imagenum advances only when an image is written. Keys stay contiguous when
                // injection planes are skipped: views A, injection, B give image1 and image2.
                int imagenum = 1;
                for (int i = 0; i < PostPlaneViewList.Count; i++)
                {
                    // no image needed for fuel injection

                    if (!(PostPlaneViewList[i].Contains("injection")))
                    {
                        // Images cover crank intervals 0 to 720, one frame every 4 steps,
                        // animated, with an empty tag.
                        nameToPostPlaneImageDescpt["image" + imagenum] = String.Format("surfaces={0},;View={1}-view;Qauntity=velocity-magnitude;Start Interval=0;End Interval=720;Fequency=4;Animation=Yes;Table=Yes;Rows=5;Columns=3;Tag=;",
                            PostPlaneViewList[i], PostPlaneViewList[i]);
                        ++imagenum;
                    }
                }
                PostImagesCreateDialog.setNumOfImages(nameToPostPlaneImageDescpt.Count + 1);
                //Initialize monitor
                nameToMonitorDescpt["mass-avg-temp-mon"] = String.Format("Type=Volume;Report Type=Mass-Average;Field Variable=Temperature;zones={0};",
                    meshFluidStrList);
                nameToMonitorDescpt["mass-avg-pressure-mon"] = String.Format("Type=Volume;Report Type=Mass-Average;Field Variable=Pressure;zones={0};",
                    meshFluidStrList);
                nameToMonitorDescpt["mass-avg-tke-mon"] = String.Format("Type=Volume;Report Type=Mass-Average;Field Variable=Turbulent Kinetic Energy;zones={0};",
                    meshFluidStrList);
                nameToMonitorDescpt["mesh-skewness-mon"] = String.Format("Type=Volume;Report Type=Max;Field Variable=Cell Equivolume Skew;zones={0};",
                                        meshFluidStrList);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "BoundaryConditions", nameToBCDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "MonitorSettings", nameToMonitorDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "PostPlaneImages", nameToPostPlaneImageDescpt);
                // BasicSettings is not written again here; it was written before the emptiness
                // check.
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "PatchSettings", patchSettingsList);
                
            }
        }
        /// <summary>
        /// Combustion defaults for full-cylinder and full-geometry runs. Species model settings and
        /// the combustion model are set up, and basic settings defaulted, on every call. The rest,
        /// including injections and sparks, runs only when boundary conditions and monitors are
        /// both empty.
        /// </summary>
        internal static void InitializeDefaultSolverSettingFEFCCombustion()
        {
            Dictionary<string, string> nameToBCDescpt = new Dictionary<string, string>();
            Dictionary<string, string> nameToMonitorDescpt = new Dictionary<string, string>();
            Dictionary<string, string> nameToPostPlaneImageDescpt = new Dictionary<string, string>();
            Dictionary<string, string> nameToBasicSettingDescpt = new Dictionary<string, string>();
            List<string> patchSettingsList = new List<string>();
            Dictionary<string, string> nameToSpecisModelDescpt = new Dictionary<string, string>();
            DataContainerReference lICEContainerRef;
            DataReference lICERef;
            GetICESetupDataRefAndDataContainerRef(out lICEContainerRef, out lICERef);
            nameToBCDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "BoundaryConditions");
            nameToMonitorDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "MonitorSettings");
            nameToPostPlaneImageDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "PostPlaneImages");
            nameToBasicSettingDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "BasicSettings");
            patchSettingsList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "PatchSettings");
            nameToSpecisModelDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "SpeciesModelSettings");
            // Writes the species model settings back exactly as read, before
            // InitializeCombustionModel runs.
            SetEntityPropertyCommand.InvokeAndWait(lICERef, "SpeciesModelSettings", nameToSpecisModelDescpt);
            InitializeCombustionModel();
            ICUtility.getDefaulfBasicSettingDictionary(ref nameToBasicSettingDescpt);
            SetEntityPropertyCommand.InvokeAndWait(lICERef, "BasicSettings", nameToBasicSettingDescpt);

            //if nameToBCDescpt.count == 0 Initialize with defaults
            if (nameToBCDescpt.Count != 0 || nameToMonitorDescpt.Count != 0)
            {
                return;
            }
            else
            {
                //Initialize with defaults
                //Initialize the BCs dictionary
                List<string> MeshNSLists = new List<string>();
                MeshNSLists = GetNSList((int)ICEngine.Commands.Enums.ICInitBCEnums.mesh);
                List<string> MeshZoneNSLists = new List<string>();
                MeshZoneNSLists = GetNSList((int)ICEngine.Commands.Enums.ICInitBCEnums.zone);
                string meshFluidStrList = "";
                string meshFlowStr = "";
                //Form condition strings only 
                for (int i = 0; i < MeshZoneNSLists.Count; i++)
                {
                    if (MeshZoneNSLists[i].IndexOf("ice-inlet") >= 0)
                    {
                        nameToBCDescpt[(string)MeshZoneNSLists[i]] = ICUtility.GetInletOutletBCDataString((string)MeshZoneNSLists[i], "pressure-inlet");
                    }
                    if (MeshZoneNSLists[i].IndexOf("ice-outlet") >= 0)
                    {
                        nameToBCDescpt[(string)MeshZoneNSLists[i]] = ICUtility.GetInletOutletBCDataString((string)MeshZoneNSLists[i], "pressure-outlet");
                    }
                }
                for (int i = 0; i < MeshNSLists.Count; i++)
                {
                    if (MeshNSLists[i].IndexOf("fluid-ch") >= 0 || MeshNSLists[i].IndexOf("fluid-piston") >= 0
                        || MeshNSLists[i].IndexOf("fluid-layer") >= 0 || MeshNSLists[i].IndexOf("fluid-crevice") >= 0)
                    {
                        meshFluidStrList = meshFluidStrList + MeshNSLists[i] + ",";
                    }
                    //Report init
                    if (MeshNSLists[i].IndexOf("fluid-") >= 0)
                    {
                        if (MeshNSLists[i].IndexOf("-port") >= 0 || MeshNSLists[i].IndexOf("-ib") >= 0
                            || MeshNSLists[i].IndexOf("-vlayer") >= 0)
                        {
                            meshFlowStr = meshFlowStr + MeshNSLists[i] + ",";
                        }
                    }
                }
                //Initi post plane images
                List<string> PostPlaneViewList = GetPostPlaneViewList();
                int imagenum = 1;
                for (int i = 0; i < PostPlaneViewList.Count; i++)
                {
                    // no image needed for fuel injection
                    if (!(PostPlaneViewList[i].Contains("injection")))
                    {
                        // Same as the cold-flow images, plus DPM=No, which keeps these plane
                        // images apart from the particle images CreateInjectionImage adds.
                        nameToPostPlaneImageDescpt["image" + imagenum] = String.Format("surfaces={0},;View={1}-view;Qauntity=velocity-magnitude;DPM=No;Start Interval=0;End Interval=720;Fequency=4;Animation=Yes;Table=Yes;Rows=5;Columns=3;Tag=;",
                            PostPlaneViewList[i], PostPlaneViewList[i]);
                        ++imagenum;
                    }
                }
                PostImagesCreateDialog.setNumOfImages(nameToPostPlaneImageDescpt.Count + 1);
                //Initialize monitor
                nameToMonitorDescpt["mass-avg-temp-mon"] = String.Format("Type=Volume;Report Type=Mass-Average;Field Variable=Temperature;zones={0};",
                    meshFluidStrList);
                nameToMonitorDescpt["mass-avg-pressure-mon"] = String.Format("Type=Volume;Report Type=Mass-Average;Field Variable=Pressure;zones={0};",
                    meshFluidStrList);
                nameToMonitorDescpt["mass-avg-tke-mon"] = String.Format("Type=Volume;Report Type=Mass-Average;Field Variable=Turbulent Kinetic Energy;zones={0};",
                    meshFluidStrList);
                nameToMonitorDescpt["mesh-skewness-mon"] = String.Format("Type=Volume;Report Type=Max;Field Variable=Cell Equivolume Skew;zones={0};",
                                        meshFluidStrList);
                // PostPlaneImages must be stored before InitializeInjections runs. That method
                // re-reads the property and appends its own images, so writing images after it
                // would drop the injection images.
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "BoundaryConditions", nameToBCDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "MonitorSettings", nameToMonitorDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "PostPlaneImages", nameToPostPlaneImageDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "PatchSettings", patchSettingsList);
                ICUtility.InitializeInjections();
                ICUtility.InitializeSparks();
            }
        }
        /// <summary>
        /// Creates one default diesel spray per spray from GetSpraydirectionAndLocation, plus two
        /// post images for each. It does nothing if "injection-0" already exists, so a second call
        /// never duplicates sprays.
        /// </summary>
        internal static void InitializeInjections()
        {
            DataContainerReference lICEContainerRef;
            DataReference lICERef;
            GetICESetupDataRefAndDataContainerRef(out lICEContainerRef, out lICERef);
            Dictionary<string, string> nameToInjectionDescpt = new Dictionary<string, string>();
            // Both dictionaries are read fresh from the setup entity, so this method works on
            // whatever the caller has already stored.
            nameToInjectionDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "Injections");
            Dictionary<string, string> nameToPostPlaneImageDescpt = new Dictionary<string, string>();
            nameToPostPlaneImageDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "PostPlaneImages");
            if (!(nameToInjectionDescpt.ContainsKey("injection-0")))
            {
                List<double[]> lsprayDrirList = new List<double[]>();
                List<double[]> lsprayLocList = new List<double[]>();
                List<string> spainjnamelist = new List<string>();
                ICUtility.GetSpraydirectionAndLocation(ref lsprayDrirList, ref lsprayLocList, ref spainjnamelist);
                // Loops over the first list's count and indexes the second list with the same i,
                // so both lists must be at least that long and hold three components per entry.
                for (int i = 0; i < lsprayDrirList.Count; ++i)
                {
                    // The Position entries come from the first list returned and the Axis entries
                    // from the second. Values are converted with ToString in the current culture.
                    string lloc = "X-Position=" + lsprayDrirList[i][0].ToString() + ";Y-Position=" + lsprayDrirList[i][1].ToString()
                            + ";Z-Position=" + lsprayDrirList[i][2].ToString() + ";";
                    lloc = lloc + "X-Axis=" + lsprayLocList[i][0].ToString() + ";Y-Axis=" + lsprayLocList[i][1].ToString()
                            + ";Z-Axis=" + lsprayLocList[i][2].ToString() + ";";
                    // Every spray gets the same fixed material, timing (crank angles 600 to 640),
                    // cone, flow rate and diameter settings; only position and axis differ.
                    string lDefStr = "Material=diesel-liquid;Diameter Distribution=rosin-rammler;" + lloc +
                        "Evaporating Species=nc7h16;Temperature=366.7;Start CA=600;End CA=640;Cone Angle Profile=Constant;Cone Angle=9;Cone Radius=0.0001507558;" +
                        "Mass Flow Profile=Constant;Total Flow Rate=1.3333e-05;Velocity Profile=Constant;Velocity Magnitude=5;Min Diameter=7.2e-07;Max Diameter=1.944e-05;" +
                        "Mean Diameter=1.073e-05;Spread Param=3.45;Number of Diameter=14;";
                    // Keys are injection-0, injection-1, … in list order, which is why the
                    // "injection-0" check above detects an existing set.
                    nameToInjectionDescpt["injection-" + i.ToString()] = lDefStr;
                    List<string> planelist = GetPostPlaneListstring();
                    // Fallback view used when no injection plane for this spray is found.
                    string lview = "ice_cutplane_1-view";
                    for (int ll = 0; ll < planelist.Count; ll++)
                    {
                        // Spray i looks for a plane named ice_injection_plane_{i+1}; spray 0, for
                        // example, looks for ice_injection_plane_1. The first plane whose name
                        // contains that text wins.
                        var lname = "ice_injection_plane_" + (i + 1).ToString();
                        if (planelist[ll].Contains(lname))
                        {
                            lview = lname + "-view";
                            break;
                        }
                    }
                    // Adds a temperature image in the chosen view and a velocity image in the top
                    // view, both keyed to this injection.
                    CreateInjectionImage("injection-" + i.ToString(), lview, nameToInjectionDescpt, ref nameToPostPlaneImageDescpt);
                }
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "Injections", nameToInjectionDescpt);
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "PostPlaneImages", nameToPostPlaneImageDescpt);
                // Updated after the two images per spray are added, so the dialog count reflects
                // them.
                PostImagesCreateDialog.setNumOfImages(nameToPostPlaneImageDescpt.Count + 1);
            }
        }
        /// <summary>
        /// Creates a default spark for each location from GetSparkLocation, using only the first
        /// three components as the centre. It does nothing if "Spark-0" already exists.
        /// </summary>
        internal static void InitializeSparks()
        {
            DataContainerReference lICEContainerRef;
            DataReference lICERef;
            GetICESetupDataRefAndDataContainerRef(out lICEContainerRef, out lICERef);
            Dictionary<string, string> nameToSparkDescpt = new Dictionary<string, string>();
            nameToSparkDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lICERef, "Sparks");
            if (!(nameToSparkDescpt.ContainsKey("Spark-0")))
            {
                List<double[]> sparkLocationDir = new List<double[]>();
                ICUtility.GetSparkLocation(ref sparkLocationDir);
                for (int i = 0; i < sparkLocationDir.Count; ++i)
                {
                    // Every spark gets the same fixed radii, start angle, duration, energy and
                    // flame speed model; the parameter flags are stored as UnChecked.
                    string lloc = "X-Center=" + sparkLocationDir[i][0].ToString() + ";Y-Center=" + sparkLocationDir[i][1].ToString()
                            + ";Z-Center=" + sparkLocationDir[i][2].ToString() + ";Initial Radius=0.0005;Initial Radius|Parameter=UnChecked;Fixed Transition Radius=Yes;Transition Radius=0.0007;Transition Radius|Parameter=UnChecked;" +
                            "Start Crank Angle=0;Start Crank Angle|Parameter=UnChecked;Duration=0.003;Energy=0;Flame Speed Model=Turbulent Curvature;";
                    // Spark keys start with a capital S, e.g. Spark-0, which is what the existence
                    // check above tests.
                    nameToSparkDescpt["Spark-" + i.ToString()] = lloc;
                }
                SetEntityPropertyCommand.InvokeAndWait(lICERef, "Sparks", nameToSparkDescpt);
            }
        }
        /// <summary>
        /// Adds two particle-tracking images for injection lKey to nameToPostPlaneImageDescpt. Each
        /// goes in the first free imageN slot. Both use the injection's Start CA and End CA as
        /// their interval.
        /// </summary>
        internal static void CreateInjectionImage(string lKey, string lView, Dictionary<string, string> nameToInjectionDescpt, ref Dictionary<string, string> nameToPostPlaneImageDescpt)
        {
            string lmesh = "";
            List<string> MeshNSLists = new List<string>();
            MeshNSLists = GetNSList((int)ICEngine.Commands.Enums.ICInitBCEnums.zone);
            for (int i = 0; i < MeshNSLists.Count; i++)
            {
                // Names with these ice- prefixes are always included. Names matching the looser
                // tests in the else branch are included only when they do not contain "int".
                if (MeshNSLists[i].IndexOf("ice-piston") >= 0 || MeshNSLists[i].IndexOf("ice-cyl") >= 0 || MeshNSLists[i].IndexOf("ice-sectorTopFaces") >= 0 ||
                    MeshNSLists[i].IndexOf("ice-sector-top-faces") >= 0)
                {
                    lmesh = lmesh + MeshNSLists[i] + ",";
                }
                else if (MeshNSLists[i].IndexOf("piston") >= 0 || MeshNSLists[i].IndexOf("cyl") >= 0 || MeshNSLists[i].IndexOf("symm") >= 0 ||
                    MeshNSLists[i].IndexOf("ch") >= 0)
                {
                    if (!(MeshNSLists[i].Contains("int")))
                    {
                        lmesh = lmesh + MeshNSLists[i] + ",";
                    }
                }
            }
            UtilityClass lutilclass = new UtilityClass();
            string lStartCA = ""; string lEndCA = "";
            // Start CA and End CA are read from the injection description. They become the image
            // interval, e.g. 600 and 640 for the defaults.
            lutilclass.GetPropertyValueFromPropertyDictionary(nameToInjectionDescpt[lKey], "Start CA", ref lStartCA);
            lutilclass.GetPropertyValueFromPropertyDictionary(nameToInjectionDescpt[lKey], "End CA", ref lEndCA);

            var imagenum = 1;
            var lkey1 = "image" + imagenum;
            //Here we need to add post plane image must not overlap with the existing ones
            while (nameToPostPlaneImageDescpt.ContainsKey(lkey1))
            {
                imagenum++;
                lkey1 = "image" + imagenum;
            }
            // lmesh already ends with a comma, so no extra comma follows {0} here.
            nameToPostPlaneImageDescpt[lkey1] = String.Format("surfaces={0};View={1};Qauntity=temperature;DPM=Yes;Injection={2};Start Interval={3};End Interval={4};Fequency=4;Animation=Yes;Table=Yes;Rows=5;Columns=3;Tag=;",
                lmesh, lView, lKey, lStartCA, lEndCA);
            //Here we need to add post plane image must not overlap with the existing ones
            while (nameToPostPlaneImageDescpt.ContainsKey(lkey1))
            {
                imagenum++;
                lkey1 = "image" + imagenum;
            }
            nameToPostPlaneImageDescpt[lkey1] = String.Format("surfaces={0};View=ice-top-view;Qauntity=velocity-magnitude;DPM=Yes;Injection={1};Start Interval={2};End Interval={3};Fequency=4;Animation=Yes;Table=Yes;Rows=5;Columns=3;Tag=;",
                lmesh, lKey, lStartCA, lEndCA);
        }
        /// <summary>
        /// Updates the Start Interval and End Interval of every image whose description contains
        /// lKey to the injection's current Start CA and End CA.
        /// </summary>
        internal static void EditInjectionImage(string lKey, Dictionary<string, string> nameToInjectionDescpt, ref Dictionary<string, string> nameToPostPlaneImageDescpt)
        {
            UtilityClass lutilclass = new UtilityClass();
            string lStartCA = ""; string lEndCA = "";
            lutilclass.GetPropertyValueFromPropertyDictionary(nameToInjectionDescpt[lKey], "Start CA", ref lStartCA);
            lutilclass.GetPropertyValueFromPropertyDictionary(nameToInjectionDescpt[lKey], "End CA", ref lEndCA);
            // The loop enumerates a copy, so assigning into the original dictionary cannot
            // invalidate the enumerator.
            Dictionary<string, string> tmpPostImgDict = new Dictionary<string, string>(nameToPostPlaneImageDescpt);
            foreach (string lImgKey in tmpPostImgDict.Keys)
            {
                if (nameToPostPlaneImageDescpt[lImgKey].Contains(lKey))
                {
                    string lStr = "";
                    string lStart = ""; string lEnd = "";
                    lutilclass.GetPropertyValueFromPropertyDictionary(tmpPostImgDict[lImgKey], "Start Interval", ref lStart);
                    lutilclass.GetPropertyValueFromPropertyDictionary(tmpPostImgDict[lImgKey], "End Interval", ref lEnd);
                    lStr = tmpPostImgDict[lImgKey];
                    string lsubstr = "Start Interval=" + lStart;
                    string lrepStr = "Start Interval=" + lStartCA;
                    // Replaces the whole "Start Interval=<old>" pair. Example: "Start
                    // Interval=600" with Start CA 610 becomes "Start Interval=610".
                    lStr = lStr.Replace(lsubstr, lrepStr);
                    lsubstr = "End Interval=" + lEnd;
                    lrepStr = "End Interval=" + lEndCA;
                    // The End Interval pair is replaced the same way, working on the string that
                    // already has the new start.
                    lStr = lStr.Replace(lsubstr, lrepStr);
                    nameToPostPlaneImageDescpt[lImgKey] = lStr;
                }
            }
        }
        /// <summary>
        /// Removes every image whose description contains lKey. Enumerating a copy allows Remove on
        /// the original during the loop.
        /// </summary>
        internal static void DeleteInjectionImage(string lKey, Dictionary<string, string> nameToInjectionDescpt, ref Dictionary<string, string> nameToPostPlaneImageDescpt)
        {
            bool lRemove = false;
            Dictionary<string, string> tmpPostImgDict = new Dictionary<string, string>(nameToPostPlaneImageDescpt);
            foreach (string lImgKey in tmpPostImgDict.Keys)
            {
                if (nameToPostPlaneImageDescpt[lImgKey].Contains(lKey))
                {
                    nameToPostPlaneImageDescpt.Remove(lImgKey);
                    lRemove = true;
                }
            }
            // The message is shown once, after the loop, and only if at least one image was
            // removed.
            if (lRemove)
            {
                Melmedex.UI.Toolkit.MessageBox.Show("Removing post plane images related to injection.");
            }
        }

    }

}
