/*
 * Drives the turbo setup window that builds a performance map. Speedlines of flow rates are
 * entered, written as design points, solved through FluidFlowSystem.Solved, then read back as a
 * table, a graph and a CSV file. Each test instance holds its own session, setup and fluid flow
 * system, which the helpers share: OpenWithMap builds a two-speedline map, Solve stores results
 * for its points and ShowResults reads them in. All window work runs through UiThread.Run.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Framework;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Data;
using Melmedex.TurboSystem.Host;
using Melmedex.TurboSystem.TurboSetupGUI;
using Melmedex.TurboSystem.VistaGuiTools;
using Melmedex.Tests.P069;
using Xunit;

namespace Melmedex.Tests.P070
{
    [Collection("TurboSystem")]
    public class SetupFormTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts from a new project.
        /// </summary>
        private readonly Session _session = new Session();
        private readonly TurboSetup _setup;
        private readonly FluidFlowSystem _system;

        public SetupFormTests()
        {
            _setup = new TurboSetup(_session.Project, "Turbo Setup");
            // The system is tied to the setup at construction, and the tests solve the setup's
            // points through it.
            _system = new FluidFlowSystem(_session.Project, "Fluid Flow", _setup);
        }

        private IFullContext Context { get { return _session.CommandManager.RootContext; } }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>Types the text into the box and leaves it, which enters it.</summary>
        private static void Type(Form form, string name, string text)
        {
            Control box = Find<Control>(form, name);
            box.Text = text;
            // Reflection is needed because OnLostFocus is protected; it raises LostFocus on the
            // box without moving real focus.
            typeof(Control).GetMethod("OnLostFocus", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
        }

        private static void Click(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        private double Flow(int speedline, int flow)
        {
            // Reads the setup's property for 1-based speedline and flow indices; for example,
            // Flow(2, 3) reads Speed2MassFlow3. Unused slots read as 0, as the first test shows.
            return ((Quantity)_session.Project.GetProperty(_setup.GetDataReference(), "Speed" + speedline + "MassFlow" + flow)).GetConvertedValue("kg s^-1");
        }

        private SetupForm Open()
        {
            SetupForm form = new SetupForm(_setup, Context);
            form.Show();
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
            return form;
        }

        /// <summary>Duty 2 kg/s; speedline 1 at 100 % with 5 flow rates (2.2 ... 1.8), speedline 2 at 90 % with 3 (2.0, 1.8, 1.6); written as design points.</summary>
        private SetupForm OpenWithMap()
        {
            SetupForm form = Open();
            Type(form, "txtMassFlow", "2");
            // The first speedline takes its flow range from the duty, so its Update spreads 5
            // flows from 2.2 to 1.8.
            Click(form, "btnAddSpeedline");
            Click(form, "btnUpdateMassFlows1");
            Click(form, "btnAddSpeedline");
            Type(form, "txtSpeed2", "90");
            Type(form, "txtNFlow2", "3");
            Type(form, "txtMaxFlow2", "2");
            Type(form, "txtMinFlow2", "1.6");
            Click(form, "btnUpdateMassFlows2");
            // Turns the eight map points into the design points that Solve and the result views
            // rely on.
            Click(form, "btnWriteOperPts");
            return form;
        }

        /// <summary>Solves the points of the map: P0 ratio 3 - flow / 2 (less 0.1 at 90 %), 50 time steps.</summary>
        private void Solve()
        {
            // OperatingPts is indexed from 0 and Flow from 1. Speedline 2 holds only three points,
            // so its null slots are skipped. At 90 % and 1.6 kg/s the ratio is 3 − 0.8 − 0.1 =
            // 2.1; at 100 % and 2.2 kg/s it is 1.9.
            for (int s = 0; s < 2; s++)
                for (int m = 0; m < 5; m++)
                    if (_setup.OperatingPts[s][m] != null)
                        _system.Solved(Context, _setup.OperatingPts[s][m], new Quantity(Flow(s + 1, m + 1), "kg s^-1"), 3 - Flow(s + 1, m + 1) / 2 - 0.1 * s, 0.8, 50);
            // The base duty is solved as 2 kg/s at a ratio of 2, which becomes the "Base Duty" row
            // of the saved map.
            _system.Solved(Context, _setup.BaseDutyPoint, new Quantity(2, "kg s^-1"), 2, 0.8, 50);
        }

        private static void ShowResults(SetupForm form)
        {
            Click(form, "btnReadResults");
            // Selects the first fluid flow system, whose results the table, graph and saved file
            // are then checked for.
            Find<ListBox>(form, "tffSystemsList").SetSelected(0, true);
        }

        /// <summary>Presses the graph's Save and, in the dialog it opens, Save again, keeping the file name offered.</summary>
        private static void SaveMap(SetupForm form)
        {
            // The graph's Save opens a modal dialog, and PerformClick does not return until that
            // dialog closes. The Windows Forms timer ticks on this same thread inside the dialog's
            // message loop, so it can find the dialog and press its Save, polling every 200 ms.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    Button save = open == form ? null : SaveButton(open);
                    if (save == null) continue;
                    // The timer is stopped before the click so it cannot press a second Save.
                    timer.Stop();
                    save.PerformClick();
                    return;
                }
            };
            timer.Start();
            Find<ToolStrip>(form, "graphToolStrip").Items["btnSave"].PerformClick();
            timer.Dispose();
        }

        private static Button SaveButton(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                // Searches depth first for a visible button whose text, with "&" mnemonics
                // removed, is Save; otherwise it looks inside the control. The first match wins,
                // and null means none was found.
                Button found = control is Button && control.Visible && control.Text.Replace("&", "") == "Save" ? (Button)control : SaveButton(control);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void AddingASpeedlineTakesItsFlowRangeFromTheDutyAndUpdateSpreadsTheFlowsOverIt()
        {
            UiThread.Run(() =>
            {
                using (SetupForm form = Open())
                {
                    Type(form, "txtMassFlow", "2");
                    Click(form, "btnAddSpeedline");
                    Type(form, "txtNFlow1", "3");
                    Click(form, "btnUpdateMassFlows1");

                    Assert.True(Find<GroupBox>(form, "speedlineBox1").Visible);
                    Assert.False(Find<GroupBox>(form, "speedlineBox2").Visible);
                    // The flow range is ±10 % of the 2 kg/s duty, and Update with 3 flows spreads
                    // them evenly: 2.2, 2.0 and 1.8, leaving the fourth slot at 0.
                    Assert.Equal("2.2", Find<TextBox>(form, "txtMaxFlow1").Text);
                    Assert.Equal("1.8", Find<TextBox>(form, "txtMinFlow1").Text);
                    Assert.Equal(new[] { 2.2, 2.0, 1.8, 0 }, new[] { Flow(1, 1), Flow(1, 2), Flow(1, 3), Flow(1, 4) });
                    Assert.True(Find<TextBox>(form, "txtSpeed1MassFlow3").Visible);
                    Assert.False(Find<TextBox>(form, "txtSpeed1MassFlow4").Visible);
                }
            });
        }

        [Fact]
        public void OperatingPointsGoToDesignPointsAndComeBackAsTheParameterManagerHoldsThem()
        {
            UiThread.Run(() =>
            {
                using (SetupForm form = OpenWithMap())
                {
                    DataReference omega = _setup.GetInputParameters(Context, _setup.GetDataReference()).Find(p => _session.Project.Bind<ParameterEntity>(p).Property == "Omega");
                    DataReference massFlow = _setup.GetInputParameters(Context, _setup.GetDataReference()).Find(p => _session.Project.Bind<ParameterEntity>(p).Property == "MassFlow");
                    // The eight map points plus one further point make nine design points in all.
                    Assert.Equal(9, _setup.GetAllDesignPoints(Context).Count);
                    // OperatingPts[1][2] is the third point of the 90 % speedline, so 100 %
                    // corresponds to 30000 rev/min.
                    Assert.Equal("27000 [rev min^-1]", _setup.GetParameterValue(Context, _setup.OperatingPts[1][2], omega));
                    Assert.Equal("1.6 [kg s^-1]", _setup.GetParameterValue(Context, _setup.OperatingPts[1][2], massFlow));

                    // The user edits a point in the parameter manager and adds one at 80 % speed.
                    _setup.SetParameterInDesignPoint(Context, _setup.OperatingPts[1][2], massFlow, "1.5 [kg s^-1]");
                    DataReference added = _setup.CreateDesignPoint(Context, true, true);
                    // 24000 rev/min is 80 % of 30000, which is why reading back opens a third
                    // speedline at 80.
                    _setup.SetParameterInDesignPoint(Context, added, omega, "24000 [rev min^-1]");
                    _setup.SetParameterInDesignPoint(Context, added, massFlow, "1.4 [kg s^-1]");
                    Click(form, "btnReadOperPts");

                    Assert.Equal(1.5, Flow(2, 3), 6);
                    Assert.Equal("1.5", Find<TextBox>(form, "txtSpeed2MassFlow3").Text);
                    Assert.Equal("80", Find<TextBox>(form, "txtSpeed3").Text);
                    Assert.True(Find<GroupBox>(form, "speedlineBox3").Visible);
                    Assert.Equal(added, _setup.OperatingPts[2][0]);
                    Assert.Equal(10, _setup.GetAllDesignPoints(Context).Count);
                }
            });
        }

        [Fact]
        public void ReadResultsPlotsAndTablesEachSpeedlineOfTheSolvedPoints()
        {
            UiThread.Run(() =>
            {
                using (SetupForm form = OpenWithMap())
                {
                    Solve();
                    ShowResults(form);

                    string table = Find<RichTextBox>(form, "rtbResultsTable").Text;
                    Assert.Contains("Mass Flow [kg s^-1]", table);
                    Assert.Contains("P0 Ratio (t-t) []", table);
                    Assert.Contains("Rotational Speed: 90 %", table);
                    // Two columns, each 30 wide with four decimals, hold the 90 % point at 1.6
                    // kg/s and its ratio of 2.1 from Solve.
                    Assert.Contains(string.Format("{0,30:0.0000}{1,30:0.0000}", 1.6, 2.1), table);
                    Assert.True(table.IndexOf("Rotational Speed: 100 %") < table.IndexOf("Rotational Speed: 90 %"));
                    GraphPanel graph = Find<GraphPanel>(form, "graphPanel");
                    // The first data set holds one list per speedline, and the first list has the
                    // five points of speedline 1.
                    Assert.Equal(2, graph.DataSets[0].Count);
                    Assert.Equal(5, graph.DataSets[0][0].Count);
                    Assert.Equal(9, graph.DataPoints.Count);
                    Assert.Equal("P0 Ratio (t-t) vs Mass Flow", graph.Title);
                }
            });
        }

        [Fact]
        public void PointsOutOfDateAreLeftOutUnlessAskedForAndUnconvergedOnesAreMarked()
        {
            UiThread.Run(() =>
            {
                using (SetupForm form = OpenWithMap())
                {
                    Solve();
                    // Solving the 2.2 kg/s point again, at a ratio of 1.9 with 0.7 and 100,
                    // replaces its earlier result. The test expects at least one point to be
                    // labelled unconverged afterwards.
                    _system.Solved(Context, _setup.OperatingPts[0][0], new Quantity(2.2, "kg s^-1"), 1.9, 0.7, 100);
                    // A new flow rate for a solved point puts its results out of date.
                    Type(form, "txtSpeed1MassFlow2", "2.15");
                    Click(form, "btnWriteOperPts");
                    ShowResults(form);

                    GraphPanel graph = Find<GraphPanel>(form, "graphPanel");
                    // The out-of-date point is dropped from the graph, leaving eight of the nine.
                    Assert.Equal(8, graph.DataPoints.Count);
                    Assert.Contains(graph.DataPoints, p => p.Label.Text.EndsWith(": unconverged"));

                    graph.ContextMenuStrip.Items["includeOutOfDate"].PerformClick();
                    Assert.Equal(9, graph.DataPoints.Count);
                    Assert.Contains(graph.DataPoints, p => p.Label.Text.EndsWith(": out of date"));
                }
            });
        }

        [Fact]
        public void SaveWritesTheShownMapToPerformanceMapCsvInTheUserFiles()
        {
            UiThread.Run(() =>
            {
                using (SetupForm form = OpenWithMap())
                {
                    Solve();
                    ShowResults(form);
                    SaveMap(form);

                    string[] lines = File.ReadAllLines(Path.Combine(_session.Project.FileManager.GetUserFilesDirectoryPath(), "PerformanceMap.csv"));
                    Assert.Equal("Fluid Flow System, Fluid Flow", lines[0]);
                    Assert.Equal("Rotational Speed [%], Mass Flow [kg s^-1], P0 Ratio (t-t) []", lines[1]);
                    // The base duty row comes first after the two headers, carrying its 2 kg/s and
                    // ratio of 2 from Solve and a "Base Duty" tag.
                    Assert.Equal("100, 2, 2, Base Duty", lines[2]);
                    Assert.Equal("100, 2.2, 1.9", lines[3]);
                    // Speedline 1 fills five rows after the base duty, and speedline 2 lists 2.0,
                    // 1.8 and 1.6. Its last point, 1.6 kg/s at 2.1, therefore sits at index 10.
                    Assert.Equal("90, 1.6, 2.1", lines[10]);
                    Assert.Equal(12, lines.Length);
                }
            });
        }
    }
}
