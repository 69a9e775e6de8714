/*
 * Declares the managed view of a COM meta-model manager, together with the enumerations passed to
 * it and used alongside it. The class has no managed bodies: each member is an extern runtime call
 * that the interop layer forwards to the COM object created for the class GUID, marshaling
 * arguments as the attributes specify. The enumerations carry the engine's numeric codes. Many of
 * them add further names that alias an existing value, and a few add values of their own. The
 * IDXMetaModel that Add returns is the handle that CanRun, CanInsert, get_Children and
 * OnParameterSetChange take back.
 */
namespace Melmedex.DesignXplorer.MetaModelManager {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    
    
    /// <summary>
    /// Constructing this class with new asks COM to create the object registered under this GUID,
    /// and the runtime wraps it. ClassInterfaceType.None means no class interface is generated, so
    /// callers work through IDXMetaModelMgr. No member sets PreserveSig, so a failing HRESULT from
    /// the object surfaces as a managed exception rather than a return value.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("6ae3874e-c28b-47c7-9917-69de1e3e5ed0")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [TypeLibTypeAttribute(((short)(2)))]
    public class _DXMetaModelMgrClass : IDXMetaModelMgr {
        
        public virtual extern IDXMetaModelCollection MetaModels {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The argument is marshaled as a VARIANT, so the variant type follows whatever is boxed: 3
        /// goes out as VT_I4 and "abc" as VT_BSTR. Which variant types the object accepts is
        /// decided on its side.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public virtual extern IDXMetaModel get_MetaModel([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object Index0BasedOrID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Clear();
        
        /// <summary>
        /// The nature is sent as its plain number, so the aliases DOE and enumDOE send the same
        /// 5001 as eNatureDOE. pDXContext goes out as a bare IUnknown, so any COM-visible object
        /// fits the signature.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public virtual extern IDXMetaModel Add([InAttribute()] enumMetaModelNature enature, [InAttribute()] [MarshalAsAttribute(UnmanagedType.IUnknown)] object pDXContext);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool CanRun([InAttribute()] [MarshalAsAttribute(UnmanagedType.Interface)] IDXMetaModel pMetaModel);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool CanInsert([InAttribute()] enumMetaModelNature eNatureOfChild, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Interface)] IDXMetaModel pParent);
        
        /// <summary>
        /// The count is keyed on the number passed, so NatureRSM and eNatureFitting ask the same
        /// question, because both are 5002.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_Count([InAttribute()] enumMetaModelNature enature);
        
        /// <summary>
        /// The property is typed object and marshaled as IUnknown, so callers must cast it to the
        /// interface they need. A cast on a COM wrapper performs QueryInterface and throws
        /// InvalidCastException if the object does not support that interface.
        /// </summary>
        public virtual extern object SampleSetCollection {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAsAttribute(UnmanagedType.IUnknown)]
            get;
        }
        
        /// <summary>
        /// The model is named by a string sent as a BSTR, not by the IDXMetaModel reference that
        /// Add returns and the other methods take.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Remove([InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string bsMetaModelId);
        
        /// <summary>
        /// Like SampleSetCollection, the result comes back as a bare IUnknown, so it must be cast
        /// before use.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAsAttribute(UnmanagedType.IUnknown)]
        public virtual extern object get_Children([InAttribute()] [MarshalAsAttribute(UnmanagedType.Interface)] IDXMetaModel pMetaModel);
        
        public virtual extern Melmedex.DesignXplorer.Utils.IDXSettings Catalogue {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void OnParameterSetChange([InAttribute()] [MarshalAsAttribute(UnmanagedType.Interface)] IDXMetaModel pMetaModel);
        
        public virtual extern bool UnitTestMode {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: InAttribute()]
            set;
        }
    }
    
    public enum enumAdaptKrigObjFuncType {
        eAK_MSE = 0,
        eAK_SUM = 1,
        eAK_PROD = 2,
    }
    
    public enum enumAdaptKrigOutType {
        eAK_MAXOUT = 0,
        eAK_ALLOUT = 1,
        eAK_SUMOUT = 2,
    }
    
