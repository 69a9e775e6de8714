/*
 * Supplies the property keys, labels, input-control kinds and unit suffixes for a Forte setup
 * form, and seeds default Forte data into the ICESetupData entity. The list methods return keys,
 * and GetDisplayString, GetInputControl and GetUnitString each map one key to what is shown beside
 * it. InitializeForteVariables writes basic settings only when the stored string is empty. It then
 * calls the injection, spark, valve-profile and boundary-condition steps in a fixed order, and
 * each seeding step returns early when its stored dictionary already holds entries. The XmlForte
 * classes are XmlSerializer shapes whose constructors create their child objects so the nested
 * elements are emitted.
 */
using System;
using Melmedex.Utilities;
using Melmedex.Units.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI.Toolkit;
using Forms = System.Windows.Forms;
using Melmedex.ICEngine.GUI;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Units;



namespace Melmedex.ICEngine
{
    /// <summary>
    /// Holds only static helpers and no state of its own, so callers need no instance and each call
    /// works from the project context it is given.
    /// </summary>
    public class ForteSetup
    {        
        #region "General & Basic Settings"
        /// <summary>
        /// Builds the basic-settings keys in display order. global_mesh_size comes first, and only
        /// when ICUtility.getForteType() returns 1. For any other value the list has just two
        /// entries: start_angle and number_of_ca_to_run.
        /// </summary>
        internal static List<string> BasicSettingsProperties()
        {
            List<string> strList = new List<string>();
            
            if (ICUtility.getForteType() == 1) {
                strList.Add("global_mesh_size");
            }

            strList.Add("start_angle");
            strList.Add("number_of_ca_to_run");
            
            return strList;
        }
        #endregion
        #region "Report"
        /// <summary>
        /// None of these keys appears in GetUnitString, so each gets an empty unit. None appears in
        /// GetInputControl either, so all three, including report_type, fall to its default of
        /// numericText.
        /// </summary>
        internal static List<string> ReportProperties()
        {
            List<string> strList = new List<string>();
            strList.Add("report_type");
            strList.Add("solution_load_frequency");
            strList.Add("solution_load_parametric");

            return strList;
        }
        #endregion

        #region "Init"
        /// <summary>
        /// Both keys map to numericText controls, with units of Pa and K in GetUnitString.
        /// </summary>
        internal static List<string> InitProperties()
        {
            List<string> strList = new List<string>();

            strList.Add("init_pressure");
            strList.Add("init_temperature");
            
            return strList;
        }
        #endregion

        #region "Injection"
        /// <summary>
        /// Only "name" maps to a text control. The axis keys have no case in GetDisplayString, so
        /// their labels come from the underscore fallback ("x_axis" becomes "x axis"), and they
        /// have no unit suffix.
        /// </summary>
        internal static List<string> InjectionProperties()
        {
            List<string> strList = new List<string>();
            strList.Add("name");
            strList.Add("x_position");
            strList.Add("y_position");
            strList.Add("z_position");
            strList.Add("x_axis");
            strList.Add("y_axis");
            strList.Add("z_axis");
            strList.Add("nozzle_diameter");                      
            
            return strList;
        }

        #endregion

        #region "Boundary Conditions"
        /// <summary>
        /// The first three keys map to combo controls and the last four to numericText.
        /// bc_temperature shares the label "Temperature" with init_temperature.
        /// </summary>
        internal static List<string> BCProperties()
        {
            List<string> strList = new List<string>();
            strList.Add("bc_type");            
            strList.Add("inlet_type");
            strList.Add("outlet_type");               
            strList.Add("inlet_pressure");
            strList.Add("outlet_pressure");
            strList.Add("inlet_velocity");
            strList.Add("bc_temperature");
            return strList;
        }
        #endregion

		#region "Spark"
		/// <summary>
		/// The three position keys share their labels and "(m)" units with the injection list. The
		/// spark_* keys map to numericText and have no unit suffix.
		/// </summary>
		internal static List<string> SparkProperties()
		{
			List<string> strList = new List<string>();
			strList.Add("name");
			strList.Add("x_position");
			strList.Add("y_position");
			strList.Add("z_position");
            strList.Add("spark_start_angle");
			strList.Add("spark_duration");
			strList.Add("spark_energy");
			return strList;
		}
		#endregion
		
		#region "Utility Functions"
		
