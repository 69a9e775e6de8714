/*
 * Holds value-only enumerations with no behavior: DOE types, design group types, fitting types,
 * sample-count kinds, parameter filters, and several small option sets. Many members are extra
 * names bound to an existing member, so several names share one integer and convert to each other
 * freely. Apart from one member of enumFittingType, every alias resolves to a value that an
 * earlier member of the same type already holds. Two types are marked [Flags] and are combined
 * with bitwise OR and tested with AND. The rest hold one value at a time.
 */
using System;

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// Values 0 to 9 are the distinct kinds and the aliases below reuse them. Three aliases all
    /// equal 9, so parsing any of them yields eDOETYPE_ExtSamp's value, while ToString on a shared
    /// value may return any name that holds it.
    /// </summary>
    public enum enumDOEType
    {
        eDOETYPE_NONE        = 0,
        eDOETYPE_CCD         = 1,
        eDOETYPE_OSFD        = 2,
        eDOETYPE_BBD         = 3,
        eDOETYPE_HAMM        = 4,
        eDOETYPE_USER        = 5,
        eDOETYPE_CUSTOM_OSFD = 6,
        eDOETYPE_SPARSEGRID  = 7,
        eDOETYPE_LHS         = 8,
        eDOETYPE_ExtSamp     = 9,
        // Other spellings of these members that 017 names.
        eDOE_NONE = eDOETYPE_NONE,
        DOECUSTOM = eDOETYPE_USER,
        DOESPARSEGRID = eDOETYPE_SPARSEGRID,
        DOEEXTERNALDATA = eDOETYPE_ExtSamp,
        DOERANDOMPERTURBATION = eDOETYPE_ExtSamp,
        DOESYSTEMMATRIX = eDOETYPE_ExtSamp,
    }

    /// <summary>
    /// Each base member is one bit, so a set of group types is an OR, e.g. eDGTHard | eDGTSoft =
    /// 0x03. eDGTAll is 0xFF and so also sets the unnamed bits 0x40 and 0x80. A test such as (g
    /// &amp; eDGTAll) != 0 matches any non-empty group, whereas HasFlag(eDGTAll) needs all eight
    /// bits.
    /// </summary>
    [Flags]
    public enum enumDesignGroupType
    {
        /// <summary>
        /// eDGTNone is zero, so HasFlag(eDGTNone) is true for every value; test for it with
        /// equality instead.
        /// </summary>
        eDGTNone      = 0x00,
        eDGTHard      = 0x01,
        eDGTSoft      = 0x02,
        eDGTReference = 0x04,
        eDGTDiscrete  = 0x08,
        eDGTCustom    = 0x10,
        eDGTTemp      = 0x20,
        eDGTAll       = 0xFF,
        // Other spellings of these members that 017 names.
        AllDesignPoints = eDGTAll, enumDGT_All = eDGTAll, Undefined = eDGTNone,
        /// <summary>
        /// Many aliases here collapse onto eDGTHard's single bit, so once a value is stored those
        /// names can no longer be told apart.
        /// </summary>
        DP = eDGTHard, OneShotSimulation = eDGTHard, Factors = eDGTHard,
        VerificationPoints = eDGTHard, ProgressiveDesigns = eDGTHard, DX_DIRECT_OPTIMIZATION = eDGTHard,
        DOE = eDGTReference, FULLPARAMETRIC = eDGTDiscrete, MANUAL = eDGTCustom,
        eResponeSurface = eDGTSoft, DX_RESPONSE_SURFACE = eDGTSoft, DX_GOA_OPTIMIZATION = eDGTSoft,
        enumDGT_Previous = eDGTTemp,
        // A point's design set of the response surface's values (as an optimization's candidates): soft, as 017 reads it.
        ResponseSurface = eDGTSoft, DesignOfExperiment = eDGTSoft,
    }

    /// <summary>
    /// Six distinct values, 0 to 5, carry the named kinds, and every alias except
    /// ManualPolynomialRegression maps onto one of them.
    /// </summary>
    public enum enumFittingType 
    {
        eFITTINGTYPE_SRS         = 0,
        eFITTINGTYPE_KRIGING     = 1,
        eFITTINGTYPE_MARS        = 2,
        eFITTINGTYPE_NN          = 3,
        eFITTINGTYPE_SPARSEGRID  = 4,
	    eFITTINGTYPE_GRS         = 5,
        // Other spellings of these members that 017 names.
        eFITTING_ADAPTIVE_MULTI_POINT = eFITTINGTYPE_GRS,
        ftStandard = eFITTINGTYPE_SRS,
        ePOLYNOMIAL = eFITTINGTYPE_SRS,
        eFITTING_STANDARD_RESPONSE_SURFACE = eFITTINGTYPE_SRS,
        enumFittingType_ResponseSurface = eFITTINGTYPE_SRS,
        ftKernelModel = eFITTINGTYPE_KRIGING,
        eKriging = eFITTINGTYPE_KRIGING,
        eFITTING_KRIGING = eFITTINGTYPE_KRIGING,
        enumFittingType_Kriging = eFITTINGTYPE_KRIGING,
        eAdaptiveKriging = eFITTINGTYPE_KRIGING,
        eHybridFittingKriging = eFITTINGTYPE_KRIGING,
        cKrigingAccuracyOnly = eFITTINGTYPE_KRIGING,
        eFITTING_GPR = eFITTINGTYPE_KRIGING,
        NonRegressive = eFITTINGTYPE_MARS,
        eFITTING_NEURAL_NETWORK = eFITTINGTYPE_NN,
        ftSparseGridInterpolation = eFITTINGTYPE_SPARSEGRID,
        eFITTING_SPARSE_GRID = eFITTINGTYPE_SPARSEGRID,
        enumFittingType_SparseGrid = eFITTINGTYPE_SPARSEGRID,
        ftMultiRSM = eFITTINGTYPE_GRS,
        eFOFTYPE_AUTOMATIC = eFITTINGTYPE_GRS,
        enumFittingType_SigniOptimizer = eFITTINGTYPE_GRS,
        Manual = eFITTINGTYPE_KRIGING, LeastSquares = eFITTINGTYPE_SRS, HighPrecisionLinear = eFITTINGTYPE_SRS,
        eFITTING_RBF = eFITTINGTYPE_KRIGING, cPolyhedralProfileOnly = eFITTINGTYPE_KRIGING, NonLinear = eFITTINGTYPE_GRS,
        /// <summary>
        /// ManualPolynomialRegression = 6 is the only value that no eFITTINGTYPE_ member holds, so
        /// a switch over those six members reaches its default case for it.
        /// </summary>
        ManualPolynomialRegression = 6, StandardPolynomialRegression = eFITTINGTYPE_SRS, ManualKrigingFitting = eFITTINGTYPE_KRIGING, MarsFitting = eFITTINGTYPE_MARS, KERNEL = eFITTINGTYPE_KRIGING, Kriging = eFITTINGTYPE_KRIGING, HOSSBOX = eFITTINGTYPE_SRS, ENHANCED_HOSSBOX = eFITTINGTYPE_MARS, AGGREGATION = eFITTINGTYPE_GRS, AutoSizing = eFITTINGTYPE_GRS, NEURAL_NETWORK = eFITTINGTYPE_NN, SPARSE_GRID = eFITTINGTYPE_SPARSEGRID,
    }
    
    /// <summary>
    /// The aliases cover only 0 and 4, leaving values 1 to 3 with just their eSFD_ names.
    /// </summary>
    public enum enumNumSampType
    {
        eSFD_CCD       = 0,
        eSFD_LINEAR    = 1,
        eSFD_PUREQUAD  = 2,
        eSFD_CROSSQUAD = 3,
        eSFD_USER      = 4,
        // Other spellings of these members that 017 names.
        CCDSamples = eSFD_CCD,
        eNST_CCDSAMPLES = eSFD_CCD,
        enumNumSampType_CCD = eSFD_CCD,
        UserDefSamples = eSFD_USER,
        eNST_UDSAMPLES = eSFD_USER,
        enumNumSampType_UserDefined = eSFD_USER,
    }
    
    /// <summary>
    /// Restrict and Ignore members come in pairs, one bit each, up to 0x1000000 (bit 24), which
    /// fits in an int; e.g. ePFRestrictToInput | ePFIgnoreDisabled = 0x102. ePFAll is a single bit
    /// of its own, not the union of the others.
    /// </summary>
    [Flags]
    public enum enumParamFilter
    {
        ePFNone = 0x00,
        ePFAll = 0x01,
        ePFRestrictToInput = 0x02,
        ePFIgnoreInput = 0x04,
        ePFRestrictToOutput = 0x08,
        ePFIgnoreOutput = 0x10,
        ePFRestrictToEnabled = 0x20,
        ePFIgnoreEnabled = 0x40,
        ePFRestrictToDisabled = 0x80,
        ePFIgnoreDisabled = 0x100,
        ePFRestrictToDerived = 0x200,
        ePFIgnoreDerived = 0x400,

        ePFRestrictToPDSOutput = 0x800,
        ePFIgnorePDSOutput = 0x1000,

        ePFRestrictToContinuousUsingLevels = 0x2000,
        ePFIgnoreContinuousUsingLevels = 0x4000,

        ePFRestrictToDiscrete = 0x8000,
        ePFIgnoreDiscrete = 0x10000,

        ePFRestrictToBoolean = 0x20000,
        ePFIgnoreBoolean = 0x40000,

        ePFRestrictToContinuous = 0x80000,
        ePFIgnoreContinuous = 0x100000,

        ePFRestrictToRandomVariable = 0x200000,
        ePFIgnoreRandomVariable = 0x400000, 

        ePFRestrictToDesignVariable = 0x800000,
        ePFIgnoreDesignVariable = 0x1000000
    }

    /// <summary>
    /// Zero is the NONE member here and in the next three types, so a default-initialized field of
    /// any of them reads as none.
    /// </summary>
    public enum enumRefinementType
    {
        eREFINEMENT_NONE        =0,
        eREFINEMENT_INTERACTIVE =1,
        eREFINEMENT_AUTO        =2,
        eREFINEMENT_MANUAL      =3
    }

    public enum enumSEEDType
    {
        eSEEDTYPE_NONE    =0,
        eSEEDTYPE_TIME    =1,
        eSEEDTYPE_DEFAULT =2,
        eSEEDTYPE_USER    =3
    }
    
    public enum enumSFDType
    {
        eSFDTYPE_NONE =0,
        eSFDTYPE_MDIST=1,
        eSFDTYPE_CL2  =2,
        eSFDTYPE_MAXENT=3
    }

    public enum enumSPGType
    {
        eSPGTYPE_NONE = 0,
        eSPGTYPE_CLENSHAW_CURTIS = 1,
    }


     /// <summary>
     /// No member is 0, so a default value names no level. Values rise from Warning to Fatal, so a
     /// numeric test such as level &gt;= eSEL_Error selects both errors and fatals.
     /// </summary>
     public enum enumStatErrorLevel
    {
        eSEL_Warning = 2,
        eSEL_Error   = 3,
        eSEL_Fatal   = 4
    }
    
    /// <summary>
    /// Numbering starts at 1, leaving 0 unnamed, so default(enumTagType) matches none of the three
    /// tags.
    /// </summary>
    public enum enumTagType
    {
        eHardTag      =1,
        eUserTag      =2,
        eMetaModelTag =3
    }

    /// <summary>
    /// The options are bit values, but without [Flags] an OR such as
    /// eIgnoreParameterSpaceValidation | ePullFromCache (3) prints as "3" rather than as the two
    /// names.
    /// </summary>
    public enum enumValidateOptions
    {
        eNone                          = 0x0,
        eIgnoreParameterSpaceValidation= 0x01,
        ePullFromCache                 = 0x02
    }
}