    /// <summary>
    /// Values 0 to 22 are the base chart types, and most later names alias one of them. For a value
    /// with several names, ToString and Enum.GetName may return any of those names. A switch cannot
    /// list two aliases of the same value as separate case labels, because they are the same
    /// constant.
    /// </summary>
    public enum enumChartType {
        eChartUnknown = 0,
        eChartResponse = 1,
        eChartTradeoff = 2,
        eChartSamples = 3,
        eChartDistributions = 4,
        eChartCorrelation = 5,
        eChartSpiderResponses = 6,
        eChartLocalSensitivity = 7,
        eChartSensitivities = 8,
        eChartStatistics = 9,
        eChartCorrelationScatter = 10,
        eChartDesignPointsParallel = 11,
        eChartDesignPointsCurves = 12,
        eChartDetermination = 13,
        eChartPredictedvsObserved = 14,
        eChartDeterminationHistogram = 15,
        eChartConvergence = 16,
        eChartLocalSensitivityCurves = 17,
        eChartCustom = 18,
        eChartCandidates = 19,
        eChartHistory = 20,
        eChartConvergenceCriteria = 21,
        eChartParameterRelationship = 22,
        // Other spellings of these members that 017 names.
        None = eChartUnknown,
        XY = eChartResponse,
        Samples = eChartSamples,
        DistributionChart = eChartDistributions,
        CORRELATIONMATRIX = eChartCorrelation,
        Spider = eChartSpiderResponses,
        LocalSensitivity = eChartLocalSensitivity,
        Sensitivities = eChartSensitivities,
        CDF = eChartStatistics,
        copyScatter = eChartCorrelationScatter,
        eParallelChart = eChartDesignPointsParallel,
        DesignPointVsParameters = eChartDesignPointsCurves,
        DeterminationMatrix = eChartDetermination,
        ePredictedVsObservedScatter = eChartPredictedvsObserved,
        Determination_Histogram = eChartDeterminationHistogram,
        wbdtContConvergenceCurves = eChartConvergence,
        LocalSensitivityCurves = eChartLocalSensitivityCurves,
        Developer = eChartCustom,
        CL_DXSamplesChart = eChartCandidates,
        History = eChartHistory,
        ConvergenceCriteria = eChartConvergenceCriteria,
        PARAMETER_RELATIONSHIP_CHART_TYPE = eChartParameterRelationship,
        /// <summary>
        /// ResponseChart, ResponseSurface, ResponsePoint and the other response names on these
        /// lines all equal 1. eResponseChart further down is 24, so the two spellings are not
        /// interchangeable.
        /// </summary>
        ResponseChart = eChartResponse, ResponseSurface = eChartResponse, ResponsePoint = eChartResponse,
        ResponseComparison = eChartResponse, ResponsePredictionOrError = eChartResponse, KrigingOutputPredictionOrError = eChartResponse,
        ConfidenceOnResponse = eChartResponse, TradeoffChart = eChartTradeoff, PARETO = eChartTradeoff,
        eChartDistribution = eChartDistributions, Correlation = eChartCorrelation, eChartCorrelationMatrix = eChartCorrelation,
        eChartSpider = eChartSpiderResponses, LocalSensitivityChart = eChartLocalSensitivity, ResponseRanked = eChartSensitivities,
        NonParSensitivity = eChartSensitivities, CorrelationScatterChart = eChartCorrelationScatter,
        DesignPointsCurvesChart = eChartDesignPointsCurves, eChartDeterminationMatrix = eChartDetermination,
        GoodnessOfFit = eChartPredictedvsObserved, eChartPowerPredictedVsObserved = eChartPredictedvsObserved,
        LinearityError = eChartPredictedvsObserved, DeterminationHistogramChart = eChartDeterminationHistogram,
        eChartPowerHistogram = eChartDeterminationHistogram, Converge = eChartConvergence, ConvergenceCurves = eChartConvergence,
        eChartConvergenceCurves = eChartConvergence, IMM3ResultsTableChart = eChartCustom, IMMAdditionalOutputChart = eChartCustom,
        OptimVariationCompared2 = eChartHistory, ConvertionCriteria = eChartConvergenceCriteria,
        MCT_CONVERGENCECRITERIA = eChartConvergenceCriteria, ModelMonitoringChart = eChartConvergenceCriteria,
        ctConvergence = eChartConvergenceCriteria, MCT_PARAMETER_RELATIONSHIP = eChartParameterRelationship,
        ParameterRelationshipResult = eChartParameterRelationship,
        // Charts the engine has no type for.
        eChartContour = eChartUnknown, Difficulty = eChartUnknown, Overquality = eChartUnknown,
        /// <summary>
        /// kPostProcessing takes 23, the first number after the base range ends at 22, while
        /// CandidatePoints is just another name for 19.
        /// </summary>
        kPostProcessing = 23, CandidatePoints = eChartCandidates,
        // The chart only an automatically refined response surface plots (017's CanPlot), not the response chart.
        eResponseChart = 24,
    }
    
