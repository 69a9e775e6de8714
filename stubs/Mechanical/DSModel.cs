// Stand-in of the structural editor's DS object model (see README): the model's tree objects as plain objects
// the host (the example, the tests) fills, read by name the way 097 reads them. Only what 096's jobs read.
using System.Collections.Generic;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;

namespace Melmedex.Common.Interop.DSObjects
{
    /// <summary>The model object of the tree: its prototypes (one a body), materials, remote points and springs. Kept as
    /// "model" in the data model's InternalObject.</summary>
    public class DSModel
    {
        public List<IDSPrototypeAuto> Prototypes { get; } = new List<IDSPrototypeAuto>();

        /// <summary>The remote points of the model (each also in the tree's objects by its id).</summary>
        public List<DSRemotePoint> RemotePoints { get; } = new List<DSRemotePoint>();

        /// <summary>The springs of the model's connections.</summary>
        public List<DSSpring> Springs { get; } = new List<DSSpring>();

        /// <summary>The engineering data materials of the model.</summary>
        public List<object> Materials { get; } = new List<object>();

        /// <summary>The layered section models imported from a composite pre-processor (DSExternalEnhancedModel).</summary>
        public List<object> ImportedCompositeModels { get; } = new List<object>();

        /// <summary>The model's bounding box (xmin, ymin, zmin, xmax, ymax, zmax) in the model's length unit.</summary>
        public double[] BoundingBox { get; set; }
    }

    /// <summary>An imported layered section model: the files its upstream system handed on (one its composite
    /// definitions, ACPCompositeDefinitions.h5), given as a 1-based string collection.</summary>
    public class DSExternalEnhancedModel : IDSExternalEnhancedModelAuto, IDSExternalEnhancedModel
    {
        public List<string> OutputFiles { get; } = new List<string>();

        public dynamic Suppressed { get; set; } = false;

        public dynamic getOutputFiles<T0>(ref T0 a0)
        {
            a0 = (T0)(object)new Melmedex.Common.Interop.MelvirenCoreObjects.MelvirenBSTRColl(OutputFiles);
            return null;
        }
    }

    /// <summary>The environment of an analysis (its InternalObject): the analysis whose results its initial conditions
    /// take (a restart's previous run), the end time of its settings and where it is solved (the number of 097's
    /// SolveProcessSiteType; none is this machine), its id in the tree (the one the GUI filters register), its result file
    /// and its solution information (the interval between looks at a solve, the result charts (trackers)).</summary>
    public class DSEnvironment : IDSEnvironmentAuto
    {
        public dynamic ID { get; set; }
        public dynamic AnswerSet { get; set; }
        public dynamic AnalysisSettings { get; set; }
        public dynamic Parent { get; set; }
        public object InitialConditionAnalysisId { get; set; }
        public double EndTime { get; set; }
        public object SolveProcessSite { get; set; }

        /// <summary>The result file the editor reads the analysis's results from (one read by hand).</summary>
        public string ResultFile { get; set; }

        /// <summary>The seconds between two looks of the editor at a running solve (its solution information's update
        /// interval).</summary>
        public double SolutionUpdateInterval { get; set; } = 2.5;

        /// <summary>The result charts the user inserted under the analysis's solution information.</summary>
        public List<object> ResultCharts { get; } = new List<object>();
    }

    /// <summary>A result chart (tracker) of the solution information: the result it follows and where (no geometry: the
    /// whole model).</summary>
    public class DSResultChart : IDSResultChartAuto
    {
        public int ID { get; set; }
        public dynamic ResultChartType { get; set; }
        public bool Suppressed { get; set; }
        public dynamic BeamConnectionSelection { get; set; }
        public dynamic BoundaryConditionSelection { get; set; }
        public dynamic ComponentSelection { get; set; }
        public dynamic ContactRegionID { get; set; }
        public dynamic ContactSide { get; set; }
        public dynamic GeometryDefineBy { get; set; }
        public dynamic LocationCoordinateSystem { get; set; }
        public dynamic LocationMethod { get; set; }
        public dynamic NormalOrientation { get; set; }
        public dynamic RemotePointSelection { get; set; }
        public dynamic ScopedType { get; set; }
        public dynamic ShearOrientation { get; set; }
        public dynamic SpringConnectionSelection { get; set; }
        public dynamic UseCNDFileForContactTracker { get; set; }
    }

