/*
 * Runs the launcher under mono as a separate process with a Contours application. Its Python
 * script builds nodal and elemental contours on a mesh of two quads and a triangle, writes the
 * scene to a file and reads it back, and draws field-engine values through the renderer's
 * consumers, printing one line per surface plot. The constructor lays out the extension and
 * graphics folders that the environment variables point the launcher to, the test matches the
 * printed lines, and Dispose removes the folder. Nodal values are 10 × node id, elemental values
 * are the element id, and field values are 100 × id.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Melmedex.Tests.P086
{
    /// <summary>
    /// Contours on a mesh, as an application of the launcher (076) draws them in scene-graph mode:
    /// a panel with the scene-graph component, its scene's factory, the renderer's consumers of
    /// fields (082) registered in the ACT repository (085), and the scene written to a file and
    /// read back. The graphics library is the stand-in of stubs/GraphicsLibrary.
    /// </summary>
    public class ContoursTests : IDisposable
    {
        /// <summary>
        /// A new folder for each test instance, so runs never share files; the "N" format is 32 hex
        /// digits with no hyphens.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p086c-" + Guid.NewGuid().ToString("N"));

        /// <summary>The application's script: a mesh of two quadrilaterals and a triangle, values on its nodes and elements.</summary>
        private const string Script = @"import clr
clr.AddReference('Melmedex.ACT.SGRenderer')
clr.AddReference('Melviren.SceneGraph')
clr.AddReference('Melmedex.ACT.Core')
clr.AddReference('Melmedex.ACT.Interfaces')
clr.AddReference('Melmedex.ACT.Language')
clr.AddReference('Melmedex.ACT.FieldEngine')
from System import Console, Array, Int32, Int64, UInt64
from System.Collections.Generic import List
from System.IO import Path
from Melmedex.ACT.Core.UI import LayoutDefinition, UIFactories
from Melmedex.ACT.Core.XmlDataModel.UI import Layout, Component
from Melmedex.ACT.Interfaces.UserInterface import ComponentLengthType
from Melmedex.ACT.Interfaces.Mesh import IMeshData
from Melmedex.ACT.Language.Core import Repository
from Melmedex.ACT.FieldEngine.Core import FieldEngine, Model, PropertyInfo
from Melmedex.ACT.FieldEngine.SelectableEntities import MeshNodeSEType, MeshElementSEType
from Melmedex.ACT.FieldEngine.SelectionSets import ArraySelectionSet
from Melmedex.ACT.SGRenderer.GraphicsAPI import GraphicsCollection, MeshTesselator
from Melviren.SceneGraph.Nodes import Group, SceneGraph, SurfacePlot

# Two quadrilaterals side by side (elements 10 and 20) and a triangle on top (element 30).
xyz = {1: (0., 0., 0.), 2: (1., 0., 0.), 3: (2., 0., 0.), 4: (0., 1., 0.), 5: (1., 1., 0.), 6: (2., 1., 0.), 7: (.5, 2., 0.)}

class Mesh(IMeshData):
    Unit = 'mm'
    def NodeXYZById(self, id):
        return Array[float](xyz[id])
    def GetQuad4ExteriorFaces(self, elements):
        elements.Value = Array[Int32]([10, 0, 20, 0])
        return Array[Int32]([1, 2, 5, 4, 2, 3, 6, 5])
    def GetTri3ExteriorFaces(self, elements):
        elements.Value = Array[Int32]([30, 0])
        return Array[Int32]([4, 5, 7])
    def GetTri6ExteriorFaces(self, elements):
        return None
    def GetQuad8ExteriorFaces(self, elements):
        return None

# The mesh's results as a field engine model: property 1 is 100 times the node or element id.
class Results(Model):
    def GetPropertiesForSelectableEntityType(self, type):
        return [PropertyInfo(UInt64(1), 'Result', 'Result.', float, type)]
    def GetPropertyValueForSelectableEntity(self, type, id, property):
        return 100.0 * id

def plots(node):
    found = [node] if isinstance(node, SurfacePlot) else []
    for child in node.Children:
        found += plots(child)
    return found

def show(title, root):
    for plot in plots(root):
        Console.WriteLine('%s %s %s vertices %d indices %s results %s %s' % (title, plot.PolygonType, plot.ResultsMode,
            len(plot.VertexCoordinates) / 3, ' '.join(str(i) for i in plot.PolygonIndices), ' '.join('%g' % r for r in plot.FrontResults), plot.ResultUnit))

def field(type, ids):
    engine = FieldEngine.GetOrCreate()
    selection = ArraySelectionSet[Int64](engine.GetModelByName('Plate'), engine.GetSelectableEntityTypeByType[type](), Array[Int64](ids))
    result = Repository.GetOrCreate().CreateOperatorInstance('Generic.Property')
    result.SetInputValue('Location', selection)
    result.SetInputValue('Property', UInt64(1))
    return result

def consume(scene, action, input, values):
    consumer = Repository.GetOrCreate().CreateActionInstance('Scene.SceneGraph.' + action)
    consumer.SetInputValue('AutoExecute', False)
    consumer.SetInputValue(input, values)
    consumer.Execute()
    show(action, scene.Entities[scene.Entities.Count - 1].RootNode)

class Contours:
    def __init__(self, api, app):
        self.api = api

    def onapplicationstarted(self, app):
        definition = LayoutDefinition()
        definition.Layout = Layout()
        definition.Layout.Name = 'SceneLayout'
        definition.Layout.Components = List[Component]()
        definition.Layout.Components.Add(Component('Scene', 'sceneGraphComponent', ComponentLengthType.Percentage, 100, ComponentLengthType.Percentage, 100))
        UIFactories.RegisterLayoutDefinition(definition)
        panel = app.MainContainer.CreatePanelComponentRenderer('SceneLayout')
        app.MainContainer.ShowPanel(panel)
        component = panel.GetComponent('Scene')
        scene = component.Scene
        mesh = Mesh()

        nodal = scene.Factory3D.CreateNodalContour(mesh, lambda id: 10.0 * id, 'Stress', 'MPa')
        show('nodal', nodal.RootNode)
        Console.WriteLine('range %g %g' % (nodal.ResultRange.Value.Value.Min, nodal.ResultRange.Value.Value.Max))
        show('elemental', scene.Factory3D.CreateElementalContour(mesh, lambda id: float(id), 'Stress', 'MPa').RootNode)
        faces = MeshTesselator(mesh).GetAllFacetTessellations()
        Console.WriteLine('faces %s' % ' '.join('%d' % (f.VertexCoordinates.Count / 3) for f in faces))

        # The scene's entities written to a file and read back into another collection.
        file = Path.Combine(Path.GetTempPath(), 'contours.scene')
        scene.WriteToFile(file)
        copy = GraphicsCollection(component, Group(), SceneGraph())
        copy.ReadFromFile(file)
        show('read back', copy.EntitiesRootNode)

        # The renderer's consumers draw fields of the field engine on the mesh.
        FieldEngine.GetOrCreate().RegisterModel(Results('Plate'))
        component.Model.SetMeshData(mesh)
        consume(scene, 'NodalResult', 'NodalField', field(MeshNodeSEType, [1, 2, 3, 4, 5, 6, 7]))
        consume(scene, 'ElementalResult', 'ElementalField', field(MeshElementSEType, [10, 20, 30]))
        app.Exit()
";

        public ContoursTests()
        {
            // Lies under the userdata folder that MELMEDEX_USERDATA points the launcher to.
            string extensions = Path.Combine(_folder, "userdata", "ACT", "extensions");
            Directory.CreateDirectory(Path.Combine(extensions, "Scene"));
            // The application's name and class must match the Python class Contours and the
            // launcher's "-application Contours" argument.
            File.WriteAllText(Path.Combine(extensions, "Scene.xml"),
                "<extension version=\"1\" minorversion=\"0\" name=\"Scene\" loadAsDefault=\"true\">\n" +
                "  <guid>7b0e5f8a-1c2d-4e3f-8a9b-0c1d2e3f4a5b</guid>\n" +
                "  <script src=\"main.py\" />\n" +
                "  <interface context=\"AppLauncher\" />\n" +
                "  <application name=\"Contours\" version=\"1\" context=\"AppLauncher\" class=\"Contours\" />\n" +
                "</extension>\n");
            // The file name matches the extension's script src.
            File.WriteAllText(Path.Combine(extensions, "Scene", "main.py"), Script);
            // The scene window's graphics folders of an installation (AWP_ROOT).
            Directory.CreateDirectory(Path.Combine(_folder, "awp", "Graphics", "Fonts"));
            Directory.CreateDirectory(Path.Combine(_folder, "awp", "Graphics", "Textures"));
            Directory.CreateDirectory(Path.Combine(_folder, "awp", "Graphics", "DebugControl"));
            File.WriteAllText(Path.Combine(_folder, "awp", "Graphics", "DebugControl", "Graphics.ini"), "");
            // Becomes TMPDIR, so Path.GetTempPath in the script resolves here and contours.scene
            // is written inside the test's folder.
            Directory.CreateDirectory(Path.Combine(_folder, "temp"));
        }

        public void Dispose()
        {
            // Recursive, so the extension, graphics folders and scene file all go.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ContoursOnAMeshAreBuiltFromItsExteriorFacesWrittenReadBackAndDrawnFromFields()
        {
            string launcher = Path.Combine(Path.GetDirectoryName(typeof(ContoursTests).Assembly.Location), "Melmedex.ACT.AppLauncher.exe");
            // The launcher's path is quoted, so a path with spaces stays one argument.
            var start = new ProcessStartInfo("mono", "\"" + launcher + "\" -application Contours")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MELMEDEX_USERDATA"] = Path.Combine(_folder, "userdata");
            start.EnvironmentVariables["AWP_ROOT"] = Path.Combine(_folder, "awp");
            start.EnvironmentVariables["TMPDIR"] = Path.Combine(_folder, "temp");
            string output;
            using (Process process = Process.Start(start))
            {
                // Standard error is read asynchronously while standard output is read to its end,
                // so neither full pipe can block the child; errors are appended to the output the
                // asserts search.
                var error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd() + error.Result;
                // Reached only after the output closes; the 60-second limit fails the test if the
                // launcher keeps running.
                Assert.True(process.WaitForExit(60000), "the launcher did not end");
            }

            // Nodal values: a vertex a node, shared by the faces, values in first-seen order.
            Assert.Contains("nodal Quad4 Nodal vertices 6 indices 0 1 2 3 1 4 5 2 results 10 20 50 40 30 60 MPa", output);
            // Quad faces 1,2,5,4 and 2,3,6,5 first meet nodes in the order 1,2,5,4,3,6. That gives
            // 6 vertices, the indices 0 1 2 3 and 1 4 5 2, and values 10 × id. The triangle 4,5,7
            // gives 40 50 70.
            Assert.Contains("nodal Tri3 Nodal vertices 3 indices 0 1 2 results 40 50 70 MPa", output);
            // The lowest and highest nodal values are 10 × 1 and 10 × 7.
            Assert.Contains("range 10 70", output);
            // Elemental values: one a face, the face's element taken from every other entry.
            Assert.Contains("elemental Quad4 FaceVariable vertices 6 indices 0 1 2 3 1 4 5 2 results 10 20 MPa", output);
            // The face elements arrays [10,0,20,0] and [30,0] yield elements 10, 20 and 30, so the
            // values are 10, 20 and 30.
            Assert.Contains("elemental Tri3 FaceVariable vertices 3 indices 0 1 2 results 30 MPa", output);
            // The printed counts are three vertices for the triangle facet and four for each quad
            // facet.
            Assert.Contains("faces 3 4 4", output);
            // The read-back plots match the nodal quad and elemental triangle lines printed before
            // the scene was written.
            Assert.Contains("read back Quad4 Nodal vertices 6 indices 0 1 2 3 1 4 5 2 results 10 20 50 40 30 60 MPa", output);
            Assert.Contains("read back Tri3 FaceVariable vertices 3 indices 0 1 2 results 30 MPa", output);
            Assert.True(File.Exists(Path.Combine(_folder, "temp", "contours.scene")));
            // The consumers take the values of the field's entities.
            Assert.Contains("NodalResult Quad4 Nodal vertices 6 indices 0 1 2 3 1 4 5 2 results 100 200 500 400 300 600 m", output);
            // Field values are 100 × id: nodes 1,2,5,4,3,6 give 100 200 500 400 300 600, and
            // element 30 gives 3000.
            Assert.Contains("ElementalResult Tri3 FaceVariable vertices 3 indices 0 1 2 results 3000 m", output);
        }
    }
}
