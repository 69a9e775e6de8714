// Stand-in of the structural editor's object model (see README): an analysis of the in-memory model, as the ACT
// interfaces see it: its name, working folder, mesh, geometry, solver and settings by name.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Automation.Mechanical
{
    public partial class Analysis : IAnalysis, IDataObjectContainer
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public string Name { get; set; }
        public int Id { get; set; }
        public string SolverName { get; set; }
        public string WorkingDir { get; set; }
        public IList<double> StepsEndTime { get; set; } = new List<double> { 1.0 };
        public IGeoData GeoData { get; set; }
        public IMeshData MeshData { get; set; }
        public IUserSolver Solver { get; set; }
        public string PhysicsType { get; set; } = "Structural";
        public string AnalysisType { get; set; } = "Transient";
        public List<IUserLoad> Loads { get; } = new List<IUserLoad>();
        public List<IUserResult> Results { get; } = new List<IUserResult>();
        public IList<ISelectionInfo> Components { get; } = new List<ISelectionInfo>();
        public IList<ICoordinateSystem> CoordinateSystems { get; } = new List<ICoordinateSystem>();

        public IList<string> PropertyNames { get { return _properties.Keys.ToList(); } }

        public object PropertyValue(string name)
        {
            object value;
            return _properties.TryGetValue(name, out value) ? value : null;
        }

        public void PropertyValue(string name, object value)
        {
            _properties[name] = value;
        }

        /// <summary>The editor's data objects of the analysis (its settings and the objects under it).</summary>
        public List<IDataObject> Objects { get; } = new List<IDataObject>();

        public IDataObjectCollection DataObjects { get { return new DataObjectCollection(Objects); } }

        public IEnumerable<IUserLoad> LoadObjects { get { return Loads; } }
        public IEnumerable<IUserResult> ResultObjects { get { return Results; } }
        public IEnumerable<IUserObject> UserObjects { get { return Loads.Cast<IUserObject>().Concat(Results); } }

        public ISelectionInfo ComponentById(int id)
        {
            return Components.FirstOrDefault(c => c.Id == id);
        }

        public ICoordinateSystem CoordinateSystemById(int id)
        {
            return CoordinateSystems.FirstOrDefault(c => c.Id == id);
        }

        public string CurrentConsistentUnitFromQuantityName(string quantityName)
        {
            return Melmedex.Core.Units.UnitsManager.GetQuantityUnitForUnitSystem(UnitSystem, quantityName);
        }

        /// <summary>The consistent unit system the analysis is solved in ("SI", "NMM", ...).</summary>
        public string UnitSystem { get; set; } = "SI";

        public IUserLoad CreateLoadObject(string objName) { throw new NotSupportedException("The editor stand-in creates no objects from the analysis: " + objName); }
        public IUserResult CreateResultObject(string objName) { throw new NotSupportedException("The editor stand-in creates no objects from the analysis: " + objName); }
        public IUserLoad CreatePostObject(string objName) { throw new NotSupportedException("The editor stand-in creates no objects from the analysis: " + objName); }
        public IResultReader GetResultsData() { throw new NotSupportedException("The editor's own result reader is not stood in."); }
        public void GenerateMesh() { throw new NotSupportedException("The editor stand-in does not mesh: the host gives the mesh."); }
        public void Solve(bool wait) { throw new NotSupportedException("The editor stand-in solves through the solver's callbacks only."); }
        /// <summary>Writes the input of the analysis's solver to the file, as the editor does: through the solver's callbacks.</summary>
        public void WriteInputFile(string filename) { ((Melmedex.ACT.Mechanical.User.MechanicalUserSolver)Solver).WriteInputFile(filename); }

        public ObjectTypeEnum ObjectType { get { return ObjectTypeEnum.Analysis; } }
        public ObjectLocationEnum ObjectLocation { get { return ObjectLocationEnum.Default; } }
        /// <summary>The data model the analysis is in (set by the host that adds it).</summary>
        public IDataModelObject Parent { get; set; }
        public ObjectLocationEnum[] SupportedLocations { get { return new ObjectLocationEnum[0]; } }
    }

    /// <summary>The data objects of an analysis, by id, name and type.</summary>
    public class DataObjectCollection : IDataObjectCollection
    {
        private readonly List<IDataObject> _objects;

        public DataObjectCollection(List<IDataObject> objects)
        {
            _objects = objects;
        }

        public IDataObject GetById(int id) { return _objects.FirstOrDefault(o => o.Id == id); }
        public IDataObject GetByName(string name) { return _objects.FirstOrDefault(o => o.Name == name); }
        public IEnumerator<IDataObject> GetEnumerator() { return _objects.GetEnumerator(); }
        public IList<int> Ids { get { return _objects.Select(o => o.Id).ToList(); } }
        public IList<IDataObject> List { get { return _objects.ToList(); } }
        public IList<string> Names { get { return _objects.Select(o => o.Name).ToList(); } }
        public IList<string> NamesByType(string dataType) { return _objects.Where(o => o.Type == dataType).Select(o => o.Name).ToList(); }
    }
}
