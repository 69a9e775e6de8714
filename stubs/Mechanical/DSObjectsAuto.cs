// Stand-in of the structural editor's DS automation interop (Melmedex.Common.Interop.DSObjectsAuto) (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds.

namespace Melmedex.Common.Interop.DSObjectsAuto
{
    public partial interface IDSCollectionAuto : System.Collections.IEnumerable
    {
        int Count { get; }
        object this[int index] { get; }
    }

    public partial interface IDSAnswerSetAuto
    {
        dynamic ID { get; set; }
        dynamic Parent { get; set; }
        dynamic SolutionInfoTools { get; set; }
    }

    public partial interface IDSTreeRootAuto
    {
        dynamic ActiveObjectIDs { get; set; }
        dynamic FirstActiveBranch { get; set; }
        dynamic GetObject(object a0);
        dynamic StateEngineObject { get; set; }
        dynamic GetImportedSourceAssemblyDisplayNames(object a0);
        dynamic GetImportedSourceAssemblyInternalNames();
    }

    public partial interface IDSSolutionInfoToolAuto
    {
        dynamic ResultCharts { get; set; }
        dynamic State { get; set; }
    }

    public partial interface IDSEnvironmentAuto
    {
        dynamic AnswerSet { get; set; }
        dynamic ID { get; set; }
        dynamic AnalysisSettings { get; set; }
        dynamic Parent { get; set; }
    }

    public partial interface IDSCommandEditorAuto
    {
        dynamic Suppressed { get; set; }
        dynamic Text { get; set; }
    }

    public partial interface IDSResultChartAuto
    {
        dynamic BeamConnectionSelection { get; set; }
        dynamic BoundaryConditionSelection { get; set; }
        dynamic ComponentSelection { get; set; }
        dynamic ContactRegionID { get; set; }
        dynamic ContactSide { get; set; }
        dynamic GeometryDefineBy { get; set; }
        int ID { get; }
        dynamic LocationCoordinateSystem { get; set; }
        dynamic LocationMethod { get; set; }
        dynamic NormalOrientation { get; set; }
        dynamic RemotePointSelection { get; set; }
        dynamic ResultChartType { get; set; }
        dynamic ScopedType { get; set; }
        dynamic ShearOrientation { get; set; }
        dynamic SpringConnectionSelection { get; set; }
        bool Suppressed { get; set; }
        dynamic UseCNDFileForContactTracker { get; set; }
    }

    public partial interface IDSRemotePointAuto
    {
        dynamic ComponentXActiveOrInactive { get; set; }
        dynamic ComponentYActiveOrInactive { get; set; }
        dynamic ComponentZActiveOrInactive { get; set; }
        dynamic CoordinateSystemSelection { get; set; }
        dynamic GloballyAvailable { get; set; }
        dynamic LocationX { get; set; }
        dynamic LocationY { get; set; }
        dynamic LocationZ { get; set; }
        dynamic Name { get; set; }
        dynamic PinballSize { get; set; }
        dynamic RotationXActiveOrInactive { get; set; }
        dynamic RotationYActiveOrInactive { get; set; }
        dynamic RotationZActiveOrInactive { get; set; }
        dynamic State { get; set; }
    }

    public partial interface IDSMeshControlGroupAuto
    {
        dynamic AssemblyMesh { get; set; }
    }

    public partial interface IDSExternalLoadAuto
    {
        dynamic ComponentSelection { get; set; }
        dynamic ExternalLoadScopingType { get; set; }
        dynamic ExternalLoadSteppingType { get; set; }
        dynamic ExternalLoadType { get; set; }
        dynamic GeometryDefineBy { get; set; }
        dynamic NumSequenceEntries { get; set; }
        dynamic ShellFaceEnum { get; set; }
        dynamic Suppressed { get; set; }
    }

    public partial interface IDSThicknessAuto
    {
        dynamic ComponentSelection { get; set; }
        dynamic CoordinateSystemSelection { get; set; }
        dynamic GeometryDefineBy { get; set; }
        dynamic GetThicknessType();
        dynamic MembraneOffset { get; set; }
        dynamic ShellOffset { get; set; }
        dynamic Suppressed { get; set; }
        dynamic Thickness { get; set; }
        dynamic ThicknessNumberLayers { get; set; }
        dynamic TotalThickness { get; set; }
        dynamic get_ThicknessLayerInfoAngleByIndex(object a0);
        dynamic get_ThicknessLayerInfoMaterialByIndex(object a0);
        dynamic get_ThicknessLayerInfoThicknessByIndex(object a0);
    }

    public partial interface IDSPrototypeAuto
    {
        dynamic BrickIntegrationScheme { get; set; }
        dynamic CommandEditors { get; set; }
        dynamic CoordinateSystemSelection { get; set; }
        dynamic CrossSectionArea { get; set; }
        dynamic GeometryType { get; set; }
        dynamic ID { get; set; }
        dynamic Model2DBehavior { get; set; }
        dynamic ModelType { get; set; }
        dynamic OffsetX { get; set; }
        dynamic Part { get; set; }
        dynamic ShellOffsetType { get; set; }
        dynamic StiffnessBehavior { get; set; }
        dynamic Thickness { get; set; }
        dynamic TopoId { get; set; }
        dynamic TransferId { get; set; }
        dynamic Volume { get; set; }
        dynamic get_UnitTypeByDispid(object a0);
    }

