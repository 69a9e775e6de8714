using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Core.Units;

namespace MechanicalTools
{
    /// <summary>
    /// The model objects of one analysis, as a solver writer reads them: the host's tree objects of the model
    /// ("model" in the data model's internal objects) and of the analysis' environment, each wrapped.
    /// </summary>
    public class SimulationDataAccess : ISimulationDataAccess
    {
        private readonly MechanicalExtensionAPI _main;
        private readonly IAnalysis _analysis;

        public SimulationDataAccess(IMechanicalExtAPI main, IAnalysis analysis)
        {
            _main = main as MechanicalExtensionAPI;
            _analysis = analysis;
        }

        /// <summary>True while the analysis' solution is being solved.</summary>
        public static bool IsAnalysisSolving(IAnalysis analysis, IMechanicalExtAPI main)
        {
            object environment = Property(analysis, "InternalObject");
            return environment != null && Convert.ToBoolean(Property(environment, "IsSolving") ?? false);
        }

        /// <summary>True once the host's model is there to be read.</summary>
        public static bool MechanicalIsReady(IMechanicalExtAPI main)
        {
            var dataModel = main == null ? null : main.DataModel as MechanicalDataModel;
            return dataModel != null && dataModel.InternalObject.ContainsKey("model");
        }

        private object Model
        {
            get
            {
                var dataModel = _main.DataModel as MechanicalDataModel;
                object model;
                return dataModel != null && dataModel.InternalObject.TryGetValue("model", out model) ? model : null;
            }
        }

        private object Environment
        {
            get { return Property(_analysis, "InternalObject"); }
        }

        /// <summary>A named property of a tree object; null where the object has none.</summary>
        private static object Property(object owner, string name)
        {
            if (owner == null)
                return null;
            var property = owner.GetType().GetProperty(name);
            return property == null ? null : property.GetValue(owner, null);
        }

        /// <summary>The objects of a named collection of a tree object (none where it has no such collection).</summary>
        private static IEnumerable<object> Items(object owner, string name)
        {
            var collection = Property(owner, name) as IEnumerable;
            return collection == null ? Enumerable.Empty<object>() : collection.Cast<object>().ToList();
        }

        public IModelIdealization ModelIdealizationByBody(IBaseGeoBody body)
        {
            var prototype = Items(Model, "Prototypes").OfType<IDSPrototypeAuto>()
                .FirstOrDefault(p => Convert.ToInt32(Property(p, "ID")) == body.Id);
            return prototype == null ? null : new PrototypeWrapper(_main, prototype);
        }

        public IEnumerable<IShellSection> Thicknesses
        {
            get
            {
                return Items(Model, "Thicknesses").Select(t => Convert.ToBoolean(Property(t, "IsComposite") ?? false)
                    ? (IShellSection)new CompositeThicknessWrapper(_main, t)
                    : new SimpleThicknessWrapper(_main, t)).ToList();
            }
        }

        public IEnumerable<IExternalThickness> ExternalThicknesses
        {
            get { return Items(Model, "ExternalThicknesses").Select(t => (IExternalThickness)new ExternalThicknessWrapper(_main, t)).ToList(); }
        }

        public IEnumerable<SelectionInfo> RemotePoints
        {
            get { return Items(Model, "RemotePoints").Select(r => (SelectionInfo)new RemotePoint(_main, Convert.ToInt32(Property(r, "ID")))).ToList(); }
        }

        public SelectionInfo RemotePointById(int id)
        {
            return RemotePoints.FirstOrDefault(r => r.Id == id);
        }

        public IEnumerable<IDualScopedDataObject> BeamConnections
        {
            get { return Items(Model, "BeamConnections").Select(b => (IDualScopedDataObject)new BeamConnectionWrapper(_main, b)).ToList(); }
        }

        public IEnumerable<ISingleScopedContactDataObject> BodyInteractions
        {
            get { return Items(Model, "BodyInteractions").Select(b => (ISingleScopedContactDataObject)new BodyInteractionWrapper(_main, b)).ToList(); }
        }