    /// <summary>A collection of tree objects, indexed from 1 as the editor's collections are.</summary>
    public class DSCollection : List<object>, IDSCollectionAuto
    {
        object IDSCollectionAuto.this[int index]
        {
            get { return this[index - 1]; }
        }
    }

    /// <summary>A commands object of the tree: keyword text the user typed under a body (in its prototype's CommandEditors).</summary>
    public class DSCommandEditor : IDSCommandEditorAuto
    {
        public dynamic Suppressed { get; set; } = false;
        public dynamic Text { get; set; }
    }

    /// <summary>The prototype of a body: how it is idealized (stiffness, geometry type, thickness, ...).</summary>
    public class DSPrototype : IDSPrototypeAuto, IDSPrototype
    {
        public DSPrototype(int id)
        {
            ID = id;
            TopoId = id;
            StiffnessBehavior = DSStiffnessBehavior.DSSTIFFBEH_FLEXIBLE;
            GeometryType = DSGeometryType.DSGT_SOLID;
            BrickIntegrationScheme = DSBrickIntegrationScheme.DSBIS_REDUCED_INT;
            CoordinateSystemSelection = 0;
            Thickness = 0.0;
            OffsetX = 0.0;
            CommandEditors = new DSCollection();
        }

        public dynamic BrickIntegrationScheme { get; set; }
        public dynamic CommandEditors { get; set; }
        public dynamic CoordinateSystemSelection { get; set; }
        public dynamic CrossSectionArea { get; set; }
        public dynamic GeometryType { get; set; }
        public dynamic ID { get; set; }
        public dynamic Model2DBehavior { get; set; }
        public dynamic ModelType { get; set; }
        public dynamic OffsetX { get; set; }
        public dynamic Part { get; set; }
        public dynamic ShellOffsetType { get; set; }
        public dynamic StiffnessBehavior { get; set; }
        public dynamic Thickness { get; set; }
        public dynamic TopoId { get; set; }
        public dynamic TransferId { get; set; }
        public dynamic Volume { get; set; }

        /// <summary>The reference frame of the body (Lagrangian unless set).</summary>
        public DSReferenceFrameType ReferenceFrame { get; set; } = DSReferenceFrameType.DSRefFrameLagrangian;

        public dynamic get_UnitTypeByDispid(object a0)
        {
            throw new System.NotSupportedException("The prototype stand-in has no unit types by dispatch id.");
        }

        public dynamic getReferenceFrame<T0>(ref T0 a0)
        {
            a0 = (T0)(object)ReferenceFrame;
            return 0;
        }

        /// <summary>The body has no beam cross section: the type given stays as it is (none).</summary>
        public dynamic getBeamSolverCrossSectionType<T0>(ref T0 a0)
        {
            return 0;
        }
    }

    /// <summary>A remote point: its location (in the editor's unit system), the geometry it is scoped to (its references;
    /// none for a point on nothing) and the reference of the node the editor's independent mesh has for it.</summary>
    public class DSRemotePoint : IDSRemotePointAuto, IDSRemotePoint, IDSAttached
    {
        public DSRemotePoint(int id)
        {
            ID = id;
            Name = "Remote Point";
            LocationX = 0.0; LocationY = 0.0; LocationZ = 0.0;
            ComponentXActiveOrInactive = DOFActiveOrInactive.DOFActive;
            ComponentYActiveOrInactive = DOFActiveOrInactive.DOFActive;
            ComponentZActiveOrInactive = DOFActiveOrInactive.DOFActive;
            RotationXActiveOrInactive = DOFActiveOrInactive.DOFActive;
            RotationYActiveOrInactive = DOFActiveOrInactive.DOFActive;
            RotationZActiveOrInactive = DOFActiveOrInactive.DOFActive;
            CoordinateSystemSelection = 0;
            GloballyAvailable = false;
            PinballSize = 0.0;
            State = eObjectState.OS_NOT_SOLVED_N_TO_DATE;
        }

