// Stand-in of the external Meshing editor program: the scripts the IC Engine add-in (050) sends it, run with Jint
// behind the licence check of RunScript. A script sees WB.AppletList.Applet("DSApplet").App.Script.wbAddinScriptObject;
// each query writes what the open model holds to the file the add-in reads back. The model's mesh is the FLUENT mesh
// file its database names (mesh=<file>), its named selections are "selection.<name>=volume|surface" lines, and the
// quality figure the editor measured is its "skewness" line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Jint;

namespace Melmedex.MeshingStandIn
{
    public partial class MeshingEditor
    {
        private readonly Dictionary<string, string> sessionVariables = new Dictionary<string, string>();

        /// <summary>Runs a JavaScript text on the open model (what RunScript does with a licence).</summary>
        public string RunLicensedScript(string script)
        {
            RequireDatabase();
            var engine = new Engine();
            engine.SetValue("WB", new Workbench { AppletList = new AppletList { App = new Application { Script = new ScriptObjects { wbAddinScriptObject = new IcEngineScripts(this) } } } });
            engine.Execute(script);
            return string.Empty;
        }

        public class Workbench { public AppletList AppletList; }

        public class AppletList
        {
            public Application App;
            public AppletList Applet(string name) { return this; }
        }

        public class Application { public ScriptObjects Script; }

        public class ScriptObjects { public IcEngineScripts wbAddinScriptObject; }

        /// <summary>The IC engine script object: mesh state, details, named selections, the mesh file and the panel's settings.</summary>
        public class IcEngineScripts
        {
            private readonly MeshingEditor editor;

            public IcEngineScripts(MeshingEditor editor) { this.editor = editor; }

            private string Value(string key)
            {
                string value;
                return editor.values.TryGetValue(key, out value) ? value : string.Empty;
            }

            private static void Write(string path, IEnumerable<string> lines)
            {
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                File.WriteAllLines(path, lines);
            }

            private string MeshFile()
            {
                string mesh = Value("mesh");
                if (mesh.Length == 0 || !File.Exists(mesh))
                    throw new InvalidOperationException("The model has no mesh.");
                return mesh;
            }

            public void getMeshState(string path)
            {
                Write(path, new[] { "MeshStatus", editor.values.ContainsKey("mesh") ? "Updated" : "NotUpdated" });
            }

            /// <summary>The skewness measured and the cell count the mesh file declares ("(12 (0 first last ...", hexadecimal).</summary>
            public void getMeshDetails(string path)
            {
                long cells = 0;
                foreach (Match m in Regex.Matches(File.ReadAllText(MeshFile()), @"\(12\s+\(0\s+([0-9a-fA-F]+)\s+([0-9a-fA-F]+)"))
                    cells += long.Parse(m.Groups[2].Value, NumberStyles.HexNumber) - long.Parse(m.Groups[1].Value, NumberStyles.HexNumber) + 1;
                string skewness = Value("skewness");
                Write(path, new[] { "MeshData", skewness.Length == 0 ? "0" : skewness, cells.ToString(CultureInfo.InvariantCulture) });
            }

            /// <summary>The count of the named selections of that kind (ns_volume, ns_surface, ns_all), then their names.</summary>
            public void getNSList(string kind, string path)
            {
                List<string> names = editor.values
                    .Where(v => v.Key.StartsWith("selection.", StringComparison.Ordinal))
                    .Where(v => kind == "ns_all" || "ns_" + v.Value == kind)
                    .Select(v => v.Key.Substring("selection.".Length)).ToList();
                Write(path, new[] { names.Count.ToString(CultureInfo.InvariantCulture) }.Concat(names));
            }

            public void ExportMSHFile(string path)
            {
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                File.Copy(MeshFile(), path, true);
            }

            public void ICEngineSetupMesh(string panelValues, string autoSetup)
            {
                ICEngineSetupMesh(panelValues, autoSetup, Value("icengine.meshsettings"));
            }

            /// <summary>Sets the IC engine mesh panel's values and the mesh settings they come with.</summary>
            public void ICEngineSetupMesh(string panelValues, string autoSetup, string meshSettings)
            {
                editor.values["icengine.panel"] = panelValues;
                editor.values["icengine.meshsettings"] = meshSettings;
            }

            public void ICEWritePanelDefaults(string path)
            {
                Write(path, new[] { Value("icengine.panel") });
            }

            /// <summary>The mesh settings, one "name=value" a line.</summary>
            public void writeMeshSettings(string path)
            {
                Write(path, Value("icengine.meshsettings").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            }

            public void ICSetSessionVaribale(string name, string value)
            {
                editor.sessionVariables[name] = value;
            }

            public void ICEWriteSessionVariable(string path, string name)
            {
                string value;
                Write(path, new[] { editor.sessionVariables.TryGetValue(name, out value) ? value : string.Empty });
            }
        }
    }
}
