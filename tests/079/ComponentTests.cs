/*
 * Runs the launcher in batch mode with an application, Components, whose script builds a panel
 * holding a tree and a workflow component. The script drives these, prints one line per check and
 * then exits. The constructor writes that extension into the test's user folder. Run starts the
 * launcher under mono, collects both output streams and waits up to 60 seconds. Each test runs the
 * whole script again and looks for a different printed line.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Melmedex.Tests.P079
{
    /// <summary>
    /// The HTML components of a panel, as an application of the launcher (076) lays them out and
    /// drives them: a tree and a workflow diagram.
    /// </summary>
    public class ComponentTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p079c-" + Guid.NewGuid().ToString("N"));

        /// <summary>The application's script: a panel with a tree and a workflow, what they hold printed.</summary>
        private const string Script = @"import clr
clr.AddReference('Melmedex.ACT.Core')
clr.AddReference('Melmedex.ACT.Interfaces')
from System import Console
from System.Collections.Generic import List
from System.Reflection import BindingFlags
from Melmedex.ACT.Core.UI import LayoutDefinition, UIFactories
from Melmedex.ACT.Core.XmlDataModel.UI import Layout, Component
from Melmedex.ACT.Core.Workflow import Workflow, UserInputTask, ProductTask
from Melmedex.ACT.Core.UI.HTMLRenderer import CallbackWebObject, CallWebObject
from Melmedex.ACT.Interfaces.UserInterface import ComponentLengthType, DropPosition

def data(component):
    t = component.GetType()
    while t.GetField('_data', BindingFlags.NonPublic | BindingFlags.Instance) is None:
        t = t.BaseType
    return t.GetField('_data', BindingFlags.NonPublic | BindingFlags.Instance).GetValue(component)

class Components:
    def __init__(self, api, app):
        self.api = api

    def onapplicationstarted(self, app):
        definition = LayoutDefinition()
        definition.Layout = Layout()
        definition.Layout.Name = 'ComponentsLayout'
        definition.Layout.Components = List[Component]()
        definition.Layout.Components.Add(Component('Tree', 'treeComponent', ComponentLengthType.Percentage, 50, ComponentLengthType.Percentage, 100))
        definition.Layout.Components.Add(Component('Flow', 'workflowComponent', ComponentLengthType.Percentage, 50, ComponentLengthType.Percentage, 100))
        UIFactories.RegisterLayoutDefinition(definition)
        panel = app.MainContainer.CreatePanelComponentRenderer('ComponentsLayout')
        app.MainContainer.ShowPanel(panel)

        # A node selected for the user: its handlers run once.
        tree = panel.GetComponent('Tree')
        tree.AllowSelection(True)
        root = tree.CreateTreeNode('Root')
        tree.SetTreeRoot(root)
        selected = []
        tree.ItemSelected += lambda sender, args: selected.append(args.Node.Caption)
        tree.OnItemSelected(root)
        tree.OnItemSelected(root)
        Console.WriteLine('selected ' + ' '.join(selected))

        # The diagram of a workflow of two tasks, shown again after an update.
        workflow = Workflow()
        ask = workflow.CreateTask[UserInputTask]('Ask')
        run = workflow.CreateTask[ProductTask]('Run')
        workflow.CreateLink('AskRun', ask, 'NextTask', run, 'PreviousTask')
        flow = panel.GetComponent('Flow')
        flow.SetWorkflow(workflow)
        flow.UpdateData()
        shown = data(flow)
        Console.WriteLine('diagram tasks %s links %s' % (' '.join(t.Name for t in shown.Tasks), ' '.join(l.Name for l in shown.Links)))

        # A node dragged in front of a later sibling.
        nodes = [tree.CreateTreeNode(caption) for caption in 'ABC']
        for node in nodes:
            root.AddChild(node)
        nodes[0].MoveTo(nodes[2], DropPosition.Before)
        Console.WriteLine('moved ' + ' '.join(node.Caption for node in root.Children))

        # A dialog's OK clicked on the page, which then reports the dialog hidden.
        dialog = panel.AddIndependantComponent('propertiesOkCancelDialog', 'Dialog', False)
        dialog.SetLayout(UIFactories.GetLayoutDefinitionByName('DefautlPropertiesOkCancelLayout'))
        dialog.Initialize()
        closed = []
        dialog.OnOk += lambda sender, args: closed.append('ok')
        dialog.OnCancel += lambda sender, args: closed.append('cancel')
        ok = [button for button in data(dialog.ButtonsComponent).Buttons if button.Name == 'ok'][0]
        CallbackWebObject.OnCallbackCalled(ok.Clicked.Id, CallWebObject())
        CallbackWebObject.OnCallbackCalled(data(dialog).OnHide.Id, CallWebObject())
        Console.WriteLine('closed ' + ' '.join(closed))
        app.Exit()
";

        public ComponentTests()
        {
            // The extension goes where the launcher looks for it under MELMEDEX_USERDATA: a
            // descriptor beside a folder of the same name holding main.py.
            string extensions = Path.Combine(_folder, "userdata", "ACT", "extensions");
            Directory.CreateDirectory(Path.Combine(extensions, "Components"));
            // loadAsDefault loads the extension at start. Its one application, Components, runs
            // the Components class of the script.
            File.WriteAllText(Path.Combine(extensions, "Components.xml"),
                "<extension version=\"1\" minorversion=\"0\" name=\"Components\" loadAsDefault=\"true\">\n" +
                "  <guid>2a4c6e8f-3b5d-4f7a-9c1e-5d7f9b1c3e5a</guid>\n" +
                "  <script src=\"main.py\" />\n" +
                "  <interface context=\"AppLauncher\" />\n" +
                "  <application name=\"Components\" version=\"1\" context=\"AppLauncher\" class=\"Components\" />\n" +
                "</extension>\n");
            File.WriteAllText(Path.Combine(extensions, "Components", "main.py"), Script);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string Run()
        {
            string launcher = Path.Combine(Path.GetDirectoryName(typeof(ComponentTests).Assembly.Location), "Melmedex.ACT.AppLauncher.exe");
            // The script calls app.Exit at its end, and that is what lets this batch run stop.
            var start = new ProcessStartInfo("mono", "\"" + launcher + "\" -batch -application Components")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MELMEDEX_USERDATA"] = Path.Combine(_folder, "userdata");
            string output;
            using (Process process = Process.Start(start))
            {
                // Standard error is read in the background so that neither pipe fills while
                // standard output is read to its end.
                var error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd() + error.Result;
                Assert.True(process.WaitForExit(60000), "the launcher did not end");
            }
            return output;
        }

        [Fact]
        public void ATreeSelectionRunsItsHandlersOnceAndAnUpdatedWorkflowDiagramShowsEachTaskOnce()
        {
            string output = Run();
            // Selecting the selected node again tells the handlers again, once each time.
            Assert.Contains("selected Root Root\n", output);
            // The script reads the component's private _data after SetWorkflow and UpdateData. An
            // update that added the tasks again would print Ask and Run twice.
            Assert.Contains("diagram tasks Ask Run links AskRun\n", output);
        }

        [Fact]
        public void ANodeMovedBeforeALaterSiblingLandsJustBeforeIt()
        {
            // The children start as A B C. Moving A before C leaves B first, then A just before C.
            Assert.Contains("moved B A C\n", Run());
        }

        [Fact]
        public void ADialogConfirmedWithOkIsNotAlsoCancelledWhenItHides()
        {
            // OK is clicked first and the hide callback follows. A cancel recorded on hide would
            // print "closed ok cancel".
            Assert.Contains("closed ok\n", Run());
        }
    }
}
