using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Melmedex.Tests.P075
{
    /// <summary>
    /// The App Builder (076 -ide) connected over .NET remoting on 127.0.0.1 to a running product (the
    /// product stand-in, whose ACT core (079) serves the App Builder's client service and journals the
    /// commands it runs): the App Builder records a callback's code from the product's journal and
    /// reloads the extension in the product.
    /// </summary>
    public class RecordingTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p075r-" + Guid.NewGuid().ToString("N"));

        /// <summary>The App Builder's side: the project's wizard, a recording on its step's callback, then Reload.</summary>
        private const string Script = @"import clr
clr.AddReference('Melmedex.ACT.Core')
import time
from System import Console
from System.Collections.Generic import List
from System.Reflection import BindingFlags
from Melmedex.ACT.AppBuilder.Utils import ProductEnum
from Melmedex.ACT.Core.UI.HTMLRenderer import CallbackWebObject, CallWebObject
panel = IDEApp.Panel

def field(obj, name):
    t = obj.GetType()
    while t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) is None:
        t = t.BaseType
    return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj)

def invoke(obj, name):
    return obj.GetType().GetMethod(name).Invoke(obj, None)

def create(editor, tool, **values):
    info = [t for t in editor.Tools if t.Name == tool][0]
    properties = info.GetProperties()
    for name in values:
        properties.Get(name).Value = values[name]
    return editor.CreateEntity(info, properties)

def enter(entity):
    panel.GoToNewEntity(entity)
    return panel.CurrentEditor

Console.WriteLine('connected to %s' % IDEApp.Connections.GetValidClient(ProductEnum.Workbench).Product)
features = enter([e for e in panel.CurrentEditor.Entities if e.Name == 'Workbench'][0])
wizard = create(features, 'New Wizard', name='Pump')
callbacks = enter(list(enter(wizard).Entities)[0].CallbacksEntity)
# The callbacks page's record tab: its editor records from the product.
record = invoke(field(field(field(panel, '_editorManagerPanel'), '_editorPanel'), '_recordEditorManager'), 'GetCurrentEditor')
invoke(record, 'StartRecording')
Console.WriteLine('recording')
end = time.time() + 30
while len(list(record.Entities)) < 2 and time.time() < end:
    time.sleep(0.1)
invoke(record, 'StopRecording')
Console.WriteLine('recorded: ' + list(callbacks.Entities)[0].Code)
Console.WriteLine('saved %s' % panel.SaveCurrentExtension())
# The toolbar's Reload sends the extension to the product.
web = CallWebObject()
web.Args = List[object]([0, 0, 28, 28])
CallbackWebObject.OnCallbackCalled(field(field(field(panel, '_toolbar'), '_reloadButton'), '_data').Clicked.Id, web)
";

        public RecordingTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "userdata"));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheAppBuilderRecordsAJournalFromAProductAndReloadsTheExtensionThere()
        {
            var pump = new Melmedex.ACT.AppBuilder.IDEProjectFile(_folder, "Pump");
            pump.Save();
            File.WriteAllText(Path.Combine(_folder, "record.py"), Script);
            string tests = Path.GetDirectoryName(typeof(RecordingTests).Assembly.Location);
            string product = Path.GetFullPath(Path.Combine(tests, "..", "..", "..", "stubs", "ACTProductStandIn", "bin", "Debug", "ACTProductStandIn.exe"));
            // The product opens the App Builder with the project and the script, and runs two commands while it records.
            var start = new ProcessStartInfo("mono", "\"" + product + "\" -command \"flow = 3\" -command \"grade = 'A4'\" \"" + Path.Combine(tests, "Melmedex.ACT.AppLauncher.exe") +
                "\" -nosg -project \"" + pump.FilePath + "\" -script_test \"" + Path.Combine(_folder, "record.py") + "\" -stop_after_script")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MELMEDEX_USERDATA"] = Path.Combine(_folder, "userdata");
            string output;
            using (Process process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd() + error.Result;
                Assert.True(process.WaitForExit(90000), "the product did not end");
            }

            Assert.Contains("connected to Workbench", output);
            Assert.Contains("product runs: flow = 3", output);
            // Each command is a line of the recorded code.
            Assert.Contains("recorded: flow = 3" + Environment.NewLine + "grade = 'A4'" + Environment.NewLine, output);
            Assert.Contains("saved True", output);
            // Reload gave the product the extension the App Builder edits, and the product loaded it.
            Assert.Contains("product's App Builder extension (loaded):", output);
            Assert.Contains("<wizard name=\"Pump\"", output.Substring(output.IndexOf("product's App Builder extension")));
        }
    }
}