        /// <summary>The environment's loads and supports; accelerations are wrapped as such.</summary>
        public IEnumerable<IBoundaryLoadDataObject> BoundaryConditions
        {
            get
            {
                return Items(Environment, "Loads").Select(l => l is IDSAccelerationAuto
                    ? (IBoundaryLoadDataObject)new AccelerationWrapper(_main, l)
                    : new BoundaryLoadWrapper(_main, l)).ToList();
            }
        }

        public IEnumerable<IDualScopedContactDataObject> ContactRegions
        {
            get { return Items(Model, "ContactRegions").Select(c => (IDualScopedContactDataObject)new ContactWrapper(_main, c)).ToList(); }
        }

        public IEnumerable<IInitialConditionDataObject> InitialConditions
        {
            get { return Items(Environment, "InitialConditions").OfType<IInitialConditionDataObject>().ToList(); }
        }

        public IEnumerable<IJointDataObject> Joints
        {
            get { return Items(Model, "Joints").OfType<IJointDataObject>().ToList(); }
        }

        public IEnumerable<IPointMassDataObject> PointMasses
        {
            get { return Items(Model, "PointMasses").Select(p => (IPointMassDataObject)new PointMassWrapper(_main, p)).ToList(); }
        }

        public IEnumerable<ISpringDataObject> Springs
        {
            get { return Items(Model, "Springs").Select(s => (ISpringDataObject)new SpringWrapper(_main, s)).ToList(); }
        }

        public IEnumerable<object> Materials
        {
            get { return Items(Model, "Materials"); }
        }

        public IEnumerable<ISymmetryDataObject> Symmetries
        {
            get { return Items(Model, "Symmetries").Select(s => (ISymmetryDataObject)new SymmetryWrapper(_main, s)).ToList(); }
        }

        public List<IResulChartDataObject> ResulCharts
        {
            get { return Items(Environment, "ResultCharts").Select(c => (IResulChartDataObject)new Melmedex.OBRITEC.Mechanical.ResultChartWrapper(_main, c)).ToList(); }
        }

        public IEnumerable<object> EngineeringDataMaterials
        {
            get { return Items(Model, "EngineeringDataMaterials"); }
        }

        public IEnumerable<IExternalLoad> ExternalLoads
        {
            get { return Items(Environment, "ExternalLoads").Select(l => (IExternalLoad)new ExternalLoadWrapper(_main, l)).ToList(); }
        }

        public object GetCrossSection(IGeoBody b)
        {
            var prototype = ModelIdealizationByBody(b) as PrototypeWrapper;
            return prototype == null ? null : Property(Items(Model, "Prototypes").FirstOrDefault(p => Convert.ToInt32(Property(p, "ID")) == b.Id), "CrossSection");
        }

        /// <summary>The model's bounding box (xmin, ymin, zmin, xmax, ymax, zmax) in the consistent length unit.</summary>
        public Quantity[] BoundingBox
        {
            get { return GetAssemblyBoundingBox(); }
        }

        public Quantity[] GetAssemblyBoundingBox()
        {
            var box = Property(Model, "BoundingBox") as double[];
            string unit = UnitsLayer.CurrentConsistentUnitString(_main, Melmedex.Common.Interop.WBUnitTypes.WBUnitCategoryType.Length);
            return box == null ? new Quantity[0] : box.Select(v => new Quantity(v, unit)).ToArray();
        }

        public int AnalysisCount
        {
            get { return _main.DataModel.AnalysisList.Count; }
        }

        public void SetPhysicsMeshingPreference(MeshPhysics physics)
        {
            SetProperty(Model, "MeshPhysics", physics);
        }

        public MeshPhysics GetPhysicsMeshingPreference()
        {
            object value = Property(Model, "MeshPhysics");
            return value == null ? MeshPhysics.Mechanical : (MeshPhysics)value;
        }

        public MeshRigidBodyBehavior GetMeshRigidBodyBehavior()
        {
            object value = Property(Model, "RigidBodyBehavior");
            return value == null ? MeshRigidBodyBehavior.DimensionallyReduced : (MeshRigidBodyBehavior)value;
        }