    public enum enumCorrFuncType {
        eCORR_FUNC_NONE = 0,
        eCORR_FUNC_EXP = 1,
        eCORR_FUNC_GAUSS = 2,
        eCORR_FUNC_LIN = 3,
        eCORR_FUNC_SPHERICAL = 4,
        eCORR_FUNC_CUBIC = 5,
        eCORR_FUNC_MULTIQUADRIC = 6,
        eCORR_FUNC_THINPLATESPLINE = 7,
    }
    
    public enum enumGARefinementOutType {
        eGA_MAXOUT = 0,
        eGA_ALLOUT = 1,
    }
    
    public enum enumGARefinementStatusType {
        eCS_UNKNOWN = 0,
        eCS_NOTCONVERGED = 1,
        eCS_MAXPTS = 2,
        eCS_STOPPED = 3,
        eCS_CONVERGED = 4,
        // Other spellings of these members that 017 names.
        eREFINEMENT_STATUS_UNSET = eCS_UNKNOWN,
    }
    
    /// <summary>
    /// Each member after None is a separate bit, and eIPC_All is their sum, 1+2+4+8+16+32 = 63.
    /// Changes combine with |: for example, eIPC_Type | eIPC_Range is 10. The enum has no Flags
    /// attribute, so 10.ToString() prints "10" rather than member names, and tests should use &amp;
    /// or HasFlag.
    /// </summary>
    public enum enumInputPropertyChange {
        eIPC_None = 0,
        eIPC_Enable = 1,
        eIPC_Type = 2,
        eIPC_Nature = 4,
        eIPC_Range = 8,
        eIPC_DistributionType = 16,
        eIPC_DistributionAttribute = 32,
        eIPC_All = 63,
    }
    
    /// <summary>
    /// Zero is Gaussian kriging and none is -1. A default or unset value therefore reads as
    /// kriging, not as none.
    /// </summary>
    public enum enumInterpolType {
        eINTERPOL_TYPE_GAUSSIAN_KRIGING = 0,
        eINTERPOL_TYPE_GAUSSIAN_RBF = 1,
        eINTERPOL_NONE = -1,
    }
    
    public enum enumLevelDisplayType {
        eLD_Off = 0,
        eLD_Final = 1,
        eLD_FinalWithDetails = 2,
        eLD_Iterative = 3,
        eLD_IterativeWithDetails = 4,
        // Other spellings of these members that 017 names.
        eLEVEL_DISPLAY_OFF = eLD_Off,
        eLEVEL_DISPLAY_FINAL = eLD_Final,
    }
    
    public enum enumLinCorrType {
        eLinCorrNone = 0,
        eLinCorrSpearman = 1,
        eLinCorrPearson = 2,
    }
    
