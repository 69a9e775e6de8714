using System.Collections.Generic;


using Melmedex.ACT.Core.Math;


using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Core;

using Melmedex.ACT.Common;


using Melmedex.Core.Units;
using Melmedex.ACT.Core.Utilities;

namespace MechanicalTools
{
    /// <summary>
    /// Hides inner symbols and is providing necessary data access solutions.
    /// </summary>
    public interface ISimulationDataAccess
    {
        /// <summary>
        /// Returns the idealization for one body, such as beam, shell or solid, which decides which
        /// section data applies.
        /// </summary>
        IModelIdealization ModelIdealizationByBody(IBaseGeoBody body);


        /// <summary>
        /// Shell sections; each Thickness must be cast according to its SectionType.
        /// </summary>
        IEnumerable<IShellSection> Thicknesses { get; }
        /// <summary>
        /// Thickness data supplied from outside the model, kept apart from Thicknesses.
        /// </summary>
        IEnumerable<IExternalThickness> ExternalThicknesses { get; }

        /// <summary>
        /// Remote points as selection infos; RemotePointById looks one up by its id.
        /// </summary>
        IEnumerable<SelectionInfo> RemotePoints { get; }
        SelectionInfo RemotePointById(int id);

        /// <summary>
        /// Beam connections carry two scopings, so they use the dual-scoped type.
        /// </summary>
        IEnumerable<IDualScopedDataObject> BeamConnections { get; }
        /// <summary>
        /// IBodyInteraction, rigid, couple, no separation constraints.
        /// </summary>
        IEnumerable<ISingleScopedContactDataObject> BodyInteractions { get; }

        /// <summary>
        /// Wrapped Mechanical side boundary conditions, pressure, displacement,
        /// velocity etc under this object.
        /// </summary>
        IEnumerable<IBoundaryLoadDataObject> BoundaryConditions { get; }

        /// <summary>
        /// Contact pairs with source and target scopings.
        /// </summary>
        IEnumerable<IDualScopedContactDataObject> ContactRegions { get; }
        IEnumerable<IInitialConditionDataObject> InitialConditions { get; }
        IEnumerable<IJointDataObject> Joints { get; }

        /// <summary>
        /// Contains all point and ditributed masses.
        /// </summary>
        IEnumerable<IPointMassDataObject> PointMasses { get; }
        /// <summary>
        /// Springs whose stiffness and damping may be tables rather than Quantity values.
        /// </summary>
        IEnumerable<ISpringDataObject> Springs { get; }

        /// <summary>
        /// Contains a list of material objects.
        /// </summary>
        IEnumerable<object> Materials { get; }
        /// <summary>
        /// Symmetry regions with their normal and type.
        /// </summary>
        IEnumerable<ISymmetryDataObject> Symmetries { get; }
        /// <summary>
        /// Result charts returned as a mutable list.
        /// </summary>
        List<IResulChartDataObject> ResulCharts { get; }

        /// <summary>
        /// Returns a list of engineeringdata materials which are referenced by
        /// mechanical body behaviours.
        /// </summary>
        IEnumerable<object> EngineeringDataMaterials { get; }

        /// <summary>
        /// Loads imported from outside the model.
        /// </summary>
        IEnumerable<IExternalLoad> ExternalLoads { get; }
        /// <summary>
        /// Returns the section for a body as object; callers cast it by the body's idealization.
        /// </summary>
        object GetCrossSection(IGeoBody b);

        /// <summary>
        /// Returns bounding box of current assembly. If length unit has not been
        /// set, then it uses meters.
        /// </summary>
        /// <returns>Quantity array</returns>
        Quantity[] BoundingBox { get; }

        /// <summary>
        /// Method form of the assembly bounds, next to the BoundingBox property.
        /// </summary>
        Quantity[] GetAssemblyBoundingBox();

        /// <summary>
        /// Number of analyses in the model.
        /// </summary>
        int AnalysisCount { get; }
        /// <summary>
        /// Sets the meshing physics preference; GetPhysicsMeshingPreference reads the active one.
        /// </summary>
        void SetPhysicsMeshingPreference(MeshPhysics physics);

        /// <summary>
        /// Checks meshing messages and returns active meshing physics preferences.
        /// </summary>
        /// <returns></returns>
        MeshPhysics GetPhysicsMeshingPreference();

        /// <summary>
        /// Rigid-body meshing choice, either dimensionally reduced or full mesh.
        /// </summary>
        MeshRigidBodyBehavior GetMeshRigidBodyBehavior();

        bool BlockMeshing { get; }

        string SolverFilesDirectory { get; }

        /// <summary>
        /// Adds a prestress environment; the mode, time and time-step factor are read through the
        /// getters below.
        /// </summary>
        void AddPrestressEnvironment();
        PrestressModeEnum GetPrestressMode();

        double GetPrestressTimeStepFactor();

        double GetPrestressTime();

        /// <summary>
        /// First linked analysis; GetLinkedAnalysisList returns all of them.
        /// </summary>
        Melmedex.ACT.Interfaces.Analysis.IAnalysis GetLinkedAnalysis();
        List<Melmedex.ACT.Interfaces.Analysis.IAnalysis> GetLinkedAnalysisList();

        /// <summary>
        /// Sets which analysis, by id, supplies initial conditions.
        /// </summary>
        void SetInitialConditionAnalysis(int id);
        bool IsCurrentAnalysis(int envId);
        /// <summary>
        /// Sets the analysis end time; the Resume method reapplies an end time from add-in
        /// settings.
        /// </summary>
        void SetEndTime(double endtime);
        void ResumeAnalysisSettingsAddinEndTime(double endtime);

        void SetAnalysisSettingsUnitSystem(string unitsystem);

        Quantity SolutionUpdateInterval { get; }

        /// <summary>
        /// Single imported ACP model; the list methods return all models, or solid models only.
        /// </summary>
        IAcpImportedModel GetAcpModel();

        List<IAcpImportedModel> GetAcpModels();
        List<IAcpImportedModel> GetAcpSolidModels();
        bool ContainsACPModel();

        bool Is2DAnalysis { get; }

        /// <summary>
        /// Where the solve process runs.
        /// </summary>
        SolveProcessSiteType GetSolveProcessSiteType();

        /// <summary>
        /// Element count for one body.
        /// </summary>
        int GetElementCount(IGeoBody body);
        /// <summary>
        /// Retrieves currently attached command editors.
        /// </summary>
        List<ICommandEditor> CommandEditors { get; }
    }
}