        public bool BlockMeshing
        {
            get { return Convert.ToBoolean(Property(Model, "BlockMeshing") ?? false); }
        }

        /// <summary>The analysis' working directory, where the solver files go.</summary>
        public string SolverFilesDirectory
        {
            get { return _analysis.WorkingDir; }
        }

        public void AddPrestressEnvironment()
        {
            SetProperty(Environment, "Prestress", true);
        }

        public PrestressModeEnum GetPrestressMode()
        {
            object value = Property(Environment, "PrestressMode");
            return value == null ? PrestressModeEnum.None : (PrestressModeEnum)value;
        }

        public double GetPrestressTimeStepFactor()
        {
            return Convert.ToDouble(Property(Environment, "PrestressTimeStepFactor") ?? 1.0);
        }

        public double GetPrestressTime()
        {
            return Convert.ToDouble(Property(Environment, "PrestressTime") ?? 0.0);
        }

        /// <summary>The analysis this one takes its initial conditions from; null when there is none.</summary>
        public IAnalysis GetLinkedAnalysis()
        {
            return GetLinkedAnalysisList().FirstOrDefault();
        }

        public List<IAnalysis> GetLinkedAnalysisList()
        {
            object id = Property(Environment, "InitialConditionAnalysisId");
            if (id == null)
                return new List<IAnalysis>();
            return _main.DataModel.AnalysisList.Where(a => a.Id == Convert.ToInt32(id)).ToList();
        }

        public void SetInitialConditionAnalysis(int id)
        {
            SetProperty(Environment, "InitialConditionAnalysisId", id);
        }

        public bool IsCurrentAnalysis(int envId)
        {
            return _analysis != null && _analysis.Id == envId;
        }

        public void SetEndTime(double endtime)
        {
            SetProperty(Environment, "EndTime", endtime);
        }

        public void ResumeAnalysisSettingsAddinEndTime(double endtime)
        {
            SetEndTime(endtime);
        }

        public void SetAnalysisSettingsUnitSystem(string unitsystem)
        {
            SetProperty(Environment, "UnitSystem", unitsystem);
        }

        public Quantity SolutionUpdateInterval
        {
            get { return new Quantity(Convert.ToDouble(Property(Environment, "SolutionUpdateInterval") ?? 2.5), "s"); }
        }

        public IAcpImportedModel GetAcpModel()
        {
            return GetAcpModels().FirstOrDefault();
        }

        public List<IAcpImportedModel> GetAcpModels()
        {
            return Items(Model, "ImportedCompositeModels").Select(m => (IAcpImportedModel)new AcpImportedModelWrapper(_main, m)).ToList();
        }

        public List<IAcpImportedModel> GetAcpSolidModels()
        {
            return Items(Model, "ImportedSolidCompositeModels").Select(m => (IAcpImportedModel)new AcpImportedModelWrapper(_main, m, true)).ToList();
        }

        public bool ContainsACPModel()
        {
            return GetAcpModels().Count > 0 || GetAcpSolidModels().Count > 0;
        }

        public bool Is2DAnalysis
        {
            get { return Convert.ToBoolean(Property(Model, "Is2D") ?? false); }
        }

        public SolveProcessSiteType GetSolveProcessSiteType()
        {
            object value = Property(Environment, "SolveProcessSite");
            return value == null ? SolveProcessSiteType.SolveOnLocalMachine : (SolveProcessSiteType)value;
        }

        /// <summary>The number of elements of the body's mesh.</summary>
        public int GetElementCount(IGeoBody body)
        {
            var mesh = _analysis.MeshData;
            var region = mesh == null ? null : mesh.MeshRegionById(body.Id);
            return region == null ? 0 : region.ElementCount;
        }

        public List<ICommandEditor> CommandEditors
        {
            get { return Items(Environment, "CommandEditors").Select(c => (ICommandEditor)new CommandEditorWrapper(_main, c)).ToList(); }
        }

        private static void SetProperty(object owner, string name, object value)
        {
            var property = owner == null ? null : owner.GetType().GetProperty(name);
            if (property != null && property.CanWrite)
                property.SetValue(owner, value, null);
        }
    }
}
