using System.IO;
using System.Linq;
using MechanicalTools;
using Melmedex.ACT.Common.Geometry;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Tests.P096;
using Xunit;

namespace Melmedex.Tests.P097
{
    /// <summary>097's composite import: the layered sections of a model imported from a composite pre-processor,
    /// read from its ACPCompositeDefinitions.h5 as the LSDYNA solver (096) asks for them when it writes the deck.</summary>
    public class CompositeImportTests
    {
        [Fact]
        public void AnImportedCompositeModelsSectionsLayersAndCoordinateSystemsAreReadFromItsHdf5File()
        {
            // data/ACPCompositeDefinitions.h5 (made with h5py): /composite_cae with the attributes Length_Unit "mm" and
            // Angles "degree"; Meshes/Shell/Element_Labels 101, 102, 103; Layers (Angles 0, 45, 90; Materials "Carbon
            // UD", "Carbon UD", "Resin"; Thicknesses 0.2, 0.3, 0.1); two coordinate systems; Sections/Plies: "Layup"
            // (layered, offset 0.25, elements at 2 and 0 with coordinate systems 1 and 0, layers 0, 1, 2) and "Resin"
            // (homogeneous, material "Resin", the element at 1).
            string file = Path.Combine(Path.GetDirectoryName(typeof(CompositeImportTests).Assembly.Location), "097", "data", "ACPCompositeDefinitions.h5");
            using (var model = new LSDynaModel())
            {
                var imported = new DSExternalEnhancedModel();
                imported.OutputFiles.Add(Path.Combine(model.WorkingDir, "ACPSolidModel.h5"));
                imported.OutputFiles.Add(file);
                model.Model.ImportedCompositeModels.Add(imported);

                var acp = new SimulationDataAccess((IMechanicalExtAPI)model.Application.GetExtensionApi(model.Extension), model.Analysis).GetAcpModels().Single();

                Assert.Equal("mm", acp.LengthUnit);
                Assert.Equal(new[] { "Carbon UD", "Carbon UD", "Resin" }, acp.Materials);
                Assert.Equal(new[] { 0, 1 }, acp.CoordinateSystems.Select(c => c.Id));

                var layup = acp.Sections[0];
                Assert.Equal(new[] { 101, 103 }, layup.Elements);
                Assert.Equal(1, layup.CoordinateSystemIdByElementId(103));
                Assert.Equal(0, layup.CoordinateSystemIdByElementId(101));
                Assert.Equal(0.25, layup.Offset.Value);
                var layers = layup.Layers.ToList();
                Assert.Equal(new[] { 0.2, 0.3, 0.1 }, layers.Select(l => l.Thickness.Value));
                Assert.Equal("mm", layers[1].Thickness.Unit);
                Assert.Equal(45.0, layers[1].Orientation.Value);
                Assert.Equal("degree", layers[1].Orientation.Unit);
                Assert.Equal("Resin", layers[2].Material);

                var resin = acp.Sections[1];
                Assert.Equal("Resin", resin.MaterialDataTransferID);
                Assert.Equal(new[] { 102 }, resin.Elements);
            }
        }

        [Fact]
        public void AnImportedLayupIsWrittenAsTheCompositeShellElementsOfTheDeck()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(CompositeImportTests).Assembly.Location), "097", "data", "ACPCompositeDefinitions.h5");
            using (var model = new LSDynaModel())
            {
                // A sheet body meshed with the file's elements 101 to 103: quadratic triangles side by side at z = 2
                // (corners, then the middles of their edges), which the deck writer files as shells.
                GeoBodyWrapper sheet = ((GeoPartWrapper)model.Geometry.Assemblies[0].Parts[0]).AddBody(5, "Plate", GeoBodyTypeEnum.GeoBodySheet, null);
                sheet.Thickness = 0.6;
                model.Model.Prototypes.Add(new DSPrototype(5) { ShellOffsetType = DSShellOffsetType.DSShellOffsetMid });
                for (int e = 0; e < 3; e++)
                {
                    int n = 101 + 10 * e;
                    double[][] xy = { new[] { e, 0.0 }, new[] { e + 1, 0.0 }, new[] { e, 1.0 }, new[] { e + 0.5, 0 }, new[] { e + 0.5, 0.5 }, new[] { e, 0.5 } };
                    for (int i = 0; i < 6; i++)
                        model.Mesh.AddNode(n + i, xy[i][0], xy[i][1], 2);
                    model.Mesh.AddElement(101 + e, ElementTypeEnum.kTri6, Enumerable.Range(n, 6).ToArray(), 5, sheet);
                }
                var imported = new DSExternalEnhancedModel();
                imported.OutputFiles.Add(Path.Combine(model.WorkingDir, "ACPSolidModel.h5"));
                imported.OutputFiles.Add(file);
                model.Model.ImportedCompositeModels.Add(imported);

                model.Solver.OnBeforeSolve();

                // Each element of the layup is a composite shell: its nodes (a quadratic triangle's corners with the last
                // repeated, then its middles), the section's offset reversed in metres, then its layers two to a line:
                // material, thickness and angle. The angle is the layer's plus that of the element's coordinate system's
                // X axis from the element's first edge: the file's systems (origin, X and Y axes) have X along Y
                // (element 101) and along -X (element 103). No engineering data material has the layers' names: material 0.
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                string[][] cards = deck.Select((line, i) => new { line, i }).Where(l => l.line == "*ELEMENT_SHELL_OFFSET_COMPOSITE")
                    .Select(l => deck.Skip(l.i + 1).TakeWhile(c => !c.StartsWith("*")).Select(c => c.Trim()).ToArray()).ToArray();
                string[] layup101 = cards.Single(c => c[0].StartsWith("101 "));
                Assert.Equal("101 2 101 102 103 103 104 105 106 106", string.Join(" ", layup101[0].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)));
                Assert.Equal("-0.0003", layup101[1]);
                Assert.Equal(new[] { "0", "0.0002", "90.000", "0", "0.0003", "135.000", "0", "0.0001", "180.000" },
                    layup101.Skip(2).SelectMany(l => l.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)));
                string[] layup103 = cards.Single(c => c[0].StartsWith("103 "));
                Assert.Equal(new[] { "180.000", "225.000", "270.000" },
                    layup103.Skip(2).SelectMany(l => l.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)).Where((f, i) => i % 3 == 2));
                // The plain shell card lists none of them.
                int shells = System.Array.IndexOf(deck, "*ELEMENT_SHELL");
                Assert.StartsWith("*", deck[shells + 1]);
            }
        }
    }
}
