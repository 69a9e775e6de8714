/*
 * Runs the extension's menu handlers in MenuUtils on an LSDynaModel fixture. Each dialog a handler
 * opens is answered from DialogAnswers, in the order the test adds them. One test writes the deck
 * to a path given in the save dialog. The other solves, moves the d3plot files to another folder,
 * and then reads results through the menu twice: once aborting the warning and once ignoring it
 * and choosing the moved d3plot.
 */
using System.IO;
using System.Linq;
using LSDynaSolverExtension;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.UI.Toolkit;
using Xunit;

namespace Melmedex.Tests.P096
{
    /// <summary>The extension's menu actions, their dialogs answered as the user answers them.</summary>
    public class MenuTests
    {
        [Fact]
        public void WriteInputFileWritesTheDeckToTheFileChosenInTheSaveDialog()
        {
            using (var model = new LSDynaModel())
            {
                string target = Path.Combine(model.WorkingDir, "chosen.k");
                // The queued path answers the save dialog, so the handler writes to chosen.k
                // instead of asking.
                DialogAnswers.Add(target);
                try
                {
                    MenuUtils.OnClickWriteInputFile((IMechanicalExtAPI)model.Extension.ExtensionAPI, model.Analysis);
                }
                finally
                {
                    // Clearing in finally keeps unused answers from reaching the next test's
                    // dialogs.
                    DialogAnswers.Clear();
                }

                Assert.Equal(File.ReadAllText(Path.Combine(model.WorkingDir, "input.k")), File.ReadAllText(target));
            }
        }

        [Fact]
        public void ReadResultFileIndexesTheD3plotChosenForTheEditorUnlessTheWarningIsAborted()
        {
            using (var model = new LSDynaModel())
            {
                var environment = (DSEnvironment)model.Analysis.InternalObject;
                SolverJobsTests.WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));
                // The results of a run elsewhere: the d3plot family in a folder of its own.
                string results = Path.Combine(model.WorkingDir, "elsewhere");
                Directory.CreateDirectory(results);
                foreach (string file in Directory.GetFiles(model.WorkingDir, "d3plot*"))
                    File.Move(file, Path.Combine(results, Path.GetFileName(file)));
                // The solve's file.actres is deleted so that the one read from the working folder
                // at the end must have been written again by the menu action.
                File.Delete(Path.Combine(model.WorkingDir, "file.actres"));
                var api = (IMechanicalExtAPI)model.Extension.ExtensionAPI;
                try
                {
                    DialogAnswers.Add("Abort");
                    // The abort answer ends the read before any file dialog, so no file.actres
                    // appears beside the moved results.
                    MenuUtils.OnReadResultFile(api, model.Analysis);
                    Assert.False(File.Exists(Path.Combine(results, "file.actres")));

                    DialogAnswers.Add("Ignore");
                    DialogAnswers.Add(Path.Combine(results, "d3plot"));
                    MenuUtils.OnReadResultFile(api, model.Analysis);
                }
                finally
                {
                    DialogAnswers.Clear();
                }

                // file.actres beside the d3plot names its folder and the steps the reader finds there; the editor reads it.
                string[] actres = File.ReadAllLines(Path.Combine(results, "file.actres"));
                Assert.Equal(new[] { "READER DynaReaderWrapperClass", "READERINFO " + results }, actres.Skip(2).Take(2));
                // The last line is the last step the reader found, 0.001, parsed with the
                // invariant culture and compared to 6 decimals.
                Assert.Equal(0.001, double.Parse(actres.Last(), System.Globalization.CultureInfo.InvariantCulture), 6);
                Assert.Equal(Path.Combine(results, "file.actres"), environment.ResultFile);
                Assert.Equal("yes", model.Solver.GetAttributeValue("readresults"));
                // The one in the analysis's folder names that folder.
                Assert.Equal("READERINFO " + model.Analysis.WorkingDir, File.ReadAllLines(Path.Combine(model.WorkingDir, "file.actres"))[3]);
            }
        }
    }
}
