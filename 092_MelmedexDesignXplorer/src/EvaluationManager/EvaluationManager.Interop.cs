// Interop declarations of the native engine that the rest of this assembly names and no file held: interfaces declared from the members of the coclass that implements them (their interface identifiers are not in the code base), and coclasses under the class identifier of the wrapper that derives from them.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.EvaluationManager
{
    /// <summary>The goodness of fit of a response surface. Its interface identifier is not in the code base.</summary>
    public interface IDXGOF
    {
        string Text
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>A set of samples: their matrix (a row a sample, a column a parameter), statistics and Pareto fronts. Members as 017 calls them.</summary>
    public interface ISampleSet
    {
        object ParetoFrontMethod { get; }
        Melmedex.DesignXplorer.Utils.IDXMatrix2D Matrix { get; set; }
        object Matrix3D { get; set; }
        Melmedex.DesignXplorer.Utils.IDXStatistics Statistics { get; }
        Melmedex.DesignXplorer.ParameterManager.IParameterSetItf ParameterSet { get; set; }
        enumSampleSetType Type { get; set; }
        int LHSWgtOpt { get; set; }

        /// <summary>Copies the samples into the matrix given.</summary>
        void GetMatrix(Melmedex.DesignXplorer.Utils.IDXMatrix2D matrix);
    }

    /// <summary>Where the samples of a set come from.</summary>
    public enum enumSampleSetType
    {
        sampleSetTypeGenerated,
        sampleSetTypeMeasuredData,
    }

    /// <summary>The evaluation manager of a context. Its members are not in the code base: written from the calls of 017.</summary>
    public interface IDXEvaluationMgr
    {
        /// <summary>The evaluator of the name over the repository of the id, created as the options say.</summary>
        IDXEvaluator get_Evaluator(string name, string repositoryId, enumEvalCreateOptions options);
    }

    /// <summary>How an evaluator is created. Its members are not in the code base: written from the calls of 017.</summary>
    public enum enumEvalCreateOptions
    {
        EvalCreate_NoSaveOption
    }

    /// <summary>The repository of simulation data. Its members are not in the code base: written from the calls of 017.</summary>
    public interface ISimulationDataRepository
    {
        string ID { get; }

        /// <summary>The sample sets kept, by their number.</summary>
        ISampleSetCollection SamplesCollection { get; }
    }

    /// <summary>The sample sets of a repository. Its members are not in the code base: written from the calls of 017.</summary>
    public interface ISampleSetCollection
    {
        ISampleSet Item(int index);
    }

    /// <summary>What an evaluation computes. Its members are not in the code base.</summary>
    public enum enumEvaluatorFlag
    {
    }

    /// <summary>The kind of an evaluation. Its members are not in the code base: written from the calls of 017.</summary>
    public enum enumEvaluatorAddlFlag
    {
        BasicGOF,
        CVGOF,
        Cal,
        CandidatePoint_InverseProbability,
        CandidatePoint_Probability,
        Correlation,
        DESIGN_POINTS,
        DOE,
        DesignPoints,
        DeterminationMatrix,
        EVALUATOR_ADDL_FLAG_UPDATE_POINT,
        E_REQUEST_STATISTICS_DATA,
        EvalType_Fusion,
        Evaluation,
        Extrema,
        GoodnessOfFit,
        GoodnessOfFitMatrix,
        METAMODEL_NONPARAMETRIC,
        MajorInputParameters,
        MaxSearch,
        MinSearch,
        MinorInputParameters,
        OPTIMIZER_SET,
        Optimization,
        PARETO_CHART,
        ROMParticleDesignPoints,
        ROMParticleOptimization,
        ROMParticlePostGoodnessOfFit,
        ROMParticleRSMOptimization,
        ROMParticleResponse,
        ROMParticleVerification,
        RSMPar,
        RSMParDesignPoints,
        RSMParLHSLHS,
        RSMParOpt,
        RSMParResp,
        RSMPostGoodnessOfFit,
        RSMRefinement,
        ResidualVectorsOnVPs,
        Resp,
        ResponseCorrelationSensitivity,
        RspctPts,
        SparseData,
        Update,
        VERIFICATION_SET,
        VPGOF,
        Verification,
        WriteBackMatrix,
        dpsStatisticsTrendLines,
        eVAL_SENSITIVITY,
        enumOptimizerCandidatePointEval,
        enumSixSigmaSpecifyXGetY,
        enumSixSigmaSpecifyYGetX,
        evaluatorAddlFlagWithoutDuplication,
        sensitivity,
        // 017's updater asks a goodness of fit's tables (its input the goodness of fit, its output the table, as
        // RunEvaluationCommand binds BasicGOF, VPGOF and CVGOF) by the names of what they measure: the learning points'
        // table as GOF_ResidualVectorsOnDPs, the verification points' as GVF_ResidualVectorsOnVPs, the cross-validation's
        // as UploadUserPts_ResidualVectorsOnVPs. It asks an out-of-date response point's outputs as MainEval (its input
        // the response point), which RunEvaluationCommand reads as DesignPoints: the point's design set evaluated and
        // copied back to it, which is then up to date (no other caller asks DesignPoints).
        GOF_ResidualVectorsOnDPs = BasicGOF, GVF_ResidualVectorsOnVPs = VPGOF, UploadUserPts_ResidualVectorsOnVPs = CVGOF,
        MainEval = DesignPoints
    }

    /// <summary>What an evaluation returns. Its members are not in the code base: written from the calls of 017.</summary>
    public enum enumEvaluatorReturnType
    {
        DATA_TABLE,
        DESIGN_SET,
        ERT_DOUBLE,
        ESTIMATION,
        Error,
        EvalReturn_SampleSet,
        LISTCPP,
        MATRIXOBJECT,
        MULTIPLE_RESULTS,
        Matrix,
        Matrix2D,
        Maximize,
        NONE,
        Optimization,
        Output,
        PartialFailure,
        Point,
        RealMatrix,
        RealSingle,
        ResponsePoint,
        SINGLE_RESULT,
        Settings,
        TESTCASE,
        Table,
        Unknown,
        dreMatrix3D,
        eRET_ENABLEDPTS,
        eRET_SWEEPPOINT,
        eReturnDesignSet,
        eReturnTypeDesignSet,
        eReturnTypeDesignSetList,
        enumEvaluatorReturnDesignSets,
        // 017 asks for a table as VECTOR_TABLE (design points), which RunEvaluationCommand reads as Table; a goodness of
        // fit's measures as Tabular (input the goodness of fit, output its table), which it reads as Output; its chart asks
        // for the predicted and observed values as MATRIX and reads them as MATRIXOBJECT. Its updater asks a goodness of
        // fit's tables and a response point's outputs as double_t (the goodness of fit, or the response point, in): the
        // Output of RunEvaluationCommand, whose GoodnessOfFit and DesignPoints branches bind them.
        Tabular = Output, VECTOR_TABLE = Table, MATRIX = MATRIXOBJECT, double_t = Output,
        // A Six Sigma analysis's probability tables (enumModelRespOnSampleData) are tables given as the input and filled
        // (Table); its sample set (evaluatorReturnTypeSixSigma) is asked with no input (Output, of an evaluation type that
        // takes none) and read from the evaluation object's SampleSet. A parameter's statistics chart asks its statistics
        // (E_REQUEST_STATISTICS_DATA, no input) as Float and reads them from the evaluation object's Statistics: Output too.
        enumModelRespOnSampleData = Table, evaluatorReturnTypeSixSigma = Output, Float = Output
    }

    /// <summary>The type of one item of evaluator initialisation data. Its members are not in the code base.</summary>
    public enum enumDataType
    {
    }

    [ComImport, Guid("7b2f6af6-0360-4a4b-9148-703d4705b458"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXEvaluationMgrClass : IDXEvaluationMgr
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern IDXEvaluator get_Evaluator([In, MarshalAs(UnmanagedType.BStr)] string name, [In, MarshalAs(UnmanagedType.BStr)] string repositoryId, [In] enumEvalCreateOptions options);
    }

    [ComImport, Guid("da0fdf5b-c674-4f2e-80d7-39f8903e558c"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _SimulationDataRepositoryClass : ISimulationDataRepository
    {
        public virtual extern string ID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        public virtual extern ISampleSetCollection SamplesCollection { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, Guid("441a8091-eafb-4cb1-b91a-5569e6b8b10f"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _EvaluationMapClass
    {
    }

    [ComImport, Guid("48068602-770a-49c4-b57a-5d0e879a7cb6"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _EvaluationObjectClass : IEvaluationObject
    {
        public virtual extern IDXMatrix2D MatrixObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern IDesignSets DesignSets { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern IListCpp DesignSetList { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern IDesignSet DesignSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern IDXSettings ParameterValues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateDesignSet([In, MarshalAs(UnmanagedType.Interface)] IDesignSet pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateParameterValues([In, MarshalAs(UnmanagedType.Interface)] IDXSettings pValues);

        public virtual extern enumEvaluatorFlag EvaluationFlag { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        public virtual extern enumEvaluatorAddlFlag EvaluationType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        public virtual extern enumEvaluatorReturnType ReturnType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        public virtual extern string OutputParameterID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        public virtual extern IDXDataTable DataTable { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern ISampleSet SampleSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();

        public virtual extern IDXMatrix3D Matrix3DObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern IDXStatistics Statistics { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMatrixObject([In, MarshalAs(UnmanagedType.Interface)] IDXMatrix2D pMatrixIn);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateDesignSetList([In, MarshalAs(UnmanagedType.Interface)] IListCpp pList);

        public virtual extern IDXSettings Settings { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }

    [ComImport, Guid("7988b748-63fd-45fa-8abe-2d7058d9108d"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXSensitivityEvaluatorClass
    {
    }

    [ComImport, Guid("1d939f8b-3dc1-42c9-93a5-05d3373dcae4"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _SamplesCollectionClass
    {
    }

    [ComImport, Guid("442137aa-a22b-464c-9cb0-580b99772961"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _SampleSetClass : ISampleSet
    {
        public virtual extern object ParetoFrontMethod { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern Melmedex.DesignXplorer.Utils.IDXMatrix2D Matrix { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern object Matrix3D { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern Melmedex.DesignXplorer.Utils.IDXStatistics Statistics { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern Melmedex.DesignXplorer.ParameterManager.IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern enumSampleSetType Type { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int LHSWgtOpt { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMatrix([In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.Utils.IDXMatrix2D matrix);
    }

    [ComImport, Guid("1c86b894-72b4-42f0-9a6c-46523df1d705"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXParetoSensitivityEvaluatorClass
    {
    }

    [ComImport, Guid("28e20ff0-452e-48e2-a612-e159a3f827c7"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXSingleParamSensitivityEvaluatorClass : IDXSingleParamSensitivityEvaluator
    {
        public virtual extern IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern IDXEvaluator Evaluator { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern bool EvaluateAllOutputs { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        public virtual extern string OutputParameterName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Compute();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_SensitivityNormalized([In] int lIndex);

        public virtual extern IDXMatrix2D SensitivityValues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        public virtual extern IDXMatrix2D NormalizedSensitivityValues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        public virtual extern IDXSettings CurrentParameterValues { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public virtual extern bool EvaluateSensitivityCurves { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        public virtual extern int NumberOfPoints { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        public virtual extern IDXMatrix2D SensitivityCurvesValues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, Guid("199a06a0-bea1-4af5-a5fb-9d73c8f19d96"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _SampleGeneratorClass
    {
    }

    [ComImport, Guid("08703430-3e3e-40fc-ad2f-72de480ca5ba"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _EvaluatorInitDataClass : IEvaluatorInitData
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add([In] int ID, [In] enumDataType eType, [In, MarshalAs(UnmanagedType.Struct)] object vtData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Remove([In] int ID);

        [DispId(0)]
        public virtual extern object this[[In] int index] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();

        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_ItemId([In] int index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern enumDataType get_ItemType([In] int ID);
    }

    /// <summary>A setting of a standard response surface given per output (its transformation, its regression term filtering). Its interface identifier is not in the code base.</summary>
    [Guid("1187dccf-050a-53a5-ab3e-da6a3737c285")]
    public interface IDXOutputSetting_RS
    {
        void AddItem(string bsOutputId, int value);
    }

    /// <summary>The values of a per-output setting of a standard response surface. Its members are not in the code base: written from the calls of 017.</summary>
    public enum enumTransType
    {
        /// <summary>No transformation of the output (the values of the output's transformation type).</summary>
        eNO_TRANSFORMATION = 0,
        eBOX_COX = 7,
        eYEO_JOHNSON = 9,

        /// <summary>No regression term filtering, and filtering by F-test.</summary>
        eNO_RT = 100,
        eRTF = 101
    }

    [ComImport, Guid("4d246a10-3296-4bd9-ad00-139f953715de"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXOutputSetting_RSClass : IDXOutputSetting_RS
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddItem([In, MarshalAs(UnmanagedType.BStr)] string bsOutputId, [In] int value);
    }
}
