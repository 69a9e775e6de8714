/*
 * Tests the journal runner. Each test starts a session, runs command lines and checks two things:
 * the number of failed lines that Run returns, and the text written to a StringWriter. A line can
 * keep a command's outputs with "-> name" so later lines can use them as $name or $name.Output.
 * Values can be lists in brackets or dictionaries in braces. Temporary files, and the workspace
 * layout changed by the last test, are put back in finally blocks.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.Host
{
    public class JournalRunnerTests
    {
        [Fact]
        public void TheStartEndsAsTheHostsWindowClosesAndTheFluentGuiStopsItsRunningSolver()
        {
            StringWriter output = new StringWriter();
            // This session comes from the P047 test class's Start, whose Transcript helper gives
            // the file the setup's program writes to.
            JournalRunner runner = Melmedex.Tests.P047.FluentJobTests.Start(output);
            Assert.Equal(0, runner.Run(new[] { "Fluent.CreateSetup Name=Setup -> setup", "Fluent.Edit Container=$setup Interactive=true" }));
            string transcript = Melmedex.Tests.P047.FluentJobTests.Transcript(runner.Session.Project, Melmedex.Tests.P047.FluentJobTests.Setup(runner.Session.Project));

            // The transcript's last line is checked only after Exit, because it is written as the
            // session ends.
            runner.Exit();

            // 048 stops the solver on ApplicationAboutToExit (it is told to exit) before the start ends the programs left.
            Assert.EndsWith("(exit)\n", File.ReadAllText(transcript));
        }

        [Fact]
        public void AFailedLineIsReportedWithItsNumberAndTheRunGoesOn()
        {
            StringWriter output = new StringWriter();
            int failed = HostRun.Start(output).Run(new[]
            {
                "# comment",
                "Autodyn.NoSuchCommand Name=x",
                "Autodyn.CreateSetup Name=Setup -> setup",
                "Autodyn.GetAutodynSetup Container=$nothing",
            });

            Assert.Equal(2, failed);
            // The reported number counts every journal line, the comment included.
            Assert.Contains("error at line 2: Autodyn.NoSuchCommand Name=x", output.ToString());
            Assert.Contains("CreatedContainer = Setup#1", output.ToString());
            Assert.Contains("error at line 4:", output.ToString());
        }

        [Fact]
        public void KeptOutputsAreReadByNameAndCommandsByTheirDeprecatedAlias()
        {
            StringWriter output = new StringWriter();
            // CreateSolution makes an AutodynSetup component; $old.CreatedContainer reads one
            // named output and succeeds, while $old.NoSuchOutput fails, giving one failure.
            int failed = HostRun.Start(output).Run(new[]
            {
                "Autodyn.CreateSolution Name=Old -> old",
                "Autodyn.GetSetup Container=$old.CreatedContainer",
                "Autodyn.GetSetup Container=$old.NoSuchOutput",
            });

            Assert.Equal(1, failed);
            Assert.Contains("Component = AutodynSetup:Old#1/Old", output.ToString());
            Assert.Contains("$old has no output NoSuchOutput", output.ToString());
        }

        [Fact]
        public void AListWithBlanksAfterItsCommasIsOneValue()
        {
            // A GUID-named folder, so the archive root and its entries are known exactly.
            string folder = Path.Combine(Path.GetTempPath(), "list-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "angle.txt"), "0");
                File.WriteAllText(Path.Combine(folder, "share.txt"), "1");
                StringWriter output = new StringWriter();
                // The blank after the comma must not split the argument: both quoted paths form
                // one Files list.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Files.CreateArchiveFile ArchivePath=\"" + Path.Combine(folder, "a.zip") + "\" RootFolder=\"" + folder + "\" Files=[\"" +
                        Path.Combine(folder, "angle.txt") + "\", \"" + Path.Combine(folder, "share.txt") + "\"]",
                });

                Assert.True(failed == 0, output.ToString());
                using (ZipArchive archive = ZipFile.OpenRead(Path.Combine(folder, "a.zip")))
                    Assert.Equal(new[] { "angle.txt", "share.txt" }, archive.Entries.Select(e => e.FullName));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void KeptReferencesInAListAreASetAndListsInsideAValueStayWhole()
        {
            string file = Path.Combine(Path.GetTempPath(), "materials-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                StringWriter output = new StringWriter();
                // [$a, $b] becomes a DataReferenceSet, and in {$a: [$a, $b]} the inner list stays
                // whole as the dictionary's value.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                    "CreateMaterial Container=$ed Name=\"Steel A\" -> a",
                    "CreateMaterial Container=$ed Name=\"Steel B\" -> b",
                    // WriteMaterials takes a DataReferenceSet; ConsolidateMaterials a dictionary of lists.
                    "WriteMaterials Materials=[$a, $b] FilePath=\"" + file + "\"",
                    "ConsolidateMaterials Materials={$a: [$a, $b]}",
                    "GetMaterials Container=$ed",
                });

                Assert.True(failed == 0, output.ToString());
                Assert.Contains("Steel B", File.ReadAllText(file));
                // Only the text after the last GetMaterials echo is searched, since earlier lines
                // printed Steel B; after consolidation into $a it no longer appears.
                Assert.DoesNotContain("Steel B", output.ToString().Substring(output.ToString().LastIndexOf("> GetMaterials")));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AKeptListIsGivenWholeToAListParameter()
        {
            string file = Path.Combine(Path.GetTempPath(), "materials-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                StringWriter output = new StringWriter();
                // $all holds the list GetMaterials returned and is handed to the set parameter
                // without unpacking.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                    "CreateMaterial Container=$ed Name=\"Steel A\"",
                    "CreateMaterial Container=$ed Name=\"Steel B\"",
                    // GetMaterials keeps a List; WriteMaterials takes a DataReferenceSet.
                    "GetMaterials Container=$ed -> all",
                    "WriteMaterials Materials=$all FilePath=\"" + file + "\"",
                });

                Assert.True(failed == 0, output.ToString());
                Assert.Contains("Steel A", File.ReadAllText(file));
                Assert.Contains("Steel B", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OneKeptValueGivenToAListParameterIsAListOfOne()
        {
            string file = Path.Combine(Path.GetTempPath(), "materials-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                StringWriter output = new StringWriter();
                // The single reference in $a reaches the list parameter as a list of one.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"EngineeringData\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=EngDataCellTemplate -> ed",
                    "CreateMaterial Container=$ed Name=\"Steel A\" -> a",
                    "WriteMaterials Materials=$a FilePath=\"" + file + "\"",
                });

                Assert.True(failed == 0, output.ToString());
                Assert.Contains("Steel A", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ASelectionOfATextNoBlockOfTheDiagramShowsIsRefused()
        {
            // The gui commands change the default workspace's layout, so it is restored after the
            // test.
            var workspace = Melmedex.UI.Workspaces.Workspace.Default;
            string layout = workspace.Layout;
            try
            {
                // The workflow builder of the ACT add-in (088).
                StringWriter output = new StringWriter();
                int failed = HostRun.Start(output).Run(new[]
                {
                    "gui \"Define new workflow...\" view=Toolbox",
                    "gui \"Add a task group...\" view=Toolbox",
                    "select view=ACTWorkflowBuilder select=\"New Task Group\"",
                    "select view=ACTWorkflowBuilder select=\"Stray\"",
                });

                Assert.True(failed == 1, output.ToString());
                Assert.Contains("error at line 4", output.ToString());
                Assert.Contains("The diagram shows no block 'Stray'.", output.ToString());
            }
            finally
            {
                workspace.Layout = layout;
            }
        }
    }
}
