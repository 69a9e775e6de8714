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
        kPrefType_ImportCSysKey = 40
    }
}