    public partial interface IDSBranchAuto
    {
        dynamic Environment { get; set; }
        dynamic MeshControlGroup { get; set; }
    }

    /// <summary>The tree's root, kept as "tree" in the data model's InternalObject: the branch (analysis) active in the
    /// tree. It imports no source assemblies and finds no objects by id: those calls are not stood in.</summary>
    public class DSTreeRoot : IDSTreeRootAuto
    {
        public dynamic ActiveObjectIDs { get; set; }
        public dynamic FirstActiveBranch { get; set; }
        public dynamic StateEngineObject { get; set; }

        /// <summary>The tree's objects by their id (the host adds those it looks up by id, e.g. remote points).</summary>
        public System.Collections.Generic.Dictionary<uint, object> Objects { get; } = new System.Collections.Generic.Dictionary<uint, object>();

        public dynamic GetObject(object a0)
        {
            object found;
            return Objects.TryGetValue(System.Convert.ToUInt32(a0), out found) ? found : null;
        }

        public dynamic GetImportedSourceAssemblyDisplayNames(object a0)
        {
            throw new System.NotSupportedException("The editor's stand-in imports no source assemblies.");
        }

        public dynamic GetImportedSourceAssemblyInternalNames()
        {
            throw new System.NotSupportedException("The editor's stand-in imports no source assemblies.");
        }
    }

    /// <summary>The mesh controls of a branch: the assembly mesh.</summary>
    public class DSMeshControlGroup : IDSMeshControlGroupAuto
    {
        public dynamic AssemblyMesh { get; set; }
    }

    /// <summary>A branch of the tree (an analysis): its environment.</summary>
    public class DSBranch : IDSBranchAuto
    {
        public dynamic Environment { get; set; }
        public dynamic MeshControlGroup { get; set; }
    }

    public partial interface IDSBodyInteractionAuto
    {
        dynamic ComponentSelection { get; set; }
        dynamic ContactType { get; set; }
        dynamic DecayFrictionConstant { get; set; }
        dynamic DynamicFrictionCoefficient { get; set; }
        dynamic GeometryDefineBy { get; set; }
        dynamic ID { get; set; }
        dynamic StaticFrictionCoefficient { get; set; }
        dynamic Suppressed { get; set; }
    }

    public partial interface IDSBeamConnectionAuto
    {
        dynamic MaterialName { get; set; }
        dynamic MobileAppliedBy { get; set; }
        dynamic MobileCoordinateSystemSelection { get; set; }
        dynamic MobileRemotePointSelection { get; set; }
        dynamic Radius { get; set; }
        dynamic ReferenceAppliedBy { get; set; }
        dynamic ReferenceCoordinateSystemSelection { get; set; }
        dynamic ReferenceRemotePointSelection { get; set; }
        dynamic ScopingType { get; set; }
        dynamic Suppressed { get; set; }
    }

    public partial interface IDSSymmetryGeneralAuto
    {
        dynamic ComponentSelection { get; set; }
        dynamic GeometryDefineBy { get; set; }
        dynamic LocalCoordinates { get; set; }
        dynamic Suppressed { get; set; }
        dynamic SymmetryNormalDirection { get; set; }
        dynamic SymmetryType { get; set; }
    }

    public partial interface IDSSpringAuto
    {
        dynamic CommandEditors { get; set; }
        dynamic MobileAppliedBy { get; set; }
        dynamic MobileCoordinateSystemSelection { get; set; }
        dynamic MobileRemotePointSelection { get; set; }
        dynamic ReferenceAppliedBy { get; set; }
        dynamic ReferenceCoordinateSystemSelection { get; set; }
        dynamic ReferenceRemotePointSelection { get; set; }
        dynamic SpringBehavior { get; set; }
        dynamic SpringLength { get; set; }
        dynamic SpringLongDamping { get; set; }
        dynamic SpringLongStiffness { get; set; }
        dynamic SpringNonlinLongStiffness { get; set; }
        dynamic SpringPreloadType { get; set; }
        dynamic SpringScopingType { get; set; }
        dynamic SpringTorsDamping { get; set; }
        dynamic SpringTorsStiffness { get; set; }
        dynamic SpringType { get; set; }
        dynamic Suppressed { get; set; }
    }

    public partial interface IDSPointMassAuto
    {
        dynamic AppliedBy { get; set; }
        dynamic ComponentSelection { get; set; }
        dynamic CoordinateSystemSelection { get; set; }
        dynamic DistributedMassInputType { get; set; }
        dynamic GeometryDefineBy { get; set; }
        dynamic IsDistributedMassObject { get; set; }
        dynamic Magnitude { get; set; }
        dynamic MassMomentOfInertiaX { get; set; }
        dynamic MassMomentOfInertiaY { get; set; }
        dynamic MassMomentOfInertiaZ { get; set; }
        dynamic MassPerUnitArea { get; set; }
        dynamic RemotePointSelection { get; set; }
        dynamic Suppressed { get; set; }
        dynamic TotalMass { get; set; }
    }

