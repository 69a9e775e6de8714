using System;
using System.IO;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Common.Geometry;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Common.Interop.DSWBApplet;
using Melmedex.Common.Interop.WBUnitTypes;

namespace Melmedex.Tests.P096
{
    /// <summary>
    /// The structural editor with the LSDYNA extension loaded through the ACT core and an explicit analysis of a
    /// small model (one tetrahedron) solved by its solver, as the editor joins them. Each test has its own folder.
    /// </summary>
    internal sealed class LSDynaModel : IDisposable
    {
        // The solver sets the editor's user unit system (the process's) to the one it writes the deck in.
        private readonly string _userUnitSystem = Melmedex.Core.Units.UnitsManager.UserUnitSystem;

        public LSDynaModel()
        {
            WorkingDir = Path.Combine(Path.GetTempPath(), "lsdyna096_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(WorkingDir);

            // One quadratic tetrahedron: its four corners, then the middles of its edges 1-2, 2-3, 3-1, 1-4, 2-4, 3-4.
            Mesh = new MeshWrapper();
            double[][] nodes =
            {
                new[] { 0.0, 0, 0 }, new[] { 1.0, 0, 0 }, new[] { 0.0, 1, 0 }, new[] { 0.0, 0, 1 },
                new[] { 0.5, 0, 0 }, new[] { 0.5, 0.5, 0 }, new[] { 0.0, 0.5, 0 },
                new[] { 0.0, 0, 0.5 }, new[] { 0.5, 0, 0.5 }, new[] { 0.0, 0.5, 0.5 },
            };
            for (int i = 0; i < nodes.Length; i++)
                Mesh.AddNode(i + 1, nodes[i][0], nodes[i][1], nodes[i][2]);

            Geometry = new GeoDataWrapper();
            var assembly = new GeoAssemblyWrapper { Name = "Model" };
            var part = new GeoPartWrapper { Id = 2, Name = "Block", GeoData = Geometry };
            assembly.Parts.Add(part);
            Geometry.Assemblies.Add(assembly);
            Body = part.AddBody(1, "Block", GeoBodyTypeEnum.GeoBodySolid, null);
            Mesh.AddElement(1, ElementTypeEnum.kTet10, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, 1, Body);

            // The editor's working folders end with a separator.
            // The editor looks at a running solve every second (the solution information's update interval).
            Analysis = new Analysis
            {
                Name = "Explicit Dynamics", Id = 1, SolverName = "LSDYNA", WorkingDir = WorkingDir + Path.DirectorySeparatorChar, MeshData = Mesh, GeoData = Geometry,
                InternalObject = new DSEnvironment { ID = 1, SolutionUpdateInterval = 1 },
            };
            DataModel = new MechanicalDataModel();
            DataModel.Meshes["Global"] = Mesh;
            DataModel.GeoData = Geometry;
            Model = new DSModel { BoundingBox = new[] { 0.0, 0, 0, 1, 1, 1 } };
            Model.Prototypes.Add(new DSPrototype(Body.Id));
            DataModel.InternalObject["model"] = Model;
            DataModel.InternalObject["ds"] = new DSApplication(WBUnitSystemType.W_SI_M_KG_s_UST);
            DataModel.AnalysisList.Add(Analysis);

            string extensions = Path.Combine(Path.GetDirectoryName(typeof(LSDynaModel).Assembly.Location), "extensions096");
            Application = MechanicalApplicationAPI.Start(DataModel, extensions);
            Extension = Application.Extension("LSDYNA");
            Solver = Application.AddSolver(Extension, "LSDYNA", Analysis);
        }

        public string WorkingDir { get; private set; }
        public MeshWrapper Mesh { get; private set; }
        public GeoDataWrapper Geometry { get; private set; }
        public GeoBodyWrapper Body { get; private set; }
        public DSModel Model { get; private set; }
        public Analysis Analysis { get; private set; }
        public MechanicalDataModel DataModel { get; private set; }
        public MechanicalApplicationAPI Application { get; private set; }
        public Extension Extension { get; private set; }
        public SimSolver Solver { get; private set; }

        public void Dispose()
        {
            Melmedex.Core.Units.UnitsManager.SetUserUnitSystem(_userUnitSystem);
            Directory.Delete(WorkingDir, true);
        }
    }
}
