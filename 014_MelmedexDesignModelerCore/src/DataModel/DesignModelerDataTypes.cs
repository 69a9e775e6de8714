using System;

namespace Melmedex.DesignModeler.Core.DataModel
{
    /// <summary>
    /// Import weight classes; values run 0 to 3 from heaviest to lightest.
    /// </summary>
    public enum enumImportWeightclass
    {
        eImportWeightclass_Heavyweight = 0,
        eImportWeightclass_Middleweight = 1,
        eImportWeightclass_Lightweight = 2,
        eImportWeightclass_Featherweight = 3
    }

    /// <summary>
    /// Geometry Import information Type
    /// </summary>
    public enum eCADImportParameterType
    {
        /// <summary>
        /// The values are 0, 1 and 3, so All has bit 1 set as well as Independent's bit 0; there is
        /// no member with value 2.
        /// </summary>
        eCADImportParameterType_None = 0,
        eCADImportParameterType_Independent = 1,
        eCADImportParameterType_All = 3,
    }

    /// <summary>
    /// CAD External Geometry Source Attach Type
    /// </summary>
    public enum enumModeler
    {
        /// <summary>
        /// Undefined - empty sentinel value
        /// </summary>
        eModeler_None = 0,

        /// <summary>
        /// Geometry Editor
        /// </summary>
        eModeler_DesignModeler = 1,

        /// <summary>
        /// Space Claim
        /// </summary>
        eModeler_SpaceClaim = 2,

        /// <summary>
        /// The editor is chosen from the file type when the geometry is opened
        /// </summary>
        auto = 3,

        // The names the GUI add-in gives the same editors.
        None = eModeler_None,
        NONE = eModeler_None,
        DesignModeler = eModeler_DesignModeler,
        DM = eModeler_DesignModeler,
        SpaceClaim = eModeler_SpaceClaim,
        SC = eModeler_SpaceClaim
    }

    /// <summary>
    /// STL Geometry Source Triangulation Algorithm.
    /// </summary>
    public enum enumSTLSDTAlgorithm
    {
        /// <summary>
        /// 'Curvatures' algorithm
        /// </summary>
        eSTLSDTAlgorithm_Curvatures = 0,

        /// <summary>
        /// 'Angles' algorithm
        /// </summary>
        eSTLSDTAlgorithm_Angles = 1
    }

    /// <summary>
    /// Values are not a clean bit set: Lines is 3, SolidsAndSurfaces is 5 and SurfacesAndLines is
    /// 8, so compare members by equality rather than by masking bits.
    /// </summary>
    public enum enumMixedImportPref
    {
        eMixedImport_None = 0,
        eMixedImport_Solids = 1,
        eMixedImport_Surfaces = 2,
        eMixedImport_Lines = 3,
        /// <summary>
        /// Written as 1 + 4, so this member equals 5.
        /// </summary>
        eMixedImport_SolidsAndSurfaces = 1 + 4,
        eMixedImport_SurfacesAndLines = 8
    }

    /// <summary>
    /// With no explicit values, these members take 0, 1 and 2 in declaration order, and Default is
    /// the zero value.
    /// </summary>
    public enum enumInteractivityType
    {
        enumInteractivityType_Default,
        enumInteractivityType_Interactive,
        enumInteractivityType_Batch
    }

    /// <summary>
    /// Specify whether Design Study is set to 3D Analysis or 2D Analysis.
    /// </summary>
    public enum enumAnalysisType
    {
        /// <summary>
        /// Geometry Is Three Dimensional
        /// </summary>
        eAnalysisType_3D = 0,

        /// <summary>
        /// Geometry is Two Dimensional;ie all in the XY plane
        /// </summary>
        eAnalysisType_2D = 1
    }

    /// <summary>
    /// Parameter value type for Geometry Import enumeration properties
    /// </summary>
    public enum enumYesNo
    {
        /// <summary>
        /// False
        /// </summary>
        eNo,

        /// <summary>
        /// True
        /// </summary>
        eYes,

        /// <summary>
        /// Prompt User
        /// </summary>
        eUnknown
    }

    /// <summary>
    /// Enumeration values for setting the governing algorithm for part comparison.
    /// </summary>
    public enum enumComparePartsOnUpdateMethod
    {
        /// <summary>
        /// Compare parts exactly
        /// </summary>
        eComparePartsMethod_None                = 0,
        /// <summary>
        /// Compare parts exactly. If an exact match isn't found, use the parts with the highest association score.
        /// </summary>
        eComparePartsMethod_Associatively       = 1,
        /// <summary>
        /// Compare parts exactly. If an exact match isn't found, preserve the previous parts.
        /// </summary>
        eComparePartsMethod_NonAssociatively    = 2
    }

    /// <summary>
    /// Enumeration values for setting the tolerance used for part comparison.
    /// </summary>
    public enum enumComparePartsTolerance
    {
        /// <summary>
        /// Comparison tolerance: Loose
        /// </summary>
        eComparePartsTolerance_Loose    = 0,

        /// <summary>
        /// Comparison tolerance: Normal
        /// </summary>
        eComparePartsTolerance_Normal   = 1,

        /// <summary>
        /// Comparison tolerance: Tight
        /// </summary>
        eComparePartsTolerance_Tight    = 2
    }

    /// <summary>
    /// Implicit values: stale is 0 and uptodate is 1, so a default-initialised agdbStatus reads as
    /// stale.
    /// </summary>
    public enum agdbStatus { stale, uptodate }
}