    public partial interface IDSModelAuto
    {
        dynamic ContactGroup { get; set; }
        dynamic PrototypeGroup { get; set; }
    }

    public partial interface IDSLoadAuto
    {
        dynamic ComponentSelection { get; set; }
        dynamic ComponentX { get; set; }
        dynamic ComponentY { get; set; }
        dynamic ComponentZ { get; set; }
        dynamic CoordinateSystemSelection { get; set; }
        dynamic DefineBy { get; set; }
        dynamic DetonationTime { get; set; }
        dynamic FluidDensity { get; set; }
        dynamic GeometryDefineBy { get; set; }
        dynamic InstantBurnEnum { get; set; }
        dynamic LocationX { get; set; }
        dynamic LocationY { get; set; }
        dynamic LocationZ { get; set; }
        dynamic Magnitude { get; set; }
        dynamic MelvirenBCType { get; set; }
        dynamic RemotePointSelection { get; set; }
        dynamic RotationComponentX { get; set; }
        dynamic RotationComponentY { get; set; }
        dynamic RotationComponentZ { get; set; }
        dynamic ScopedType { get; set; }
        dynamic ShellFaceEnum { get; set; }
        dynamic Suppressed { get; set; }
        dynamic get_DataViewType(object a0);
        dynamic get_LoadVariationDataType(object a0);
        dynamic get_UnitTypeByDispid(object a0);
    }

    public partial interface IDSExternalEnhancedModelAuto
    {
        dynamic Suppressed { get; set; }
    }

    public partial interface IDSBodyInteractionGroupAuto
    {
        dynamic Children { get; set; }
    }

    public partial interface IDSAccelerationAuto
    {
        dynamic ComponentX { get; set; }
        dynamic ComponentY { get; set; }
        dynamic ComponentZ { get; set; }
        dynamic CoordinateSystemSelection { get; set; }
        dynamic DefineBy { get; set; }
        dynamic Magnitude { get; set; }
        dynamic Suppressed { get; set; }
        dynamic get_DataViewType(object a0);
        dynamic get_LoadVariation(object a0);
    }

    public partial interface IDSPrototypeGroupAuto
    {
        dynamic Prototypes { get; set; }
    }

    public partial interface IDSContactRegionAuto
    {
        dynamic BondedBreakable { get; set; }
        dynamic BondedMaximumOffset { get; set; }
        dynamic CommandEditors { get; set; }
        dynamic ContactFormulation { get; set; }
        dynamic ContactShellFaceEnum { get; set; }
        dynamic ContactType { get; set; }
        dynamic DecayFrictionConstant { get; set; }
        dynamic DynamicFrictionCoefficient { get; set; }
        dynamic FrictionCoeff { get; set; }
        dynamic GeometryDefineBy { get; set; }
        dynamic NormalForceExponent { get; set; }
        dynamic NormalForceLimit { get; set; }
        dynamic NormalStressExponent { get; set; }
        dynamic NormalStressLimit { get; set; }
        dynamic ShearForceExponent { get; set; }
        dynamic ShearForceLimit { get; set; }
        dynamic ShearStressExponent { get; set; }
        dynamic ShearStressLimit { get; set; }
        dynamic SourceComponentSelection { get; set; }
        dynamic Suppressed { get; set; }
        dynamic SymmetricContact { get; set; }
        dynamic TargetComponentSelection { get; set; }
        dynamic TargetShellFaceEnum { get; set; }
    }

    public partial interface IDSContactGroupAuto
    {
        dynamic Children { get; set; }
    }

    public partial interface IDSAnalysisSettings
    {
        dynamic GetAnalysisSettingsAddIn();
        dynamic EndTime { get; set; }
        dynamic ResultFileName { get; set; }
        dynamic SelectedSolverUnitSystem { get; set; }
    }

    public enum kDispId_Load
    {
        PCOMPX,
        PCOMPY,
        PCOMPZ,
        PMAGNITUDE,
        PROTATIONX,
        PROTATIONY,
        PROTATIONZ,
        kDispId_LoadCompX,
        kDispId_LoadCompY,
        kDispId_LoadCompZ,
        kDispId_LoadFluidDensity,
        kDispId_LoadMag,
        kDispId_LoadRotationCompX,
        kDispId_LoadRotationCompY,
        kDispId_LoadRotationCompZ
    }

    public enum kDispId_ProtoType
    {
        DISPID_CROSS_SECTION_AREA,
        DISPID_ID,
        DISPID_VOLUME
    }

    public partial interface IStateEngineObject
    {
        dynamic get_FindAnswersType(object a0);
        dynamic get_SolutionState(object a0);
    }
}
