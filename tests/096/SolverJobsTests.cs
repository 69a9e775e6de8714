/*
 * Tests for the LS-DYNA solver side of LSDynaModel: writing and copying the deck, rejecting
 * materials it cannot write, writing the job files for a remote solve, and running the solver
 * programs with their arguments and result files. Each test builds its own disposable LSDynaModel
 * and adjusts the solver's properties, materials or analysis. It then drives one of OnBeforeSolve,
 * OnWriteInputFile, IsAnalysisValid or Application.Solve, and reads the files that step left in
 * model.WorkingDir. Every test that calls Application.Solve runs it inside WithSolverPrograms,
 * which sets process-wide environment variables for the solve and removes them afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.ACT.Mechanical;
using Melmedex.EngineeringData.Material;
using Xunit;

namespace Melmedex.Tests.P096
{
    public class SolverJobsTests
    {
        [Fact]
        public void TheDeckWrittenIsCopiedToTheFileTheUserAsksFor()
        {
            using (var model = new LSDynaModel())
            {
                string target = Path.Combine(model.WorkingDir, "copy", "model.k");
                // Creates the copy's subfolder before the write, so the target path handed to
                // OnWriteInputFile has an existing directory.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // OnBeforeSolve writes input.k into the working folder; it must run first, because
                // the write below is expected to reproduce that file at the target.
                model.Solver.OnBeforeSolve();

                Assert.True(model.Solver.OnWriteInputFile(target));

                // The copy must match the deck character for character, compared as whole-file
                // text.
                Assert.Equal(File.ReadAllText(Path.Combine(model.WorkingDir, "input.k")), File.ReadAllText(target));
            }
        }

        [Fact]
        public void AModelIsValidUntilAMaterialTheSolverCannotWriteIsInIt()
        {
            using (var model = new LSDynaModel())
            {
                // IsAnalysisValid reports validity as an int: 1 for the default model here, 0 once
                // a material it cannot write is added.
                Assert.Equal(1, model.Solver.IsAnalysisValid(true));

                // A material with no behaviour the solver has a card for.
                model.Model.Materials.Add(new MaterialClass { NameInSource = "Clay" });

                Assert.Equal(0, model.Solver.IsAnalysisValid(true));
                // The error messages are reached by casting down from the extension's API to the
                // mechanical application that holds them.
                var application = (MechanicalApplication)((MechanicalExtensionAPI)model.Extension.ExtensionAPI).Application;
                // Single also checks that exactly one error was raised, and the message is
                // expected to end with the failing material's name.
                var error = application.Messages.Single(m => m.Key == "Error").Value;
                Assert.EndsWith("Clay", error);
            }
        }

        [Fact]
        public void AMaterialWithoutTheValuesItsCardIsWrittenFromMakesTheModelInvalid()
        {
            using (var model = new LSDynaModel())
            {
                // A density alone is taken as a thermal expansion card, which needs its coefficient.
                IMaterial clay = new MaterialClass { NameInSource = "Clay" };
                // The arguments give the property name, two empty fields, the quantity name, the
                // value 1800 and its unit.
                InputFileTests.AddProperty(clay, "Density", "", "", "Density", 1800.0, "kg m^-3");
                model.Model.Materials.Add(clay);
                // A Blatz-Ko rubber without its initial shear modulus.
                IMaterial rubber = new MaterialClass { NameInSource = "Rubber" };
                InputFileTests.AddProperty(rubber, "Density", "", "", "Density", 1100.0, "kg m^-3");
                // Only the behaviour's name is given, with no value, so the card cannot be written
                // from it.
                InputFileTests.AddProperty(rubber, "Blatz-Ko", "", "");
                model.Model.Materials.Add(rubber);

                // Both materials are invalid, and the check reports each of them: one error per
                // material, each ending with its name.
                Assert.Equal(0, model.Solver.IsAnalysisValid(true));
                var application = (MechanicalApplication)((MechanicalExtensionAPI)model.Extension.ExtensionAPI).Application;
                var errors = application.Messages.Where(m => m.Key == "Error").Select(m => m.Value).ToList();
                Assert.Contains(errors, e => e.EndsWith("Clay"));
                Assert.Contains(errors, e => e.EndsWith("Rubber"));
            }
        }

        [Fact]
        public void ASolveOnARemoteSiteWritesTheJobsCommandsAndItsSolverInputWithoutTheLocalArguments()
        {
            using (var model = new LSDynaModel())
            {
                // Solved through the remote solve manager (097's SolveProcessSiteType.SolveOnRsm).
                ((Melmedex.Common.Interop.DSObjects.DSEnvironment)model.Analysis.InternalObject).SolveProcessSite = 4;

                model.Solver.OnBeforeSolve();

                string commands = File.ReadAllText(Path.Combine(model.WorkingDir, "commands.xml"));
                Assert.Contains("<cores>1</cores>", commands);
                Assert.Contains("<command name=\"LS-DYNA Solver\">", commands);
                // The solver's input: its arguments without the local CPU count, which the remote site sets.
                string[] input = File.ReadAllLines(Path.Combine(model.WorkingDir, "SecInput.txt"));
                // The arguments sit on the line after the "Arguments" label; if the label were
                // absent, IndexOf's -1 would make this read the file's first line.
                string arguments = input[System.Array.IndexOf(input, "Arguments") + 1];
                Assert.Contains("I=input.k", arguments);
                Assert.DoesNotContain("NCPU", arguments);
                // The solver records the analysis working folder as an attribute when it writes
                // the remote job.
                Assert.Equal(model.Analysis.WorkingDir, model.Solver.GetAttributeValue("AnalysisWorkingDir"));
            }
        }

        /// <summary>The solver programs' stand-in: the tests' folder is the installation (MELMEDEX/bin/linx64).</summary>
        internal static void WithSolverPrograms(Action run)
        {
            // Points AWP_ROOT at the folder holding the test assembly and MELMEDEX_SYSDIR at
            // linx64, so the solve looks up its programs under that folder.
            Environment.SetEnvironmentVariable("AWP_ROOT", Path.GetDirectoryName(typeof(LSDynaModel).Assembly.Location));
            Environment.SetEnvironmentVariable("MELMEDEX_SYSDIR", "linx64");
            // The finally block removes the variables even if the solve or an assertion throws, so
            // later tests in the same process start without them.
            try
            {
                run();
            }
            finally
            {
                Environment.SetEnvironmentVariable("AWP_ROOT", null);
                Environment.SetEnvironmentVariable("MELMEDEX_SYSDIR", null);
                // The MPI folder an MPP solve sets.
                Environment.SetEnvironmentVariable("MPI_ROOT", null);
            }
        }

        [Fact]
        public void AnMppSolveRunsTheMppProgramThroughTheMpiLauncherAndReadsItsEnergiesFromItsBinout()
        {
            using (var model = new LSDynaModel())
            {
                // The memory settings form a property group, so it is cast to reach its nested
                // properties.
                var memory = (Melmedex.ACT.Interfaces.UserObject.ISimPropertyGroup)model.Solver.Properties.GetByName("Memory Management");
                memory.Properties.GetByName("Processing Type").Value = "MPP";

                // Solve runs inside the lambda so the environment variables are set only while it
                // runs.
                WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));

                // The MPP program's message file (mes0000) followed into solve.out; the energies of the ASCII files
                // l2a wrote from its binout into file.gst (a row at the end time).
                string solveOut = File.ReadAllText(Path.Combine(model.WorkingDir, "solve.out"));
                // The first line of solve.out names the MPP program that ran, which shows the MPP
                // path was taken rather than the default program.
                Assert.StartsWith(" lsdyna_mpp_sp_impi.exe (stand-in)", solveOut);
                Assert.Contains("N o r m a l    t e r m i n a t i o n", solveOut);
                // A row beginning "0.001 " marks the state at the end time.
                Assert.Contains(File.ReadAllLines(Path.Combine(model.WorkingDir, "file.gst")), l => l.Trim().StartsWith("0.001 "));
            }
        }

        [Fact]
        public void TheSolverProgramRunsOnTheDeckAndItsResultsAreReadBackThroughTheReaderTheSolverNames()
        {
            using (var model = new LSDynaModel())
            {
                WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));

                string dir = model.WorkingDir;
                // The program's messages followed into solve.out; the energies of its states into file.gst.
                Assert.Contains("N o r m a l    t e r m i n a t i o n", File.ReadAllText(Path.Combine(dir, "solve.out")));
                Assert.True(File.Exists(Path.Combine(dir, "file.gst")));
                // file.actres names the reader, its folders (the run's) and the steps of the d3plot written.
                string[] actres = File.ReadAllLines(Path.Combine(dir, "file.actres"));
                // The reader's name sits on the third line of file.actres.
                Assert.Equal("READER DynaReaderWrapperClass", actres[2]);
                // Substring(11) strips the 11-character prefix "READERINFO " and leaves the folder
                // each line names.
                string[] infos = actres.Where(l => l.StartsWith("READERINFO ")).Select(l => l.Substring(11)).ToArray();
                // The step values follow the first three lines and the READERINFO lines; they are
                // parsed with the invariant culture so "0.001" reads the same under any locale.
                double[] steps = actres.Skip(3 + infos.Length).Select(l => double.Parse(l, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                Assert.Equal(0.0, steps.First());
                // Compared to 6 decimal places, so rounding in the written text does not fail the
                // test.
                Assert.Equal(0.001, steps.Last(), 6);

                // The reader is created from the name and folders that file.actres lists, just as
                // a results load would.
                var reader = model.Extension.GetReader("DynaReaderWrapperClass", infos);
                Assert.Equal(steps.Length, reader.GetStepValues().Count());
                Assert.Equal(steps.Last(), reader.GetStepValues().Last(), 12);
                // Selects the set numbered steps.Length, the count of steps in file.actres, before
                // reading values.
                reader.SetCurrentStep(P095.Step.BySet(steps.Length));
                // A collector for three components, one for each displacement direction.
                var displacement = new P095.Collector(3);
                reader.GetValues("U", displacement);
                Assert.Equal(new[] { 0.0, 0, 0 }, displacement.Values);
            }
        }

        [Fact]
        public void AModelInMetresIsSolvedInMicrometresWithItsCoordinatesFillingTheirColumns()
        {
            using (var model = new LSDynaModel())
            {
                ((Melmedex.ACT.Interfaces.UserObject.ISimPropertyGroup)model.Solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Unit System").Value = "µmks";

                WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));

                // Node 2 at 1 m: 1000000 µm, its 16 columns full.
                Assert.Contains(File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k")), l => l.StartsWith("       21000000.0"));
                Assert.Contains("N o r m a l    t e r m i n a t i o n", File.ReadAllText(Path.Combine(model.WorkingDir, "solve.out")));
            }
        }

        [Fact]
        public void AKineticEnergyChartOfTheWholeModelIsFilledFromTheProgramsGlobalStatisticsIntoTheHistoryFile()
        {
            using (var model = new LSDynaModel())
            {
                // A chart the user inserted under the analysis's solution information, scoped to no geometry.
                var environment = (Melmedex.Common.Interop.DSObjects.DSEnvironment)model.Analysis.InternalObject;
                // The chart's ID 31 is what names its column, RESULT_TRACKER_31, in file.nlh.
                environment.ResultCharts.Add(new Melmedex.Common.Interop.DSObjects.DSResultChart { ID = 31, ResultChartType = (int)MechanicalTools.ResultChartTypeEnum.KineticEnergy });

                WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));

                // file.nlh: the chart's column, and a row (time, energy) for each state the program wrote in glstat.
                string[] nlh = File.ReadAllLines(Path.Combine(model.WorkingDir, "file.nlh"));
                Assert.Contains("<COLUMN ID=\"        2\">RESULT_TRACKER_31</COLUMN>", nlh);
                // Rows are the lines between the <COLDATA> and </COLDATA> markers, split on spaces
                // with empty entries dropped so column padding is ignored.
                string[][] rows = nlh.SkipWhile(l => l != "<COLDATA>").Skip(1).TakeWhile(l => l != "</COLDATA>")
                    .Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
                // 21 rows, one per state written in glstat; the last is at the end time 0.001 with
                // zero kinetic energy.
                Assert.Equal(21, rows.Length);
                Assert.Equal(new[] { "0.001", "0" }, rows.Last());
            }
        }

        [Fact]
        public void TheMemoryAllocatedByHandIsGivenToTheSolverProgram()
        {
            using (var model = new LSDynaModel())
            {
                var memory = (Melmedex.ACT.Interfaces.UserObject.ISimPropertyGroup)model.Solver.Properties.GetByName("Memory Management");
                var allocation = (Melmedex.ACT.Core.SimData.SimProperty)memory.Properties.GetByName("Memory Allocation");

                // The property is activated before its Options are read; the test then expects
                // exactly the two choices.
                allocation.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "Program Controlled", "Manual" }, allocation.Options);
                allocation.Value = "Manual";
                // Validate is called after switching to Manual, and the value field is expected to
                // be visible after it.
                allocation.Validate();
                Assert.True(memory.Properties.GetByName("--- Value").Visible);
                memory.Properties.GetByName("--- Value").Value = 200;
                WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));

                // The program's arguments, as it echoes them into its messages.
                Assert.Contains("MEMORY=200M", File.ReadAllLines(Path.Combine(model.WorkingDir, "solve.out"))[0]);
            }
        }

        [Fact]
        public void AManualMemoryLeftEmptySolvesWithTheProgramsOwnMemory()
        {
            using (var model = new LSDynaModel())
            {
                var memory = (Melmedex.ACT.Interfaces.UserObject.ISimPropertyGroup)model.Solver.Properties.GetByName("Memory Management");
                var allocation = (Melmedex.ACT.Core.SimData.SimProperty)memory.Properties.GetByName("Memory Allocation");

                allocation.OnActivateProperty(true, 0, 0, 0, 0);
                allocation.Value = "Manual";
                allocation.Validate();
                // The user empties the value's field.
                memory.Properties.GetByName("--- Value").ValueString = "";
                WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));

                // The input argument is still passed, so the empty value only drops the memory
                // argument and does not stop the solve.
                string arguments = File.ReadAllLines(Path.Combine(model.WorkingDir, "solve.out"))[0];
                Assert.Contains("I=input.k", arguments);
                Assert.DoesNotContain("MEMORY=", arguments);
            }
        }

        [Fact]
        public void TheMemoryOfEachProcessOfAnMppSolveAllocatedByHandIsGivenToTheMppProgram()
        {
            using (var model = new LSDynaModel())
            {
                var memory = (Melmedex.ACT.Interfaces.UserObject.ISimPropertyGroup)model.Solver.Properties.GetByName("Memory Management");
                // In MPP mode Processing Type is itself a group holding the per-process memory
                // properties.
                var processing = (Melmedex.ACT.Interfaces.UserObject.ISimPropertyGroup)memory.Properties.GetByName("Processing Type");
                processing.Value = "MPP";
                var allocation = (Melmedex.ACT.Core.SimData.SimProperty)processing.Properties.GetByName("Per Process Memory Allocation");
                var value = (Melmedex.ACT.Core.SimData.SimProperty)processing.Properties.GetByName("--- Value");

                allocation.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "Program Controlled", "Manual" }, allocation.Options);
                // The value field is hidden while the allocation is Program Controlled, and
                // setting Manual shows it with no Validate call.
                Assert.False(value.Displayed);
                allocation.Value = "Manual";
                Assert.True(value.Displayed);
                value.Value = 100;
                WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));

                // The per-process value goes out as MEMORY2, so 100 becomes MEMORY2=100M.
                Assert.Contains("MEMORY2=100M", File.ReadAllLines(Path.Combine(model.WorkingDir, "solve.out"))[0]);
            }
        }
    }
}