		/// <summary>
		/// Unknown keys fall to the default, which only replaces underscores with spaces ("x_axis"
		/// gives "x axis"). Labels are not unique: "Temperature", "Start Angle" and "Duration" each
		/// come from two keys, so a label cannot be mapped back to its key. A null key matches no
		/// case and reaches s.Replace, which throws NullReferenceException.
		/// </summary>
		internal static string GetDisplayString(string s)
        {
            switch (s)
            {
                case "solution_type":
                    return "Solution Type";
                case "global_mesh_size":
                    return "Global Mesh Size";
                case "engine_speed":
                    return "Engine Speed";
                case "engine_type":
                    return "Engine Type";
                case "x_position":
                    return "X Position";
                case "y_position":
                    return "Y Position";
                case "z_position":
                    return "Z Position";
                case "ci_engine":
                    return "CI Engine";
                case "si_engine":
                    return "SI Engine";
                case "full_engine":
                    return "Full Engine";
                case "sector":
                    return "Sector";
                case "number_of_ca_to_run":
                    return "End Crank Angle [deg]";
                case "init_pressure":
                    return "Pressure";
                case "init_temperature":
                    return "Temperature";
                case "bc_type":
                    return "Type";
                case "inlet_type":
                    return "Inlet Type";
                case "outlet_type":
                    return "Outlet Type";
                case "inlet_pressure":
                    return "Inlet Pressure";
                case "outlet_pressure":
                    return "Outlet Pressure";
                case "inlet_velocity":
                    return "Inlet Velocity";
                case "bc_temperature":
                    return "Temperature";
                case "inj_start_angle":
                    return "Start Angle";
                case "inj_duration":
                    return "Duration";
				case "spark_start_angle":
					return "Start Angle";
                case "start_angle":
                    return "Start Crank Angle [deg]";
                case "spark_duration":
                    return "Duration";
                case "spark_energy":
                    return "Energy";
                case "nozzle_diameter":
                    return "Diameter";
                case "solution_load_frequency":
                    return "Solution Load Frequency";
                case "solution_load_parametric":
                    return "Create Reports for Parameters";
                case "report_type":
                    return "Report type";
                default:
                    return s.Replace("_", " ");
            }
        }
        /// <summary>
        /// Returns one of three kinds: "text" only for "name", "combo" for the five type keys, and
        /// "numericText" for everything else. The explicit numericText group gives the same result
        /// as the default, so an unlisted key such as nozzle_diameter or report_type also gets a
        /// numeric control.
        /// </summary>
        internal static string GetInputControl(string s)
        {
            switch (s)
            {                                    
                case "solution_type":
                case "engine_type":
                case "bc_type":
                case "inlet_type":
                case "outlet_type":
                    return "combo";                
                case "global_mesh_size":
                case "engine_speed":
                case "x_position":
                case "y_position":
                case "z_position":
                case "x_axis":
                case "y_axis":
                case "z_axis":
                case "init_pressure":
                case "init_temperature":
                case "inlet_pressure":
                case "outlet_pressure":
                case "inlet_velocity":
                case "bc_temperature":
                case "number_of_ca_to_run":
                case "inj_start_angle":
                case "inj_duration":
                case "spark_start_angle":
                case "spark_duration":
                case "spark_energy":
                    return "numericText";                
                case "name":
                    return "text";
                default:
                    return "numericText";
            }
        }
        /// <summary>
        /// Returns a suffix already wrapped in parentheses, or "" for any unlisted key. Mesh size
        /// is in millimetres, while positions and nozzle diameter are in metres.
        /// </summary>
        internal static string GetUnitString(string s)
        {
            switch (s)
            {                
                case "global_mesh_size":
                    return "(mm)";                
                case "engine_speed":
                    return "(rpm)";                
                case "x_position":
                    return "(m)";                
                case "y_position":
                    return "(m)";
                case "z_position":
                    return "(m)";
                case "nozzle_diameter":
                    return "(m)";              
                case "inlet_pressure":
                case "outlet_pressure":
                case "init_pressure":
                    return "(Pa)";
                case "init_temperature":
                case "bc_temperature":
                    return "(K)";
                case "inlet_velocity":
                    return "(m/s)";                
                default:
                    return "";
            }
        }
		#endregion
		
		#region "Forte Initialization"
		/// <summary>
		/// Each lookup below indexes [0], so the container must already hold at least one
		/// ICESetupData reference, and the ICE component container must hold an ICEData reference.
		/// Later steps run whether or not basic settings were written here.
		/// </summary>
		internal static void InitializeForteVariables(DataContainerReference Container, IFullContext context)
		{
			DataReference ICESetupData;
			// The read lock covers only the reference lookup and is released when the using block
			// ends, before any property query or command runs.
			using (context.ContainerReadLock(Container))
			{
			    ICESetupData = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];
			}

			DataReference solution_reference = Addin.GetSystemReferenceFromContainerReference(context, Container);

			DataContainerReference ICEContainer =
				GetContainerForSystemComponentQuery.InvokeAndWait(context, solution_reference, "ICE");

			DataReference ICEData;
			using (context.ContainerReadLock(ICEContainer))
			{
			    ICEData =
				context.Project.GetDataReferencesByType(ICEContainer, "ICEData")[0];
			}
			// The basic settings are one flat string. An empty string is treated as "never set".
			String settings = (string)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "BasicSettingsForte");