    /// <summary>
    /// Values 0 to 4 are the base solve states, and the rest are aliases or extra values. A check
    /// for eMMSOLVE_OK also matches every alias of 1, and once a status is cast to this enum, which
    /// alias it was written as is lost.
    /// </summary>
    public enum enumMMSolveStatus {
        eMMNOT_SOLVED = 0,
        eMMSOLVE_OK = 1,
        eMMSOLVE_ERROR = 2,
        eMMSOLVE_PREVIEWED = 3,
        eMMSOLVE_POINTS_SUBMITTED = 4,
        // Other spellings of these members that 017 names.
        NotSolved = eMMNOT_SOLVED,
        mmsolve_NotSolved = eMMNOT_SOLVED,
        MMStatus_NotRun = eMMNOT_SOLVED,
        Solve_Ok = eMMSOLVE_OK,
        Solve_WithErrors = eMMSOLVE_ERROR,
        Previewed = eMMSOLVE_PREVIEWED,
        /// <summary>
        /// Every name from Completed through MM_COMPLETED_NO_FEASIBLE_POINT is 1. Outcomes like
        /// SuccessAndNonFatalFailures and eSOLVED_WITH_WARNINGS therefore compare equal to a clean
        /// eMMSOLVE_OK.
        /// </summary>
        Completed = eMMSOLVE_OK, Converged = eMMSOLVE_OK, Current = eMMSOLVE_OK, FILLED = eMMSOLVE_OK, Interpolated = eMMSOLVE_OK,
        MMStatus_Complete = eMMSOLVE_OK, Passed = eMMSOLVE_OK, SOLVE_STATUS_VALID = eMMSOLVE_OK, Solved = eMMSOLVE_OK,
        Success = eMMSOLVE_OK, SuccessAndNonFatalFailures = eMMSOLVE_OK, UPTODATE = eMMSOLVE_OK, UpToDate = eMMSOLVE_OK,
        Update_Completed = eMMSOLVE_OK, Updated = eMMSOLVE_OK, eSOLVED = eMMSOLVE_OK, eSOLVED_WITH_WARNINGS = eMMSOLVE_OK,
        eSOLVEUPTODATE = eMMSOLVE_OK, eSolved = eMMSOLVE_OK, evSolveSucceeded = eMMSOLVE_OK, evUpToDate = eMMSOLVE_OK,
        mmSolveStatusSolved = eMMSOLVE_OK, mmsSolved = eMMSOLVE_OK, mmsUpToDate = eMMSOLVE_OK, mmsUpToDateWithWarnings = eMMSOLVE_OK,
        mmssSolved = eMMSOLVE_OK, ssUpdated = eMMSOLVE_OK, statusValid = eMMSOLVE_OK, statusImplicitValid = eMMSOLVE_OK,
        MM_COMPLETED_NO_FEASIBLE_POINT = eMMSOLVE_OK,
        CompletedWithException = eMMSOLVE_ERROR, DownToDate_with_error = eMMSOLVE_ERROR, SOLVE_STATUS_FAILED = eMMSOLVE_ERROR,
        enumMM_SS_NOT_VALID = eMMSOLVE_ERROR, NoSolution = eMMSOLVE_ERROR, eSOLVESTOPPEDBYUSAGE = eMMSOLVE_ERROR,
        mmssInterrupted = eMMSOLVE_ERROR, stCanceled = eMMSOLVE_ERROR,
        // A fitted surface (auto or manually updated) whose points are out of date: 017 evaluates a point on it.
        AutoUpdatedOutOfDate = eMMSOLVE_OK, ManuallyUpdatedOutOfDate = eMMSOLVE_OK,
        /// <summary>
        /// OUTOFDATE, Outdated, eSolvedButNotUpToDate and PARTIALLYSOLVED are 0, the same as never
        /// solved. This differs from AutoUpdatedOutOfDate above, which is 1.
        /// </summary>
        NONE = eMMNOT_SOLVED, NeedUpdate = eMMNOT_SOLVED,
        OUTOFDATE = eMMNOT_SOLVED, Outdated = eMMNOT_SOLVED, eSolvedButNotUpToDate = eMMNOT_SOLVED,
        PARTIALLYSOLVED = eMMNOT_SOLVED, PointsToBeGenerated = eMMSOLVE_POINTS_SUBMITTED,
        mmssPrecalculationRequested = eMMSOLVE_POINTS_SUBMITTED,
        NotYetSolved = eMMNOT_SOLVED, UP_TO_DATE = eMMSOLVE_OK, Valid = eMMSOLVE_OK,
        // A model solved before and out of date since: the engine gives no such solve status (its model state tells it).
        UpdateRequired = -1,
    }
    
