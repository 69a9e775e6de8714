// Stand-in of the structural editor's DS object-type interop (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds.

namespace Melmedex.Common.Interop.DSObjectTypes
{
    public enum eObjectState
    {
        OS_NOT_SOLVED_N_TO_DATE,
        OS_FAILED,
        Ran,
        Locked,
        Canceled,
        Suppressed
    }

    public enum DSScopingType
    {
        TypeNode,
        TypeVertex,
        TypeLineBody,
        TypeFace,
        Cells,
        Edges,
        Faces,
        Vertices
    }

    public enum NormalOrientationType
    {
        XAxis,
        YAxis,
        ZAxis,
        XYAxis,
        XZAxis,
        YZAxis
    }

    public enum ShearOrientationType
    {
        XYAxis,
        XZAxis,
        YZAxis
    }

    public enum DSResultType
    {
        None
    }

    public enum DSMultipleNodeType
    {
        None
    }

    public enum DSDeformationHeatFluxType
    {
        None
    }

    public enum DSResultChartGraphType
    {
        None
    }

    public enum DOFActiveOrInactive
    {
        DOFActive,
        DOFInactive
    }

    public enum DSFindAnswersType
    {
        DSFindMechanicalAnswers,
        DSFindDynamicsAnswers
    }

    public enum DS2DModelBehavior
    {
        DS2DB_AXI_SYMM,
        DS2DB_BYBODY,
        DS2DB_GEN_PLANE_STRAIN,
        DS2DB_PLANE_STRAIN,
        DS2DB_PLANE_STRESS
    }

    public enum DSAttachClassType
    {
        Element,
        eUSolverNode
    }

    public enum DSBrickIntegrationScheme
    {
        DSBIS_FULL_INT,
        DSBIS_REDUCED_INT
    }

    public enum DSContactSideScoping
    {
        Master,
        Slave
    }

    public enum DSDistributedMassInputType
    {
        DSDMIT_MASS_PER_UNIT_AREA,
        DSDMIT_TOTAL_MASS
    }

    public enum DSExternalLoadScopingType
    {
        dsLSElementType,
        dsLSNodeType
    }

    public enum DSGeometryDefineByType
    {
        Component,
        DSGDF_NAMED_SELECTION,
        DSGDF_REMOTE_POINT,
        DSGDF_SURFACE_ELEM,
        DSGEOMETRYDEFINEBY_COMPONENTSELECTION,
        DSGEOMETRYDEFINEBY_GEOMETRYSELECTION,
        DSGeometryDefineByType_ByComponent,
        DSGeometryDefineByType_ByGeomSelection,
        Geometry,
        GlobalMaximum,
        GlobalMinimum,
        Named,
        Remote,
        RemoteAndTransfer,
        Selection
    }

    public enum DSGeometryType
    {
        DSGT_CURVE,
        DSGT_SHEET_SOLID,
        DSGT_SOLID
    }

    public enum DSInstantBurnEnum
    {
        ExplicitFunction,
        StepFunction
    }

    public enum DSLocationDefinitionMethod
    {
        BCFaceListSelection,
        BearingConnectionSelection,
        ContactRegionSelection,
        GeometrySelection,
        MeshconnectionScopingMethod,
        NamedSelection,
        NoSelection,
        RecfMaxPntSelName,
        RemotePointSelection,
        SpringScopingMethod
    }

    public enum DSReferenceFrameType
    {
        DSRefFrameEulerian,
        DSRefFrameLagrangian,
        DSRefFrameNone
    }

    public enum DSRemoteApplicationType
    {
        Coordinates,
        DSAPPLY_BY_REMOTE_POINT,
        DSAPPLY_BY_UNKNOWN,
        DSAPPLY_BY_VERTEX,
        Remote,
        Unkown,
        rappliedbyNone,
        rappliedbyStrongRigid,
        rappliedbyWeakRigid
    }

    public enum DSShellOffsetType
    {
        Bottom,
        DSShellOffsetBottom,
        DSShellOffsetMid,
        DSShellOffsetTop,
        DSShellOffsetUser,
        Mid,
        Top,
        User,
        dsSOTMid
    }

    public enum DSStiffnessBehavior
    {
        DSSTIFFBEH_BEAM,
        DSSTIFFBEH_FLEXIBLE,
        DSSTIFFBEH_GASKET,
        DSSTIFFBEH_RIGID,
        DSSTIFFBEH_RIGID_BEAM,
        DSSTIFFBEH_SUPERELEMENT
    }

    public enum DSThicknessType
    {
        Composite,
        Simple,
        Unknown
    }

    public enum DefineByType
    {
        Components,
        Normal,
        Vectors,
        XComponent,
        Ycomponent,
        ZComponent,
        dsDefineByComponents,
        dsDefineByNormal,
        dsDefineByVector,
        dsDefineByX,
        dsDefineByY,
        dsDefineByZ
    }

    public enum EPrototypeModelType
    {
        ePrototypeModelTypeBeam,
        ePrototypeModelTypeFluid,
        ePrototypeModelTypePipe
    }

    public enum GeometryFilterType
    {
        AllEntities
    }

    public enum eBeamType
    {
        eChannel,
        eCircular,
        eCustom,
        eHatSection,
        eHollowRectangular,
        eISection,
        eLSection,
        eMeshSection,
        eNone,
        eQuadrilateral,
        eRectangular,
        eTSection,
        eTube,
        eZSection
    }
}