			// Only an exact "" triggers seeding. A null value is not equal to "" in C#, so it
			// skips this block.
			if (settings == "") {
				var defaultSettings = new Dictionary<string, string>();
                // The solution_type choice follows ICUtility's solution type. Anything other than
                // COLD_FLOW is stored as "combustion".
                if (ICUtility.getsolutionType() == ICUtility.SolutionType.COLD_FLOW)
                {
                    defaultSettings["solution_type"] = "cold_flow";
                } else
                {
                    defaultSettings["solution_type"] = "combustion";
                }
				
				defaultSettings["engine_speed"] = "1900";
				defaultSettings["engine_type"] = "ci_engine";
				// The mesh size is four times the reference size. For example, a reference size of
				// 0.5 gives "2".
				defaultSettings["global_mesh_size"] = (ICUtility.GetRefsizeValue() * 4).ToString();

				// The *_type companion keys are stored with the angles but are not in
				// BasicSettingsProperties, so they get no field of their own. The run spans 0 to
				// 720 degrees.
				defaultSettings["start_angle"] = "0";
				defaultSettings["start_angle_type"] = "Specified Angle";
				defaultSettings["number_of_ca_to_run"] = "720";
				defaultSettings["number_of_ca_to_run_type"] = "Specified Angle";
                defaultSettings["report_type"] = "Complete (Charts & Images)"; // Default option in Forte
                defaultSettings["solution_load_frequency"] = "1"; // Default option in Forte
                defaultSettings["solution_load_parametric"] = "No"; // Default option in Forte
                UtilityClass util = new UtilityClass();
				// The dictionary is flattened with ';' and '=' as separators, the same layout as
				// the literal boundary strings in InitializeBC.
				SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "BasicSettingsForte", util.GetPopertyStringFrmDictionary(defaultSettings, ';', '='));
			}

			// The injection, spark and boundary-condition seeders each check their own stored
			// dictionary, so they can fill gaps even when basic settings already existed.
			InitializeForteInjections(Container, context);
            InitializeForteSparks(Container, context);
			
			//Transfer and alter imported akip valve profiles
			ICUtility.readDefaultProfileFiles();
			// The two valve-profile calls sit outside any guard, so they run on every call to this
			// method, after the injections and sparks are seeded.
			ICUtility.AlterValveProfiles();
			
			// Boundary conditions are seeded last, after the valve profiles have been altered.
			InitializeBC(Container, context);
		}
		
		/// <summary>
		/// Seeds injections once: if the stored dictionary has any entry, the method returns
		/// without changes. Otherwise ICUtility fills three lists. The loop reads injectorPts and
		/// injectorPtVec by the same index, so the vector list must be at least as long as the
		/// point list, and each array must hold at least three values.
		/// </summary>
		internal static void InitializeForteInjections(DataContainerReference Container, IFullContext context)
        {
			DataReference ICESetupData;
			using (context.ContainerReadLock(Container))
			{
			    ICESetupData = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];
			}
			

			DataReference solution_reference = Addin.GetSystemReferenceFromContainerReference(context, Container);

			DataContainerReference ICEContainer =
				GetContainerForSystemComponentQuery.InvokeAndWait(context, solution_reference, "ICE");

			DataReference ICEData;
			using (context.ContainerReadLock(ICEContainer))
			{
			    ICEData =
				context.Project.GetDataReferencesByType(ICEContainer, "ICEData")[0];
			}

			Dictionary<string, string> injections = new Dictionary<string, string>();
			injections = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "InjectionSettingsForte");

			// Returning here keeps user-edited injections from being overwritten on later calls.
			if (injections.Count != 0) {
				return;
			}
			
			//To find the new injection locations, get the spray direction vectors and the injector coordinates
			List<double[]> injectorPts = new List<double[]>();
            List<double[]> injectorPtVec = new List<double[]>();
            List<string> injectorNames = new List<string>();
            // The lists are filled in place through ref, and each point is paired with its
            // spray-direction vector by index. injectorNames is filled but not used in the naming
            // below.
            ICUtility.GetSpraydirectionAndLocation(ref injectorPts, ref injectorPtVec, ref injectorNames);

            UtilityClass util = new UtilityClass();

            // With two injector points, the loop produces keys "injection-0" and "injection-1",
            // each holding that point's position and its vector as the axis.
            for (int i = 0; i < injectorPts.Count; i++) {
                Dictionary<string, string> injection = new Dictionary<string, string>();
                injection["x_position"] = injectorPts[i][0].ToString();
                injection["y_position"] = injectorPts[i][1].ToString();
                injection["z_position"] = injectorPts[i][2].ToString();
                injection["x_axis"] = injectorPtVec[i][0].ToString();
                injection["y_axis"] = injectorPtVec[i][1].ToString();
                injection["z_axis"] = injectorPtVec[i][2].ToString();
				injection["name"] = "injection-" + i.ToString();
                // New injections start at angle 0, last 720, and have a 0.001 nozzle diameter,
                // which is 1 mm given the "(m)" unit in GetUnitString.
                injection["inj_start_angle"] = "0";
				injection["inj_duration"] = "720";
				injection["nozzle_diameter"] = "0.001";
				
                String injection_string = util.GetPopertyStringFrmDictionary(injection, ';', '=');
                // The key is the index-based name, so every entry gets its own key and none
                // overwrites another.
                injections[injection["name"]] = injection_string;
            }
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "InjectionSettingsForte", injections);
		}

        /// <summary>
        /// Follows the same once-only pattern as InitializeForteInjections, but ICUtility supplies
        /// only locations, so there are no axis or nozzle fields. Each spark array must hold at
        /// least three values.
        /// </summary>
        internal static void InitializeForteSparks(DataContainerReference Container, IFullContext context)
        {
			DataReference ICESetupData;
			using (context.ContainerReadLock(Container))
			{
			    ICESetupData = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];
			}

			DataReference solution_reference = Addin.GetSystemReferenceFromContainerReference(context, Container);

			DataContainerReference ICEContainer =
				GetContainerForSystemComponentQuery.InvokeAndWait(context, solution_reference, "ICE");

			DataReference ICEData;
            using (context.ContainerReadLock(ICEContainer))
            {
                ICEData = context.Project.GetDataReferencesByType(ICEContainer, "ICEData")[0];
            }

            Dictionary<string, string> sparks = new Dictionary<string, string>();
            sparks = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "SparkSettingsForte");

			if (sparks.Count != 0) {
				return;
			}

			//To find the spark locations
			List<double[]> sparkPts = new List<double[]>();
            ICUtility.GetSparkLocation(ref sparkPts);

            UtilityClass util = new UtilityClass();

            for (int i = 0; i < sparkPts.Count; i++) {
                Dictionary<string, string> spark = new Dictionary<string, string>();
                spark["x_position"] = sparkPts[i][0].ToString();
                spark["y_position"] = sparkPts[i][1].ToString();
                spark["z_position"] = sparkPts[i][2].ToString();
				spark["name"] = "spark-" + i.ToString();
				// New sparks start at angle 100 with duration 0.01 and energy 1000.
				spark["spark_start_angle"] = "100";
				spark["spark_duration"] = "0.01";
				spark["spark_energy"] = "1000";
				
                String spark_string = util.GetPopertyStringFrmDictionary(spark, ';', '=');
                sparks[spark["name"]] = spark_string;
            }
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "SparkSettingsForte", sparks);
		}
		
		/// <summary>
		/// Seeds boundary conditions once. Names from ICUtility.GetNSList(1) are matched by
		/// substring to decide which entries exist. liner, head and piston are handled first. SI
		/// engines stop there. Otherwise ports, one wall per valve, inlet, outlet and symmetry are
		/// added.
		/// </summary>
		internal static void InitializeBC(DataContainerReference Container, IFullContext context)
        {
			DataReference ICESetupData;
			using (context.ContainerReadLock(Container))
			{
			    ICESetupData = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];
			}

			DataReference solution_reference = Addin.GetSystemReferenceFromContainerReference(context, Container);

			DataContainerReference ICEContainer =
				GetContainerForSystemComponentQuery.InvokeAndWait(context, solution_reference, "ICE");

			DataReference ICEData;
            using (context.ContainerReadLock(ICEContainer))
            {
                ICEData = context.Project.GetDataReferencesByType(ICEContainer, "ICEData")[0];
            }
            Dictionary<string, string> bcs = new Dictionary<string, string>();
            bcs = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "BoundaryConditionsForte");

			if (bcs.Count != 0) {
				return;
			}
			
			var boundNames = new List<string>();
			// Every wall-type entry shares this one string. inlet_velocity holds the same 100000
			// as the pressures.
			string wlstr = "bc_type=wall;inlet_pressure=100000;outlet_pressure=100000;inlet_velocity=100000;bc_temperature=300";
			boundNames = ICUtility.GetNSList(1);
			
			for (int i = 0; i < boundNames.Count; i++)
            {
                // Contains is case-sensitive. One matching name is enough to add the liner, hence
                // the break.
                if (boundNames[i].Contains("cyl-tri") || boundNames[i].Contains("cyl-piston"))
                {
					bcs["liner"] = wlstr;
					break;
				}
			}
			// head and piston are added whatever names exist.
			bcs["head"] = wlstr;
            bcs["piston"] = wlstr;


            // SI engines keep only liner, head and piston. Everything from ports onward is
            // skipped.
            if (ICUtility.getCombustionSolutionType() == ICUtility.CombustionSolutionType.SI_Engines)
            {
                SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "BoundaryConditionsForte", bcs);
                return;
            }
            
            // Each port entry is added at most once, when any name contains "invalve" or "exvalve"
            // respectively.
            for (int i = 0; i < boundNames.Count; i++)
			{
				if (boundNames[i].Contains("invalve"))
				{
					bcs["intake-port"] = wlstr;
                    break;
                }
			}
			for (int i = 0; i < boundNames.Count; i++)
			{
				if (boundNames[i].Contains("exvalve"))
				{
					bcs["exhaust-port"] = wlstr;
                    break;
                }
			}
			var info1 = new Dictionary<string, List<double>>();
			var dropNames = new Dictionary<string, string>();
			// Only the keys of info1 are used below; each names one valve that gets its own wall
			// entry.
			ICUtility.getValveAxes(ref info1, ref dropNames);
            foreach (var name in info1.Keys)
            {
				// Keys are lowercased with double quotes removed, so "\"IV-1\"" becomes "iv-1".
				// Two names that normalize alike collapse into one entry, and a name equal to an
				// earlier key such as "head" overwrites it.
				var dropname = name.ToLower();
				dropname = dropname.Replace("\"", "");
				bcs[dropname] = wlstr;
            }
	
			for (int i = 0; i < boundNames.Count; i++)
			{
				// The inlet and outlet strings differ from the wall string in bc_type and add
				// inlet_type or outlet_type set to pressure.
				if (boundNames[i].Contains("inlet"))
				{
					bcs["inlet"] = "bc_type=inlet;inlet_pressure=100000;outlet_pressure=100000;inlet_velocity=100000;bc_temperature=300;inlet_type=pressure";
                    break;
                }
			}
			for (int i = 0; i < boundNames.Count; i++)
			{
				if (boundNames[i].Contains("outlet"))
				{
					bcs["outlet"] = "bc_type=outlet;inlet_pressure=100000;outlet_pressure=100000;inlet_velocity=100000;bc_temperature=300;outlet_type=pressure";
                    break;
                }
			}

			for (int i = 0; i < boundNames.Count; i++)
			{
				// The symmetry entry's value is an empty string, so it carries no settings of its
				// own.
				if (boundNames[i].Contains("symm-"))
				{
					bcs["symmetry"] = "";
					break;			
				}
			}

            // All entries are written in one command after the dictionary is complete.
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "BoundaryConditionsForte", bcs);
		}
		
		#endregion
    }


    #region x_message class
    /// <summary>
    /// Serializes as an element with a single id attribute, which defaults to empty.
    /// </summary>
    public class XmlForteItem
    {
        [System.Xml.Serialization.XmlAttribute]
        public string id = "";
    }

    /// <summary>
    /// Each list entry becomes an "item" element. aclass is written under the attribute name
    /// "class". choice has no default, and XmlSerializer omits a null attribute, so "choice"
    /// appears only when set.
    /// </summary>
    public class XmlForteOglList
    {
        [System.Xml.Serialization.XmlElement("item")]
        public List<Melmedex.ICEngine.XmlForteItem> item;
        [System.Xml.Serialization.XmlAttribute()]
        public string choice;
        [System.Xml.Serialization.XmlAttribute("class")]
        public string aclass = "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch";
        [System.Xml.Serialization.XmlAttribute]
        public string value = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "location";

        public XmlForteOglList()
        {
            item = new List<Melmedex.ICEngine.XmlForteItem>();
        }
    }

    /// <summary>
    /// enumElements holds mixed child objects. The stacked XmlElement attributes map each runtime
    /// type to its element name, such as XmlForteReal to "real". An object of any other type cannot
    /// be serialized into this list.
    /// </summary>
    public class XmlForteEnum
    {
        [System.Xml.Serialization.XmlElement(typeof(Melmedex.ICEngine.XmlForteReferencePlaneSelector), ElementName = "reference_frame_selector")]
        [System.Xml.Serialization.XmlElement(typeof(Melmedex.ICEngine.XmlForteReal), ElementName = "real")]
        [System.Xml.Serialization.XmlElement(typeof(Melmedex.ICEngine.XmlForteProfileSelector), ElementName = "profile_selector")]
        [System.Xml.Serialization.XmlElement(typeof(Melmedex.ICEngine.XmlForteLink), ElementName = "link")]
        [System.Xml.Serialization.XmlElement(typeof(Melmedex.ICEngine.XmlForteAction), ElementName = "action")]
        [System.Xml.Serialization.XmlElement(typeof(Melmedex.ICEngine.XmlForteOglList), ElementName = "ogllist")]
        [System.Xml.Serialization.XmlElement(typeof(Melmedex.ICEngine.XmlForteDimfreal), ElementName = "dimreal")]

        public List<Object> enumElements;
        [System.Xml.Serialization.XmlAttribute]
        public string choices = "";
        [System.Xml.Serialization.XmlAttribute]
        public string value = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "";
        public XmlForteEnum()
        {
            enumElements = new List<Object>();
        }
    }

    /// <summary>
    /// Value and parameter are kept as strings, so no number formatting happens during
    /// serialization.
    /// </summary>
    public class XmlForteInteger
    {
        [System.Xml.Serialization.XmlAttribute]
        public string value = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "";
    }

    /// <summary>
    /// The constructor creates ogl and integer, so both elements are always written. enum1 starts
    /// empty and writes no "enum" elements until entries are added.
    /// </summary>
    public class XmlForteSurfaceDepth
    {
        [System.Xml.Serialization.XmlElement("ogllist")]
        public Melmedex.ICEngine.XmlForteOglList ogl;
        
        [System.Xml.Serialization.XmlElement("integer")]
        public Melmedex.ICEngine.XmlForteInteger integer;
        
        [System.Xml.Serialization.XmlElement("enum")]
        public List<Melmedex.ICEngine.XmlForteEnum> enum1;
        
        [System.Xml.Serialization.XmlAttribute]
        public string id = "";

        public XmlForteSurfaceDepth()
        {
            ogl = new Melmedex.ICEngine.XmlForteOglList();
            enum1 = new List<Melmedex.ICEngine.XmlForteEnum>();
            integer = new Melmedex.ICEngine.XmlForteInteger();
        }
    }
    /// <summary>
    /// All unit attributes default to "mm" and parameter to "fluid_point". The coordinates start as
    /// empty strings.
    /// </summary>
    public class XmlFortePoint
    {
        [System.Xml.Serialization.XmlAttribute]
        public string xunits = "mm";
        [System.Xml.Serialization.XmlAttribute]
        public string yunits = "mm";
        [System.Xml.Serialization.XmlAttribute]
        public string zunits = "mm";
        [System.Xml.Serialization.XmlAttribute]
        public string x = "";
        [System.Xml.Serialization.XmlAttribute]
        public string y = "";
        [System.Xml.Serialization.XmlAttribute]
        public string z = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "fluid_point";
        [System.Xml.Serialization.XmlAttribute]
        public string units = "mm";
        [System.Xml.Serialization.XmlAttribute]
        public string coordinate_system = "Cartesian";
    }

    /// <summary>
    /// Has the same shape as XmlFortePoint, except parameter defaults to "direction" and there is a
    /// value attribute instead of units.
    /// </summary>
    public class XmlForteVector
    {
        [System.Xml.Serialization.XmlAttribute]
        public string xunits = "mm";
        [System.Xml.Serialization.XmlAttribute]
        public string yunits = "mm";
        [System.Xml.Serialization.XmlAttribute]
        public string zunits = "mm";
        [System.Xml.Serialization.XmlAttribute]
        public string x = "";
        [System.Xml.Serialization.XmlAttribute]
        public string y = "";
        [System.Xml.Serialization.XmlAttribute]
        public string z = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "direction";
        [System.Xml.Serialization.XmlAttribute]
        public string value = "";
        [System.Xml.Serialization.XmlAttribute]
        public string coordinate_system = "Cartesian";
    }

    /// <summary>
    /// Defaults to "From Point" with value "Global Origin". The constructor creates both point and
    /// vector, so both child elements are emitted.
    /// </summary>
    public class XmlForteReferencePlaneSelector
    {
        [System.Xml.Serialization.XmlElement("point")]
        public Melmedex.ICEngine.XmlFortePoint point;
        [System.Xml.Serialization.XmlElement("vector")]
        public Melmedex.ICEngine.XmlForteVector vector;
        [System.Xml.Serialization.XmlAttribute]
        public string primitives = "Point";
        [System.Xml.Serialization.XmlAttribute]
        public string choice = "From Point";
        [System.Xml.Serialization.XmlAttribute]
        public string value = "Global Origin";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "material_point_frame";

        public XmlForteReferencePlaneSelector()
        {
            point = new XmlFortePoint();
            vector = new XmlForteVector();
        }
    }


    /// <summary>
    /// Wraps one reference_frame_selector plus an id. Both the mesh controls and the initialization
    /// list use this type.
    /// </summary>
    public class XmlForteMaterialPoint
    {
        [System.Xml.Serialization.XmlElement("reference_frame_selector")]
        public Melmedex.ICEngine.XmlForteReferencePlaneSelector refplaneselector;
        [System.Xml.Serialization.XmlAttribute]
        public string id = "";
        public XmlForteMaterialPoint()
        {
            refplaneselector = new XmlForteReferencePlaneSelector();

        }
    }

    /// <summary>
    /// Stores value and parameter as strings. It is used in rows, static size and enum children.
    /// </summary>
    public class XmlForteReal
    {
        [System.Xml.Serialization.XmlAttribute]
        public string value = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "";
    }

    /// <summary>
    /// unitsclass and units default to distance in mm. choice is null by default and is omitted
    /// until set.
    /// </summary>
    public class XmlForteDimfreal
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string choice;
        [System.Xml.Serialization.XmlAttribute]
        public string unitsclass = "RDUnitsDistance";
        [System.Xml.Serialization.XmlAttribute]
        public string units = "mm";
        [System.Xml.Serialization.XmlAttribute]
        public string value = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "";
    }

    /// <summary>
    /// Both children are created in the constructor, so both "real" and "dimreal" are written.
    /// </summary>
    public class XmlForteStaticSize
    {
        [System.Xml.Serialization.XmlElement("real")]
        public Melmedex.ICEngine.XmlForteReal real;
        [System.Xml.Serialization.XmlElement("dimreal")]
        public Melmedex.ICEngine.XmlForteDimfreal dimreal;
        [System.Xml.Serialization.XmlAttribute]
        public string id = "";

        public XmlForteStaticSize()
        {
            real = new Melmedex.ICEngine.XmlForteReal();
            dimreal = new Melmedex.ICEngine.XmlForteDimfreal();
        }
    }

    /// <summary>
    /// XmlForteRootBC, XmlForteRootProfile and XmlForteRootInit also use the root name "root", so
    /// the element name alone does not identify which type a file holds.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("root")]
    public class XmlForteRoot
    {
        [System.Xml.Serialization.XmlElement("mesh_controls")]
        public Melmedex.ICEngine.XmlForteMeshControl meshcontrol;
        public XmlForteRoot()
        {
            meshcontrol = new XmlForteMeshControl();
        }
    }
    /// <summary>
    /// Holds one material point, one static size and any number of surfacedepth elements. The list
    /// starts empty.
    /// </summary>
    public class XmlForteMeshControl
    {
        [System.Xml.Serialization.XmlElement("material_point")]
        public Melmedex.ICEngine.XmlForteMaterialPoint materialpoint;
        [System.Xml.Serialization.XmlElement("staticsize")]
        public Melmedex.ICEngine.XmlForteStaticSize staticsize;
        [System.Xml.Serialization.XmlElement("surfacedepth")]
        public List<Melmedex.ICEngine.XmlForteSurfaceDepth> surfacedepth;
        public XmlForteMeshControl()
        {
            materialpoint = new XmlForteMaterialPoint();
            staticsize = new XmlForteStaticSize();
            surfacedepth = new List<Melmedex.ICEngine.XmlForteSurfaceDepth>();
        }
    }

    /// <summary>
    /// Groups the child lists that describe one wall. All lists start empty, so only the ogllist
    /// element is guaranteed.
    /// </summary>
    public class XmlForteBoundaryWall
    {
        [System.Xml.Serialization.XmlElement("ogllist")]
        public Melmedex.ICEngine.XmlForteOglList ogl;
        [System.Xml.Serialization.XmlElement("enum")]
        public List<Melmedex.ICEngine.XmlForteEnum> lenum;
        [System.Xml.Serialization.XmlElement("boolean")]
        public List<Melmedex.ICEngine.XmlForteBoolean> lboolean;
        [System.Xml.Serialization.XmlElement("dimreal")]
        public List<Melmedex.ICEngine.XmlForteDimfreal> dimreal;
        [System.Xml.Serialization.XmlAttribute]
        public string id = "";
        public XmlForteBoundaryWall()
        {
            ogl = new XmlForteOglList();
            lboolean = new List<XmlForteBoolean>();
            lenum = new List<XmlForteEnum>();
            dimreal = new List<XmlForteDimfreal>();
        }
    }
    /// <summary>
    /// Can nest enum elements under a boolean. The list starts empty.
    /// </summary>
    public class XmlForteBoolean
    {
        [System.Xml.Serialization.XmlElement("enum")]
        public List<Melmedex.ICEngine.XmlForteEnum> lenum;
        [System.Xml.Serialization.XmlAttribute]
        public string value = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "";
        public XmlForteBoolean()
        {
            lenum = new List<XmlForteEnum>();
        }
    }
    /// <summary>
    /// Every attribute defaults to an empty string, so all four are written even when unset.
    /// </summary>
    public class XmlForteLink
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string choice = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "";
        [System.Xml.Serialization.XmlAttribute]
        public string source = "";
        [System.Xml.Serialization.XmlAttribute]
        public string hidden = "";
    }


    /// <summary>
    /// Each list entry becomes a "wall" element under "boundaries".
    /// </summary>
    public class XmlForteBoundaries
    {
        [System.Xml.Serialization.XmlElement("wall")]
        public List<Melmedex.ICEngine.XmlForteBoundaryWall> wall;
        public XmlForteBoundaries()
        {
            wall = new List<Melmedex.ICEngine.XmlForteBoundaryWall>();
        }
    }

    /// <summary>
    /// Both unit attributes are written as xunit and yunit, singular, as the field names stand.
    /// </summary>
    public class XmlForteProfileSelector
    {
        [System.Xml.Serialization.XmlAttribute]
        public string choice = "";
        [System.Xml.Serialization.XmlAttribute]
        public string value = "";
        [System.Xml.Serialization.XmlAttribute]
        public string xunit = "";
        [System.Xml.Serialization.XmlAttribute]
        public string yunit = "";
        [System.Xml.Serialization.XmlAttribute]
        public string parameter = "";
    }
    /// <summary>
    /// aclass is written under the attribute name "class", as in XmlForteOglList.
    /// </summary>
    public class XmlForteAction
    {
        [System.Xml.Serialization.XmlAttribute]
        public string choice = "";
        [System.Xml.Serialization.XmlAttribute("class")]
        public string aclass = "";
        [System.Xml.Serialization.XmlAttribute]
        public string text = "";
    }
    /// <summary>
    /// Root type for boundary data. It always contains one "boundaries" element.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("root")]
    public class XmlForteRootBC
    {
        [System.Xml.Serialization.XmlElement("boundaries")]
        public Melmedex.ICEngine.XmlForteBoundaries boundaries;
        public XmlForteRootBC()
        {
            boundaries = new XmlForteBoundaries();
        }
    }

    /// <summary>
    /// Root type for profile data. It always contains one "profiles" element.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("root")]
    public class XmlForteRootProfile
    {
        [System.Xml.Serialization.XmlElement("profiles")]
        public Melmedex.ICEngine.XmlForteProfiles profilelist;
        public XmlForteRootProfile()
        {
            profilelist = new XmlForteProfiles();
        }
    }

    /// <summary>
    /// Each list entry becomes a "profile" element. The list starts empty.
    /// </summary>
    public class XmlForteProfiles
    {
        [System.Xml.Serialization.XmlElement("profile")]
        public List<Melmedex.ICEngine.XmlForteProfile> profiles;
        public XmlForteProfiles()
        {
            profiles = new List<Melmedex.ICEngine.XmlForteProfile>();
        }
    }

    /// <summary>
    /// Each unit_selector entry is written before the lookuptable, following field order. The table
    /// is created empty.
    /// </summary>
    public class XmlForteProfile
    {
        [System.Xml.Serialization.XmlElement("unit_selector")]
        public List<Melmedex.ICEngine.XmlForteUnitSeletor> unitselector;
        [System.Xml.Serialization.XmlElement("lookuptable")]
        public Melmedex.ICEngine.XmlForteLookupTable lookupTable;
        [System.Xml.Serialization.XmlAttribute]
        public string id = "";
        public XmlForteProfile()
        {
            unitselector = new List<Melmedex.ICEngine.XmlForteUnitSeletor>();
            lookupTable = new XmlForteLookupTable();
        }
    }
    /// <summary>
    /// Holds one value and type pair, both defaulting to empty.
    /// </summary>
    public class XmlForteUnitSeletor
    {
        [System.Xml.Serialization.XmlAttribute]
        public string value = "";
        [System.Xml.Serialization.XmlAttribute]
        public string type = "";
    }
    /// <summary>
    /// XmlSerializer writes members in declaration order, so all "column" elements come before all
    /// "row" elements. Nothing ties the number of columns to the number of reals in each row.
    /// </summary>
    public class XmlForteLookupTable
    {
        [System.Xml.Serialization.XmlElement("column")]
        public List<Melmedex.ICEngine.XmlForteColumn> column;
        [System.Xml.Serialization.XmlElement("row")]
        public List<Melmedex.ICEngine.XmlForteRow> row;
        public XmlForteLookupTable()
        {
            column = new List<Melmedex.ICEngine.XmlForteColumn>();
            row = new List<Melmedex.ICEngine.XmlForteRow>();
        }
    }
    /// <summary>
    /// The class attribute defaults to "java.lang.Double" and is written for each column.
    /// </summary>
    public class XmlForteColumn
    {
        [System.Xml.Serialization.XmlAttribute("class")]
        public string aclass = "java.lang.Double";
    }
    /// <summary>
    /// Each value in a row becomes a "real" element, in list order.
    /// </summary>
    public class XmlForteRow
    {
        [System.Xml.Serialization.XmlElement("real")]
        public List<Melmedex.ICEngine.XmlForteReal> real;
        public XmlForteRow()
        {
            real = new List<Melmedex.ICEngine.XmlForteReal>();
        }
    }

    /// <summary>
    /// Root type for initialization data. It always contains one "initialization" element.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("root")]
    public class XmlForteRootInit
    {
        [System.Xml.Serialization.XmlElement("initialization")]
        public Melmedex.ICEngine.XmlForteInitialization initialization;
        public XmlForteRootInit()
        {
            initialization = new XmlForteInitialization();
        }
    }

    /// <summary>
    /// Each list entry becomes a "material_point" element. The list starts empty.
    /// </summary>
    public class XmlForteInitialization
    {
        [System.Xml.Serialization.XmlElement("material_point")]
        public List<Melmedex.ICEngine.XmlForteMaterialPoint> materialpoint;
        public XmlForteInitialization()
        {
            materialpoint = new List<Melmedex.ICEngine.XmlForteMaterialPoint>();
        }
    }
        
    #endregion
}
