/*
 * Holds the setup for an IC engine system: engine geometry quantities, choices of solver and
 * simulation type, and paths to customization, profile, settings and journal files. Setters for
 * the lift curve, user boundary condition profile and journal paths pass non-empty values through
 * CopyAndRegisterICEFile, which copies the file into the project's addin folder and returns a
 * container-relative path. ICEDataApplicabilityHandler receives the entity's current values in a
 * dictionary and, together with the solver type from ICUtility, returns the names of the members
 * that apply. The class attributes register the entity name, that handler and three method names
 * bound to command types.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using System.IO;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.ICEngine.Commands.DataTransfer;
using Melmedex.ProjectSchematic.Queries;


#endregion

namespace Melmedex.ICEngine.Data
{


    /// <summary>
    /// Registers the entity under "ICEData" with ICEDataApplicabilityHandler as its member filter,
    /// and maps the method names RetrieveData, AcquireDataConnection and ReleaseDataConnection to
    /// the command types that carry them out.
    /// </summary>
    [DataEntityAttribute("ICEData", MemberApplicabilityHandler = typeof(ICEDataApplicabilityHandler), Exposure = ExposureLevel.Default)]
    [DataEntityMethodAttribute("RetrieveData", typeof(RetrieveICEDataCommand))]
    [DataEntityMethodAttribute("AcquireDataConnection", typeof(AcquireICEDataConnectionCommand))]
    [DataEntityMethodAttribute("ReleaseDataConnection", typeof(ReleaseICEDataConnectionCommand))]
    public class ICEData : DataObject
    { 
        /// <summary>
        /// Same string as the entity name given to DataEntityAttribute above, so the two have to
        /// change together.
        /// </summary>
        public const string ICEDataEntityTypeName = "ICEData";

        /// <summary>
        /// These static fields are evaluated once, when the type is initialized, so they keep the
        /// customization folder value from that moment.
        /// </summary>
        public static string DefaultGeometryFile = Path.Combine(Addin.CustomizationFileFolderLocation, "geom.js");
        public static string DefaultMeshFile = Path.Combine(Addin.CustomizationFileFolderLocation, "mesh.js");
        public static string DefaultSchemeFile = Path.Combine(Addin.CustomizationFileFolderLocation, "WB-ICE-Solver-Setup.scm");
        public static string DefaultLiftCurve = Path.Combine(Addin.CustomizationFileFolderLocation, "liftcurve.csv"); 

        public static string DefaultSettingFile = Path.Combine(Addin.CustomizationFileFolderLocation, "icSettings.par");

        /// <summary>
        /// Defaults to true; SchemeFilePath names this member as its Context.
        /// </summary>
        [SpecAttribute(Label = "Import Scheme File", Group = "Setup", Exposure = ExposureLevel.Minimal, Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = true)]
        public bool UseSchemeFile;
        private string _schemefilepath;

        [SpecAttribute(Label = "Scheme File", Group = "Setup", Exposure = ExposureLevel.Minimal, Access = SpecAccess.View, Usage = SpecUsage.Default, Context = "UseSchemeFile")]
        public string SchemeFilePath
        {
            // Builds the path from the customization folder and the fixed file name on every read,
            // so it gives the same text as DefaultSchemeFile while that folder location is
            // unchanged.
            get
            {
                return Path.Combine(Addin.CustomizationFileFolderLocation, "WB-ICE-Solver-Setup.scm");

            }
            set
            {
                _schemefilepath = Path.Combine(Addin.CustomizationFileFolderLocation, "WB-ICE-Solver-Setup.scm");
            }
        }

        /// <summary>
        /// Both customization script paths default to an empty string.
        /// </summary>
        [SpecAttribute(Label = "Geometry Customization File", Group = "Setup", Exposure = ExposureLevel.Minimal, Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = "")]
        public string GeometryJScriptFilePath;
        [SpecAttribute(Label = "Mesh Customization File", Group = "Setup", Exposure = ExposureLevel.Minimal, Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = "")]
        public string MeshJScriptFilePath;

        //solver selector.
        [SpecAttribute(Label = "Solver", Group = "Solver Setup", Exposure = ExposureLevel.Minimal, Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = ICESolverType.eFluent)]
        public ICESolverType ICSolver;

        //Set Solver property
        [SpecAttribute(Label = "Simulation Settings", Group = "IC Engine System Settings", Exposure = ExposureLevel.Default, Access = SpecAccess.View, Usage = SpecUsage.Default, Default = "Edit Simulation Settings")]
        public string SetSolverProp;

     #region SCHEMENG

        //ICData Engine Inputs
        Quantity _crlength;
        Quantity _strokelength;
        Quantity _crankradius;
        Quantity _pistonoffset;

        // Req. for offset type............
        [SpecAttribute(Label = "Offset Direction", Group = "Engine Inputs", Exposure = ExposureLevel.Minimal, Usage = SpecUsage.Default, Default = enumICOffsetType.eICCW, OptionLabels = new string[] { "Clock Wise", "Anti Clock Wise" })]
        public enumICOffsetType ICOffsetType;

        Quantity _enginespeed;

        Quantity _minLift;
        Quantity _ivc;
        Quantity _evo;


        /// <summary>
        /// Each engine quantity has a backing field. Its default and lower bound are given as unit
        /// strings in the attribute, e.g. "200.0 [mm]" with Min "0.0 [mm]".
        /// </summary>
        [SpecAttribute(Label = "Connecting Rod Length", Group = "Engine Inputs", QuantityName = "Length", Default = "200.0 [mm]", Min = "0.0 [mm]", IsPersistent = true, Usage = SpecUsage.Active, Access = SpecAccess.Private)]
        public Quantity CRLength
        {
            set { _crlength = value; }
            get { return _crlength; }
        }

        /// <summary>
        /// The spelling StorkeLength also appears as a plain string in the handler's schemEngOvervw
        /// list, so renaming the property means changing that string too.
        /// </summary>
        [SpecAttribute(Label = "Stroke  Length", Group = "Engine Inputs", Exposure = ExposureLevel.Minimal, QuantityName = "Length", Default = "40.0 [mm]", Min = "0.0 [mm]", IsPersistent = true, Usage = SpecUsage.Active, Access = SpecAccess.Private)]
        public Quantity StorkeLength
        {
            set { _strokelength = value; }
            get { return _strokelength; }
        }


        /// <summary>
        /// The defaults fit stroke = 2 × crank radius (40 mm = 2 × 20 mm), but nothing here keeps
        /// the two in step when either one is edited.
        /// </summary>
        [SpecAttribute(Label = "Crank Radius", Group = "Engine Inputs", QuantityName = "Length", Default = "20.0 [mm]", Min = "0.0 [mm]", IsPersistent = true, Usage = SpecUsage.Active, Access = SpecAccess.Private)]
        public Quantity CrankRadius
        {
            set { _crankradius = value; }
            get { return _crankradius; }
        }


        /// <summary>
        /// Unlike the other lengths it has no Min, so the attribute sets no lower bound.
        /// </summary>
        [SpecAttribute(Label = "Piston Offset/ Wrench", Group = "Engine Inputs", Exposure = ExposureLevel.Default, QuantityName = "Length", Default = "0.0 [mm]", IsPersistent = true, Usage = SpecUsage.Active, Access = SpecAccess.Private)]
        public Quantity PistonOffset
        {
            set { _pistonoffset = value; }
            get { return _pistonoffset; }
        }

        /// <summary>
        /// Default speed is 1800 rev/min with a lower bound of 0. Its Usage is Default, where the
        /// geometry lengths use Active.
        /// </summary>
        [SpecAttribute(Label = "Engine  Speed", Group = "Engine Inputs", Exposure = ExposureLevel.Minimal, QuantityName = "Angular Velocity", Default = "1800 [rev min^-1]", Min = "0.0 [rev min^-1]", IsPersistent = true, Usage = SpecUsage.Default, Access = SpecAccess.Private)]
        public Quantity EngineSpeed
        {
            set { _enginespeed = value; }
            get { return _enginespeed; }
        }

        [SpecAttribute(Label = "Minimum Lift", Group = "Engine Inputs", QuantityName = "Length", Default = "0.2 [mm]", Min = "0.0 [mm]", IsPersistent = true, Usage = SpecUsage.Active, Access = SpecAccess.Private)]
        public Quantity MinLift
        {
            set { _minLift = value; }
            get { return _minLift; }
        }




        /// <summary>
        /// The handler lists IVC and EVO only for combustion runs whose IVC/EVO input option is
        /// eICIVCandEVO. Otherwise it offers LiftCurvePath.
        /// </summary>
        [SpecAttribute(Label = "IVC (Inlet Valve Closed)", Group = "Engine Inputs", QuantityName = "Angle", Default = "0 [degree]", Min = "0.0 [degree]", IsPersistent = true, Usage = SpecUsage.Default, Access = SpecAccess.Private)]
        public Quantity IVC 
        {
            set { _ivc = value; }
            get { return _ivc; }
        }

        [SpecAttribute(Label = "EVO (Exhaust Valve Open)", Group = "Engine Inputs", QuantityName = "Angle", Default = "0 [degree]", Min = "0.0 [degree]", IsPersistent = true, Usage = SpecUsage.Default, Access = SpecAccess.Private)]
        public Quantity EVO
        {
            set { _evo = value; }
            get { return _evo; }
        }

        /// <summary>
        /// Holds either the value as assigned, when that is null or empty, or the path returned by
        /// CopyAndRegisterICEFile.
        /// </summary>
        string liftCurvePath;
        [SpecAttribute(Label = "Valve Lift And Piston Motion Profile", Group = "Engine Inputs", Exposure = ExposureLevel.Default, SpecType = typeof(FilePathSpec), Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = "")]
        public string LiftCurvePath
        {
            get
            {
                return this.liftCurvePath;
            }

            set
            {
                // Example: assigning "D:\\in\\lift.csv" for an existing file copies it and stores
                // "<container>\\<AddinName>\\lift.csv". If the copy fails, or the file does not
                // exist, the input text is stored unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    this.liftCurvePath = CopyAndRegisterICEFile(value);
                    return;
                }
                this.liftCurvePath = value;

            }
        }


        /// <summary>
        /// Remaining properties
        /// </summary>
        string icEngineProfileFile;
        /// <summary>
        /// Stored exactly as assigned; unlike the lift curve and journal paths, no copy into the
        /// project is made.
        /// </summary>
        [SpecAttribute(Label = "IC Engine Generated Profiles", Group = "Solver Setup", Exposure = ExposureLevel.Minimal, SpecType = typeof(FilePathSpec), Usage = SpecUsage.Default, Default = "icEngineProfile.txt")]
        public string IcEngineProfileFile
        {
            get
            {
                return this.icEngineProfileFile;
            }
            set
            {
                this.icEngineProfileFile = value;
            }
        }

        string userBCProfileFile;
        [SpecAttribute(Label = "User Boundary Condition Profiles", Group = "Journal Customization", Exposure = ExposureLevel.Minimal, SpecType = typeof(FilePathSpec), Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = "")]
        public string UserBCProfileFile
        {
            get
            {
                return this.userBCProfileFile;
            }
            set
            {
                // Same rule as LiftCurvePath: a non-empty value is replaced by the path that
                // CopyAndRegisterICEFile returns.
                if (!string.IsNullOrEmpty(value))
                {
                    this.userBCProfileFile = CopyAndRegisterICEFile(value);
                    return;
                }
                this.userBCProfileFile = value;
            }
        }


        /// <summary>
        /// The handler casts data["ICSimulationType"] to this enum on every call, so the dictionary
        /// it receives has to carry this key with a value of this type.
        /// </summary>
        [SpecAttribute(Label = "Simulation Type", Group = "Simulation Type", Exposure = ExposureLevel.Default, Usage = SpecUsage.Active, Default = enumICSimulationType.eICSimulationColdFlow, OptionLabels = new string[] { "Cold Flow Simulation", "Port Flow Simulation", "Combustion Simulation" })]
        public enumICSimulationType ICSimulationType;

        /// <summary>
        /// The handler reads this only for combustion runs of type sector or closed valves.
        /// eICIVCandEVO offers IVC and EVO, and any other value offers LiftCurvePath.
        /// </summary>
        [SpecAttribute(Label = "Input option for IVC and EV0", Group = "Engine Inputs", Exposure = ExposureLevel.Default, Usage = SpecUsage.Default, Default = enumICCombustionSimulationType.eICSector, OptionLabels = new string[] { "By Lift Curve Profile", "Enter Direct Values" })]
        public enumICIVCandEVOoption ICIVCandEVOOption;

        //Combustion options
        [SpecAttribute(Label = "Combustion Simulation Type", Group = "Simulation Type", Exposure = ExposureLevel.Default, Usage = SpecUsage.Active, Default = enumICCombustionSimulationType.eICSector, OptionLabels = new string[] { "Sector", "Full Engine Full Cycle", "Full Engine IVC to EVO" })]
        public enumICCombustionSimulationType ICCombustionSimulationType;


        /// <summary>
        /// Stored exactly as assigned, with no copy into the project.
        /// </summary>
        string usersettingsFilePath;
        [SpecAttribute(Label = "User Boundary Conditions and Monitor Settings", Group = "Journal Customization", Exposure = ExposureLevel.Minimal, SpecType = typeof(FilePathSpec), Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = "icUserSettings.txt")]
        public string UserSettingsFilePath
        {
            get
            {
                return this.usersettingsFilePath;
            }
            set
            {
                this.usersettingsFilePath = value;
            }
        }

        string preIterationJournal;
        [SpecAttribute(Label = "Pre Iteration Journal", Group = "Journal Customization", Exposure = ExposureLevel.Minimal, SpecType = typeof(FilePathSpec), Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = "")]
        public string PreIterationJournal
        {
            get
            {
                return this.preIterationJournal;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {

					// A non-empty journal path is copied into the project and stored in its
					// relative form; null or empty is stored as given.
					this.preIterationJournal = CopyAndRegisterICEFile(value);
                    return;
                }
                this.preIterationJournal = value;
            }
        }
        string postIterationJournal;
        [SpecAttribute(Label = "Post Iteration Journal", Group = "Journal Customization", Exposure = ExposureLevel.Minimal, SpecType = typeof(FilePathSpec), Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = "")]
        public string PostIterationJournal
        {
            get
            {
                return this.postIterationJournal;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
					// Same copy-and-store rule as PreIterationJournal.
					this.postIterationJournal = CopyAndRegisterICEFile(value);
                    return;
                }
                this.postIterationJournal = value;
            }
        }




        /// <summary>
        /// Returns the path to store for a chosen file. For an existing file, it copies the file
        /// into the project's addin directory and returns container name + addin name + file name.
        /// For a missing file, or on any exception, it returns the input unchanged.
        /// </summary>
        public string CopyAndRegisterICEFile(string iFilePath)
        {
            string filepath = iFilePath;

            try
            {
                // File.Exists is false for null, empty or missing paths, so such input skips the
                // copy and comes back as given.
                if(File.Exists(iFilePath))
                {
					// The design point work directory name and the container's unique system
					// directory name together locate the addin folder that receives the copy.
					string pdnwd = Melmedex.Core.Commands.CurrentContext.AsWriteContext.Project.FileManager.DesignPointWorkDirectoryName;
					// Runs the query synchronously against the current write context for this
					// object's container.
					string container = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(CurrentContext.AsWriteContext, Container.ContainerReference);

					string foldername = Melmedex.Core.Commands.CurrentContext.AsWriteContext.Project.FileManager.GetAddinDirectoryPath(pdnwd, container, Addin.AddinName, true);
					// The returned path is built from the container name and addin name only, not
					// from foldername, so it is relative and leaves out the design point work
					// directory.
					filepath = Path.Combine(container, Addin.AddinName);
					var _filename = Path.GetFileName(iFilePath);

					// t is the full copy destination, while filepath becomes the relative form
					// that is returned.
					var t = Path.Combine(foldername, _filename);
					filepath = Path.Combine(filepath, _filename);
					// Plain string comparison: a file chosen from the destination folder itself is
					// not copied onto itself. A path to the same place written with different
					// casing or separators still counts as different.
					if (t != iFilePath)
					{
						FileSystem.CopyFile(iFilePath, t);
					}
				}
            }
            catch (Exception e)
            {
                // filepath may already hold the partly built relative path when an exception
                // occurs, so it is reset to the input.
                filepath = iFilePath;
                // The failure is only traced, and the caller still receives a usable path.
                System.Diagnostics.Trace.TraceError("Could not copy file '" + iFilePath + "' into the project: " + e.Message);
            }
            // If any step throws, the original input path is returned.
            return filepath;

        }




        /// <summary>
        /// Stored exactly as assigned; its backing field dymSettingsFilePath is declared after the
        /// property.
        /// </summary>
        [SpecAttribute(Label = "Solver Settings File", Group = "Solver Setup", Exposure = ExposureLevel.Minimal, SpecType = typeof(FilePathSpec), Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = "icSolverSettings.txt")]

        public string DyMSettingsFilePath
        {
            get
            {
                return this.dymSettingsFilePath;
            }
            set
            {
                this.dymSettingsFilePath = value;
            }
        }
        private string dymSettingsFilePath;

        /// <summary>
        /// Stored exactly as assigned, default "icBcSettings.txt".
        /// </summary>
        [SpecAttribute(Label = "Default Boundary Conditions and Monitor Settings", Group = "Solver Setup", Exposure = ExposureLevel.Minimal, SpecType = typeof(FilePathSpec), Access = SpecAccess.Private, Usage = SpecUsage.Default, Default = "icBcSettings.txt")]
        public string BcSettingsFilePath
        {
            get
            {
                return this.bcsettingsFilePath;
            }
            set
            {
                this.bcsettingsFilePath = value;
            }
        }
        private string bcsettingsFilePath;

        /// <summary>
        /// Not named in any of the handler's lists, so GetApplicableMembers never returns it.
        /// </summary>
        [SpecAttribute(Label = "Solver", Group = "Solver Setup", Exposure = ExposureLevel.Minimal, Usage = SpecUsage.Default, Default = enumICForteSimulationType.eICSMG, Access = SpecAccess.Private)]
        public enumICForteSimulationType ICForteSimulation;



        /// <summary>
        /// Created empty in the constructor, so it is non-null on every constructed instance. It
        /// maps each DataReference to a list of Guids.
        /// </summary>
        [SpecAttribute(Label = "Connections", Usage = SpecUsage.Default, Exposure = ExposureLevel.Minimal)]
        public Dictionary<DataReference, List<Guid>> Connections;

        #endregion
        /// <summary>
        /// Only Connections is initialized here; the other members start from their field defaults.
        /// </summary>
        public ICEData(string name, DataObjectContainer Container) : base(name, Container) { Connections = new Dictionary<DataReference, List<Guid>>();  }

        #region Additional Enums
        /// <summary>
        /// Declared in the same order as the OptionLabels of ICOffsetType, "Clock Wise" then "Anti
        /// Clock Wise".
        /// </summary>
        public enum enumICOffsetType
        {
            eICCW,
            eICACW,
        }

     

        #endregion

    }

    /// <summary>
    /// A spec type with two labelled members, a name and a depth quantity.
    /// </summary>
    [TypeSpecAttribute(Label = "Engine Specs")]
    public class EngineData
    {
        [SpecAttribute(Label = "Name")]
        public string Name;

        [SpecAttribute(Label = "Depth")]
        public Quantity Depth;
    }




    /// <summary>
    /// Handler to determine applicability of a member of the entity
    /// </summary>
    public class ICEDataApplicabilityHandler
    {
        /// <summary>
        /// Returns the members that are applicable for the entity
        /// Do not resurface the 'context' may cache value pairs for each query context
        /// </summary>
        /// <param name="typeSpec"></param>
        /// <param name="obj"></param>
        /// <param name="data"> </param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // Each array names members by their exact property or field names. A renamed member
            // that is not updated here is never returned.
            string[] schemEngOvervw =
                      {
                          "CRLength","StorkeLength","CrankRadius", "PistonOffset" ,"EngineSpeed","ICOffsetType","MinLift"
                      };

            string[] GeoIVCEVO =
                      {
                          "LiftCurvePath"
                      };

            string[] IVCandEVO =
                      {
                          "IVC","EVO",
                      };
            string[] IcSimType =
                      {
                          "ICSimulationType"
                      };

            string[] Fortesolver =
                      {
                          "SetSolverProp","ICSolver"
                      };

            string[] Combustion =
                      {
                          "ICCombustionSimulationType"
                      };

            string[] IVCandEVOOp =
                      {
                          "ICIVCandEVOOption"
                      };



            string[] UserBCController =
                      {
                          "DyMSettingsFilePath","BcSettingsFilePath"
                      };

            string[] SchemeOption =
                      {
                          "UseSchemeFile","SchemeFilePath"
                      };



            string[] journals =
                      {
                          "UserBCProfileFile","UserSettingsFilePath", "PreIterationJournal","PostIterationJournal",
                      };




            // The list is filled in a fixed order, and each group is added at most once along any
            // path, so no name appears twice.
            List<string> applicablemembers = new List<string>();
            // Solver type 1 adds ICSimulationType and solver type 2 adds SetSolverProp and
            // ICSolver. Any other value adds neither.
            if (ICUtility.getsolverType()==1)
            {
                applicablemembers.AddRange(IcSimType);
            }
            if (ICUtility.getsolverType()==2)
            {
                applicablemembers.AddRange(Fortesolver);
            }


            // data["ICSimulationType"] is read whatever the solver type. A missing key or a value
            // of another type throws here. The geometry inputs are added only for cold flow or
            // combustion under solver type 1, so port flow gets none.
            if ((enumICSimulationType)data["ICSimulationType"] == enumICSimulationType.eICSimulationColdFlow || (enumICSimulationType)data["ICSimulationType"] == enumICSimulationType.eICSimulationCombustion)
            {
                if (ICUtility.getsolverType()==1)
                {
                    applicablemembers.AddRange(schemEngOvervw);
                }
            }

            // The lift curve and IVC/EVO members are considered only for solver type 1.
            if (ICUtility.getsolverType() == 1)
            {
                if ((enumICSimulationType)data["ICSimulationType"] == enumICSimulationType.eICSimulationCombustion)
                {
                    applicablemembers.AddRange(Combustion);

                    // Sector and closed-valve runs get the IVC/EVO option selector. Any other
                    // combustion type gets the lift curve directly.
                    if ((enumICCombustionSimulationType)data["ICCombustionSimulationType"] == enumICCombustionSimulationType.eICSector || (enumICCombustionSimulationType)data["ICCombustionSimulationType"] == enumICCombustionSimulationType.eICFullEngineClosedValves)
                    {
                        applicablemembers.AddRange(IVCandEVOOp);
                        // Trace: solver 1, combustion, sector and eICIVCandEVO give
                        // ICSimulationType, the seven geometry names, ICCombustionSimulationType,
                        // ICIVCandEVOOption, IVC, EVO, then the eight names added at the end, 20
                        // in all.
                        if ((enumICIVCandEVOoption)data["ICIVCandEVOOption"] == enumICIVCandEVOoption.eICIVCandEVO)
                        {
                            applicablemembers.AddRange(IVCandEVO);
                        }
                        else
                        {
                            applicablemembers.AddRange(GeoIVCEVO);
                        }
                    }
                    else
                    {
                        applicablemembers.AddRange(GeoIVCEVO);
                    }

                }
                else if ((enumICSimulationType)data["ICSimulationType"] == enumICSimulationType.eICSimulationColdFlow)
                {
                    applicablemembers.AddRange(GeoIVCEVO);
                }
            }

            // Added on every call. For example, solver type 2 returns SetSolverProp, ICSolver and
            // these eight names, whatever the simulation type.
            applicablemembers.AddRange(UserBCController);

            applicablemembers.AddRange(journals);
            applicablemembers.AddRange(SchemeOption);
            // The array keeps the order in which the groups were added.
            return applicablemembers.ToArray();
        }
    }
}
