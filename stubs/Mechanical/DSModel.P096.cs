// Stand-in of the structural editor's DS object model (see README): the model's tree objects as plain objects
// the host (the example, the tests) fills, read by name the way 097 reads them. Only what 096's jobs read.
using System.Collections.Generic;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;

namespace Melmedex.Common.Interop.DSObjects
{
    /// <summary>The model object of the tree: its prototypes (one a body) and materials. Kept as "model" in the data model's
    /// InternalObject.</summary>
    public class DSModel
    {
        public List<IDSPrototypeAuto> Prototypes { get; } = new List<IDSPrototypeAuto>();

        /// <summary>The engineering data materials of the model.</summary>
        public List<object> Materials { get; } = new List<object>();

        /// <summary>The model's bounding box (xmin, ymin, zmin, xmax, ymax, zmax) in the model's length unit.</summary>
        public double[] BoundingBox { get; set; }
    }

    /// <summary>The environment of an analysis (its InternalObject): the analysis whose results its initial conditions
    /// take (a restart's previous run), the end time of its settings and where it is solved (the number of 097's
    /// SolveProcessSiteType; none is this machine), its id in the tree (the one the GUI filters register) and its result file.</summary>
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
}