    /// <summary>
    /// Every base nature except eNatureUnknown lies strictly between eNature_EnumMinValue (5000)
    /// and eNature_EnumMaxValue (5021). The numbers 5005 to 5012 and 5014 have no base member.
    /// </summary>
    public enum enumMetaModelNature {
        eNatureUnknown = 0,
        eNature_EnumMinValue = 5000,
        eNatureDOE = 5001,
        eNatureFitting = 5002,
        eNatureSampleGen = 5003,
        eNatureOptimization = 5004,
        eNatureReliability = 5013,
        eNatureSampleGenSixSigma = 5015,
        eNatureSampleGenRobustDesign = 5016,
        eNatureOptimizationRobustDesign = 5017,
        eNatureCorrelationMatrix = 5018,
        eNatureReducedOrderModel = 5019,
        eNature_RomBuilder = 5020,
        eNature_EnumMaxValue = 5021,
        // Other spellings of these members that 017 names.
        None = eNatureUnknown,
        enumMetaModelNature_DOE = eNatureDOE,
        DOE = eNatureDOE,
        enumDOE = eNatureDOE,
        enumMetaModelNature_ResponseSurface = eNatureFitting,
        NatureRSM = eNatureFitting,
        eResponseSurface = eNatureFitting,
        enumMetaModelNature_Optimization = eNatureOptimization,
        enumOPTIMIZATION = eNatureOptimization,
        NatureOptim = eNatureOptimization,
        enumMetaModelNature_Correlation = eNatureCorrelationMatrix,
        enumCORRELATION = eNatureCorrelationMatrix,
        NatureCorrelation = eNatureCorrelationMatrix,
        enumMetaModelNature_SixSigmaSolver = eNatureSampleGenSixSigma,
        NatureSixSigma = eNatureSampleGenSixSigma,
        mmnSixSigmaAnalysis = eNatureSampleGenSixSigma,
        enumMetaModelNature_ROMBuilder = eNature_RomBuilder,
        // A response surface's charts are made on its response point (017's response surface hands its new response point
        // to ChartBuilder "to add charts manually"): the nature ChartBuilder names ViaResponsePoint.
        Experiment = eNatureDOE, PublicDOE = eNatureDOE, ViaResponsePoint = eNatureFitting, Standard_RSM = eNatureFitting,
        // The natures of 017's table evaluations (EvaluationHelper), told by the tables each fills: MNDirectOptimization a
        // DOE's design points only, MNStandard a response surface's, RBF an optimization's raw data and candidates,
        // MNRomGeneral a correlation's matrices and samples, WNStat a Six Sigma analysis's probability tables.
        MNStandard = eNatureFitting, TrueMetamodel = eNatureFitting, RBF = eNatureOptimization, GeneticAggregation = eNatureFitting, MonteCarlo = eNatureSampleGen,
        /// <summary>
        /// DirectOptimization and OptimizationDirect are 5004, the optimization nature, but
        /// MNDirectOptimization on the same line is 5001, the DOE nature.
        /// </summary>
        DirectOptimization = eNatureOptimization, OptimizationDirect = eNatureOptimization, MNDirectOptimization = eNatureDOE,
        WNStat = eNatureSampleGenSixSigma, MNRomGeneral = eNatureCorrelationMatrix,
        MM_VIRTUAL_FROM_GENERATOR_ROMBUILDER = eNature_RomBuilder,
        // Kinds of models 017 tells apart by nature that the engine reports under one nature or none: values of
        // their own outside the natures' range, which no model takes.
        KrigingV2 = 5101, KrigingV3 = 5102, KrigingUpdate = 5103, NonParamRegression = 5104, NeuralNetwork = 5105,
        /// <summary>
        /// These kind codes, 5101 to 5115, all lie above eNature_EnumMaxValue (5021). Mind the
        /// near-twin names: StandardRsm here is 5106, while Standard_RSM above is 5002.
        /// </summary>
        StandardRsm = 5106, NonLinearKriging = 5107, NonLinearRobustGaussianRegression = 5108, ARSM = 5109,
        VP = 5110, VPR = 5111, HYBR = 5112, SpaceClaim = 5113, GPRTable = 5114, OfflineParametersDifferences = 5115,
        // The model CreateCustomCandidatePoint takes (a method of the optimization model): an optimization.
        Manual = eNatureOptimization,
    }

    /// <summary>Where the design sets of a model come from, as bits of a mask (017 names it also as DesignSetType).</summary>
    [System.Flags]
    public enum enumDesignSetType {
        /// <summary>
        /// The values are single bits, so sources combine with | and are tested with &amp;. There
        /// is no zero member, so an empty mask prints "0", while 0x03 prints "eDesignsFromDOE,
        /// eDesignsFromRefinements".
        /// </summary>
        eDesignsFromDOE = 0x01,
        eDesignsFromRefinements = 0x02,
        DesignPoint = 0x04,
        DesignVariation = 0x08,
    }
    
    public enum enumPolynomType {
        ePOLYNOM_NONE = 0,
        ePOLYNOM_CONST = 1,
        ePOLYNOM_LINEAR = 2,
        ePOLYNOM_PURE_QUAD = 3,
        ePOLYNOM_CROSS_QUAD = 4,
        ePOLYNOM_USER_DEFINED = 5,
    }
    
    /// <summary>
    /// Zero is LHS and no member stands for none, so a default value means LHS.
    /// </summary>
    public enum enumSampleGenType {
        eSAMPLE_GEN_LHS = 0,
        eSAMPLE_GEN_WLHS = 1,
        // Other spellings of these members that 017 names.
        sampleGenTypeLHS = eSAMPLE_GEN_LHS,
    }
}