        public dynamic ID { get; set; }
        public dynamic ComponentXActiveOrInactive { get; set; }
        public dynamic ComponentYActiveOrInactive { get; set; }
        public dynamic ComponentZActiveOrInactive { get; set; }
        public dynamic CoordinateSystemSelection { get; set; }
        public dynamic GloballyAvailable { get; set; }
        public dynamic LocationX { get; set; }
        public dynamic LocationY { get; set; }
        public dynamic LocationZ { get; set; }
        public dynamic Name { get; set; }
        public dynamic PinballSize { get; set; }
        public dynamic RotationXActiveOrInactive { get; set; }
        public dynamic RotationYActiveOrInactive { get; set; }
        public dynamic RotationZActiveOrInactive { get; set; }
        public dynamic State { get; set; }

        /// <summary>The ids of the geometry (bodies, faces, ...) the point is scoped to.</summary>
        public List<int> GeometryIds { get; } = new List<int>();

        /// <summary>The reference of the point's node in the editor's independent mesh.</summary>
        public uint MeshNodeReferenceId { get; set; }

        public dynamic getMeshNodeReferenceID<T0>(ref T0 a0)
        {
            a0 = (T0)(object)MeshNodeReferenceId;
            return 0;
        }

        /// <summary>The point is not used to scope its objects directly to its nodes.</summary>
        public dynamic isUsedForDirectScoping<T0>(ref T0 a0)
        {
            a0 = (T0)(object)(sbyte)0;
            return 0;
        }

        public dynamic GetReferences(object a0, object a1)
        {
            return new DSReferences(GeometryIds);
        }

        /// <summary>The point is attached to geometry (the type given stays as it is).</summary>
        public dynamic getAttachmentType<T1>(object a0, ref T1 a1)
        {
            return 0;
        }
    }

    /// <summary>The geometry references of an attached object, indexed from 1 as the editor's collections are.</summary>
    public class DSReferences
    {
        private readonly List<int> _ids;

        public DSReferences(List<int> ids)
        {
            _ids = ids;
        }

        public int Count
        {
            get { return _ids.Count; }
        }

        public DSReference this[uint index]
        {
            get { return new DSReference { GeomReferenceId = _ids[(int)index - 1] }; }
        }
    }

    public class DSReference
    {
        public int GeomReferenceId { get; set; }
    }

    /// <summary>A spring between two remote points (the ids of the tree's remote points at its reference and mobile
    /// ends): its type and behaviour (097's SpringTypeEnum/SpringBehaviorEnum), stiffness, damping and free length in
    /// the editor's unit system. "valid" as its state is an active spring.</summary>
    public class DSSpring : IDSSpringAuto
    {
        public DSSpring(int id)
        {
            ID = id;
            Name = "Spring";
            State = "valid";
            Suppressed = false;
            CommandEditors = new DSCollection();
            ReferenceAppliedBy = DSRemoteApplicationType.Remote;
            MobileAppliedBy = DSRemoteApplicationType.Remote;
            ReferenceCoordinateSystemSelection = 0;
            MobileCoordinateSystemSelection = 0;
            SpringLength = 0.0;
            SpringLongStiffness = 0.0;
            SpringLongDamping = 0.0;
            SpringTorsStiffness = 0.0;
            SpringTorsDamping = 0.0;
        }

        public dynamic ID { get; set; }
        public dynamic Name { get; set; }
        public dynamic State { get; set; }
        public dynamic CommandEditors { get; set; }
        public dynamic MobileAppliedBy { get; set; }
        public dynamic MobileCoordinateSystemSelection { get; set; }
        public dynamic MobileRemotePointSelection { get; set; }
        public dynamic ReferenceAppliedBy { get; set; }
        public dynamic ReferenceCoordinateSystemSelection { get; set; }
        public dynamic ReferenceRemotePointSelection { get; set; }
        public dynamic SpringBehavior { get; set; }
        public dynamic SpringLength { get; set; }
        public dynamic SpringLongDamping { get; set; }
        public dynamic SpringLongStiffness { get; set; }
        public dynamic SpringNonlinLongStiffness { get; set; }
        public dynamic SpringPreloadType { get; set; }
        public dynamic SpringScopingType { get; set; }
        public dynamic SpringTorsDamping { get; set; }
        public dynamic SpringTorsStiffness { get; set; }
        public dynamic SpringType { get; set; }
        public dynamic Suppressed { get; set; }
    }
}
