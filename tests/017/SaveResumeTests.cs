/*
 * Checks that saving and reopening a project keeps the design-of-experiments engine state and the
 * saved preferences usable. Each test runs its journal lines through
 * ChartTests.OnAFittedResponseSurface and asserts inside the callback, which receives the runner
 * and the output. Project files go to temp paths, and finally deletes the .wbpj file and its
 * sibling _files folder. Two tests redirect Console.Error during an open to catch a traced
 * ApplyPreferencesCommand exception, and one resets PreferencesHelper's private cache by
 * reflection so the preferences are read again with an environment override. The last test exits
 * the first runner and opens the saved file from a new host.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.ObjectManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class SaveResumeTests
    {
        [Fact]
        public void AProjectSavedAndOpenedTwiceResumesItsDesignPointsInTheEngineAndItsChartCanBeDeleted()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wbpj");
            try
            {
                ChartTests.OnAFittedResponseSurface(new[]
                {
                    "Parameters.CreateChart Model=$rsm ChartType=eChartResponse ResponsePoint=$rp -> chart",
                    "Parameters.UpdateChart Chart=$chart",
                }, (runner, output) =>
                {
                    // The engine's design points by their IDs (DS1, ... numbered in the session): solved, with their inputs.
                    Func<string[]> points = () => Enumerable.Range(1, 30).Select(i => new ObjectMgr().GetObject("DS" + i) as IDesignSet)
                        .Where(d => d != null).Select(d => d.ID + " " + d.IsSolved + " " + d.GetParameterValue("P1") + " " + d.GetParameterValue("P2")).ToArray();
                    // points asks ObjectMgr for the IDs DS1 to DS30 and keeps those found. Each
                    // entry joins the ID, the solved flag and the P1 and P2 values, so comparing
                    // the arrays checks all four.
                    string[] saved = points();
                    // At least the DOE's 9 points must be present before the save.
                    Assert.True(saved.Length >= 9, string.Join("\n", saved));

                    // Saved, then opened twice in the session (017 clears its session and preferences before each open);
                    // the opened project's chart is deleted.
                    Assert.Equal(0, runner.Run(new[]
                    {
                        "Project.Save FilePath=\"" + file + "\" Overwrite=true",
                        "Project.Open FilePath=\"" + file + "\"",
                        "Project.Open FilePath=\"" + file + "\"",
                        "Parameters.DeleteChart Model=$rsm Charts=[$chart]",
                    }));
                    // After two opens the same IDs come back in the same order, with the same
                    // solved flags and input values.
                    Assert.Equal(saved, points());
                    // Finds the echoed "> Parameters.CreateChart" line in the output and takes the
                    // line after it, which is the created chart's printed result.
                    string chart = output.Split('\n').SkipWhile(l => !l.StartsWith("> Parameters.CreateChart")).ElementAt(1).Trim();
                    Assert.StartsWith("CreatedChart = ResponseChart:", chart);
                    // After the delete, the chart's name is no longer among the project's response
                    // charts.
                    Assert.DoesNotContain(chart, ChartTests.Charts(runner, "ResponseChart").Select(c => "CreatedChart = " + c));
                });
            }
            finally
            {
                File.Delete(file);
                // ChangeExtension with null strips ".wbpj", so the companion folder is the file's
                // name followed by "_files".
                string files = Path.ChangeExtension(file, null) + "_files";
                if (Directory.Exists(files)) Directory.Delete(files, true);
            }
        }

        [Fact]
        public void AnOpenReadsTheColourPreferenceSavedWithTheProjectBackAsAColour()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wbpj");
            try
            {
                ChartTests.OnAFittedResponseSurface(new[] { "Project.Save FilePath=\"" + file + "\" Overwrite=true" }, (runner, output) =>
                {
                    // The open compares the preferences saved with the project with the current ones (017 traces a failure).
                    var trace = new StringWriter();
                    // The previous error writer is kept and restored in finally, so later output
                    // is not captured by this trace.
                    TextWriter error = Console.Error;
                    Console.SetError(trace);
                    try
                    {
                        Assert.Equal(0, runner.Run(new[] { "Project.Open FilePath=\"" + file + "\"" }));
                    }
                    finally
                    {
                        Console.SetError(error);
                    }
                    // The open must run without the preference comparison tracing an exception.
                    Assert.DoesNotContain("Exception in ApplyPreferencesCommand", trace.ToString());
                });
            }
            finally
            {
                File.Delete(file);
                string files = Path.ChangeExtension(file, null) + "_files";
                if (Directory.Exists(files)) Directory.Delete(files, true);
            }
        }

        [Fact]
        public void AColourPreferenceSetAtTheStartIsReadAsAColourByTheOpensComparison()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wbpj");
            // 017 reads the preferences once a process (the start's): they are read again, as a later start reads them.
            FieldInfo cache = typeof(PreferencesHelper).GetField("_dxPreferences", BindingFlags.NonPublic | BindingFlags.Instance);
            // The cached preferences are kept, so finally can put them back after this test
            // replaces them.
            object read = cache.GetValue(PreferencesHelper.Instance);
            // The environment override gives the output-values colour as comma-separated
            // components.
            Environment.SetEnvironmentVariable("MELMEDEX_PREF_DX_ColorResponseSurfaceOutputValues", "200,40,10,255");
            try
            {
                ChartTests.OnAFittedResponseSurface(new[] { "Project.Save FilePath=\"" + file + "\" Overwrite=true" }, (runner, output) =>
                {
                    // The cache is cleared inside the callback, after the start and the save, so
                    // only the open reads the preferences again with the override.
                    cache.SetValue(PreferencesHelper.Instance, null);
                    var trace = new StringWriter();
                    TextWriter error = Console.Error;
                    Console.SetError(trace);
                    try
                    {
                        Assert.Equal(0, runner.Run(new[] { "Project.Open FilePath=\"" + file + "\"" }));
                    }
                    finally
                    {
                        Console.SetError(error);
                    }
                    Assert.DoesNotContain("Exception in ApplyPreferencesCommand", trace.ToString());
                    // The preference reads back as a Color whose Red is the first component, 200.
                    Assert.Equal(200, ((Color)PreferencesHelper.Instance.GetDXPreference("DX_ColorResponseSurfaceOutputValues")).Red);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_PREF_DX_ColorResponseSurfaceOutputValues", null);
                // The override is removed first and the original cache put back, so later tests
                // see the start's preferences.
                cache.SetValue(PreferencesHelper.Instance, read);
                File.Delete(file);
                string files = Path.ChangeExtension(file, null) + "_files";
                if (Directory.Exists(files)) Directory.Delete(files, true);
            }
        }

        [Fact]
        public void AProjectSavedByOneStartIsOpenedByALaterStartWithItsUpdatedDesignOfExperiments()
        {
            // The "N" format gives the GUID without hyphens.
            string folder = Path.Combine(Path.GetTempPath(), "p017-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(folder, "saved.wbpj");
            // The project folder variable is set before either host starts and is cleared in
            // finally.
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", Path.Combine(folder, "project"));
            try
            {
                ChartTests.OnAFittedResponseSurface(new[] { "Project.Save FilePath=\"" + file + "\" Overwrite=true" }, (runner, output) =>
                {
                    // A later start in the same project folder: its add-ins' load makes containers before the open reads the file's.
                    runner.Exit();
                    var later = new StringWriter();
                    // The new host opens the file and then asks for the state of the "Design of
                    // Experiments" cell in the system named SYS.
                    Assert.True(HostRun.Start(later).Run(new[]
                    {
                        "Project.Open FilePath=\"" + file + "\"",
                        "Schematic.GetContainer System=SYS ComponentName=\"Design of Experiments\" -> doec",
                        "Parameters.GetCellState Container=$doec",
                    }) == 0, later.ToString());
                    Assert.Contains("State = UpToDate", later.ToString());
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", null);
                // The saved file and the project folder both sit under this folder, so one
                // recursive delete removes them.
                Directory.Delete(folder, true);
            }
        }
    }
}
