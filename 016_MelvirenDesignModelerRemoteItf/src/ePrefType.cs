using System;

namespace Melviren.DesignModeler.RemoteItf
{
    /// <summary>
    /// Numbers are fixed explicitly because they key the preference dictionaries on both sides.
    /// </summary>
    public enum ePrefType
    {
        kPrefType_PartDimension = 0,
        kPrefType_CADAssociativity = 1, 
        kPrefType_ParameterProcessing = 2,
        
        // Besides these two Attribute Processing Preferences, Attribute Prefixes 
        // preferences is being added to the Preferences bar.
        kPrefType_MotionLoads = 3,
        /// <summary>
        /// Shares value 3 with kPrefType_MotionLoads, so the two names are the same key; a
        /// dictionary can hold only one entry for value 3 whichever name is used.
        /// </summary>
        kPrefType_AttributeProcessing = 3,
        kPrefType_DisjointVolumesAsParts = 4,
        kPrefType_CreateLogFile = 5,
        kPrefType_ParameterKey = 6,
        kPrefType_ReaderSaveFile = 7,
        kPrefType_AttributePrefixes = 8,

        // At this time, the History editor in BladeModeler does not
        // support Attribute processing options. So, the History editor
        // is only parsing the preferences between 
        //       kPrefType_PartDimension and kPrefType_AttributePrefixes,
        // for all preferences that are in the Node already, the .adf contains
        // either the default or the recent user settings associated with 
        // these Preferences.
        kPrefType_FileCompression = 9,
        /// <summary>
        /// From this value on, preferences lie outside the range the History editor reads, as the
        /// comment above notes.
        /// </summary>
        kPrefType_TargetApp = 10,
        kPrefType_MaterialProperties = 11,
        kPrefType_TempDirectory = 12,
        kPrefType_AttachViaFile = 13,
        
        // The Preferences are being added to consolidate the ICEMCFD/WB2 
        // Named Selections.
        kPrefType_NamedSelectionProcessing = 14,
        kPrefType_NamedSelectionPrefixes = 15,
        kPrefType_DoSmartUpdate = 16,
        
        kPrefType_AttachFlattenedAsm = 17,
        kPrefType_AnalysisType = 18,

        kPrefType_SecondaryImportPref = 19,

        kPrefType_ImportCSys = 20,
        kPrefType_ImportWorkPoints = 21,
        
        kPrefType_AdvancedGeometryProcessing = 22,
        kPrefType_UseInstances = 23,
        kPrefType_EnclosureSymProcessing = 24,
        kPrefType_DecomposeDisjointFaces = 25,
        
        kPrefType_STLSDTAlgorithm = 26,
        kPrefType_STLCurvatureAlgorithmSharpEdgesAngle = 27,
        kPrefType_STLCurvatureAlgorithmPlanesToleranceAngle = 28,
        kPrefType_STLCurvatureAlgorithmIgnoreSecondaryNodes = 29,
        kPrefType_STLAngleAlgorithmCutAngle = 30,                                
        kPrefType_STLAngleAlgorithmToleranceAngle = 31,                                

        kPrefType_NonTopologySpotWelds = 32,
        kPrefType_AttachWeightClass = 33,
        kPrefType_PlugInFacetsQuality = 34,
        kPrefType_ComparePartsOnUpdate = 35,
        kPrefType_PlugIn2StageAttach = 36,
        kPrefType_ProcessNurbSurfacesUntrimmed = 37,

        kPrefType_ComparePartsTolerance = 38,
        kPrefType_ExplodeUnsharedComponents = 39,
        /// <summary>
        /// Highest value; new preferences should take the next unused number, not reuse one.
        /// </summary>
        kPrefType_ImportCSysKey = 40,

        // The import options the add-in sends to the modelers (the second modeler takes the same arguments).
        BROWSER_SELECTION_FILTER_2 = 41,
        CAD_ATTRIB_EXPORT_FILTER_2 = 42,
        CAD_EQUATION_EXPORT_FILTER_1 = 43,
        CAD_EQUATION_EXPORT_FILTER_2 = 44,
        CAD_EXPORT_ANALYSIS_TYPE = 45,
        CAD_EXPORT_COORDINATE_SYSTEMS = 46,
        CAD_EXPORT_MATERIAL_PROPERTIES = 47,
        CAD_EXPORT_NAMED_SELECTIONS_FILTER_2 = 48,
        CAD_EXPORT_NAMED_SELECTIONS_MASTER = 49,
        CAD_EXPORT_POINTS = 50,
        CAD_EXPORT_SMART_UPDATE = 51,
        CAD_IMPORT_ASSOCIATIVE = 52,
        CAD_IMPORT_ATTRIB_MASTER = 53,
        CAD_IMPORT_COMPARE_PARTS_ON_UPDATE_METHOD = 54,
        CAD_IMPORT_COMPARE_PARTS_TOLERANCE = 55,
        CAD_IMPORT_IGNORE_TOP_LEVEL_PART = 56,
        CAD_IMPORT_PROCESS_ENCLOSURES = 57,
        CAD_IMPORT_SWTICHES = 58,
        CAD_IMPORT_USE_INSTANCES = 59,
        IMPORT_EXPLODE_UNSHARED_COMPONENTS = 60,
        IMPORT_TO_NEW_FILE_MASTER = 61,
        IMPORT_WEIGHTCLASS = 62,
        MIXED_IMPORT_RESOLUTION = 63,
        eIMPORT_ANALYSIS_TYPE = 64,
        eIMPORT_ASSOCIATIVITY = 65,
        eIMPORT_ATTRIBUTES_CHOICE = 66,
        eIMPORT_BODIES = 67,
        eIMPORT_CONVERT_ATTRIBUTES = 68,
        eIMPORT_CONVERT_NAMED_SELS = 69,
        eIMPORT_COORDINATE_SYSTEMS = 70,
        eIMPORT_COORD_SYS_CHOICE = 71,
        eIMPORT_CREATE_FILE_PER_BODY = 72,
        eIMPORT_DECOMPOSE_DISJOINT_FACES = 73,
        eIMPORT_FLATTEN_ASSEMBLY_NODES = 74,
        eIMPORT_MATERIAL_PROPS = 75,
        eIMPORT_MIXED_RESOLUTION_OPTION = 76,
        eIMPORT_NAMED_SELS_CHOICE = 77,
        eIMPORT_PARAMETERS_AS = 78,
        eIMPORT_PARAMETERS_CHOICE = 79,
        eIMPORT_PROCESS_ENCLOSURES = 80,
        eIMPORT_SPACECLAIM_EXPLODE_UNSHARED_COMPONENTS = 81,
        eIMPORT_USING_INSTANCES = 82,
        eIMPORT_WEIGHTCLASS = 83,
        eIMPORT_WORKPOINTS = 84,
        eUPDATE_PART_COMPARE_METHOD = 85,
        eUPDATE_PART_COMPARE_TOLERANCE = 86,
        eUPDATE_SMART = 87
    }
}
