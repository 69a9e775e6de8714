/*
 * Works the solver's settings the way the details view does. OnActivateProperty fills a property's
 * Options. Setting Value and then calling Validate runs its change callback, which toggles Visible
 * or ReadOnly on sibling properties. OnBeforeSolve then writes input.k into the model's working
 * folder. Most tests find a card's keyword line in the deck and split the second line after it
 * into fields. A few run a whole solve through SolverJobsTests.WithSolverPrograms and read the
 * steps back through the DynaReaderWrapperClass reader.
 */
using System.IO;
using System.Linq;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;
using Xunit;

namespace Melmedex.Tests.P096
{
    /// <summary>The controllers of the solver's settings, as the editor's details view runs their callbacks.</summary>
    public class SettingsTests
    {
        [Fact]
        public void TheHourglassTypeListsTheSolversTypesAndTheOneChosenIsWrittenInTheDeck()
        {
            using (var model = new LSDynaModel())
            {
                var group = (ISimPropertyGroup)model.Solver.Properties.GetByName("Hourglass Controls");
                var type = (SimProperty)group.Properties.GetByName("Hourglass Type");

                // The options stay empty until this callback runs, so each test activates a
                // property before reading Options.
                type.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal("Program Controlled", type.Options[0]);
                Assert.Contains("Flanagan-Belytschko Viscous Form", type.Options);
                // Convert.ToInt64 accepts whatever boxed numeric type the property holds, so an
                // int or long 0 both pass.
                Assert.Equal(0L, System.Convert.ToInt64(group.Properties.GetByName("Id").Value));

                type.Value = "Flanagan-Belytschko Viscous Form";
                type.OnActivateProperty(true, 0, 0, 0, 0);
                // Writes input.k into model.WorkingDir with the chosen type, which the next line
                // reads.
                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                // IndexOf matches whole lines exactly, so the keyword must stand alone on its line
                // with nothing after it.
                int card = System.Array.IndexOf(deck, "*CONTROL_HOURGLASS");
                // RemoveEmptyEntries drops the runs of padding between fixed-width fields, so
                // index 0 is the first field whatever its width.
                Assert.Equal("2", deck[card + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)[0]);
            }
        }

        [Fact]
        public void TheSolverTypeShowsTheThermalControlsForACoupledAnalysisWhoseSolutionTheDeckAsksFor()
        {
            using (var model = new LSDynaModel())
            {
                var type = (SimProperty)((ISimPropertyGroup)model.Solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Solver Type");
                string[] thermal = { "Thermal Step Controls", "Thermal Solver Controls", "Thermal Nonlinear Controls" };

                type.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "Program Controlled", "Structural Analysis Only", "Coupled Structural Thermal Analysis" }, type.Options);
                type.Value = "Coupled Structural Thermal Analysis";
                // Validate runs the change callback that shows the three thermal groups for the
                // coupled choice.
                type.Validate();
                Assert.All(thermal, g => Assert.True(model.Solver.Properties.GetByName(g).Visible));
                model.Solver.OnBeforeSolve();
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*CONTROL_SOLUTION");
                // The coupled choice is written as the asserted 2 in the first field of
                // *CONTROL_SOLUTION.
                Assert.Equal("2", deck[card + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)[0]);

                // Program controlled shows them only for a model with thermal loads (none here).
                type.Value = "Program Controlled";
                type.Validate();
                Assert.All(thermal, g => Assert.False(model.Solver.Properties.GetByName(g).Visible));
            }
        }

        [Fact]
        public void TheStepControlsKeepTheEndTimeInTheAnalysisAndShowTheMassScalingTimeStepOnlyWhenItIsOn()
        {
            using (var model = new LSDynaModel())
            {
                var environment = (Melmedex.Common.Interop.DSObjects.DSEnvironment)model.Analysis.InternalObject;
                var group = (ISimPropertyGroup)model.Solver.Properties.GetByName("Step Controls");
                var endTime = (SimProperty)group.Properties.GetByName("Endtime");
                var massScaling = (SimProperty)group.Properties.GetByName("Automatic Mass Scaling");
                var timeStep = (SimProperty)group.Properties.GetByName("Time Step Size");

                endTime.Value = 0.005;
                // An accepted end time goes both to the analysis environment's EndTime and to the
                // solver's endtime attribute, whose ToString gives "0.005".
                Assert.True(endTime.Validate());
                Assert.Equal(0.005, environment.EndTime);
                Assert.Equal("0.005", model.Solver.GetAttributeValue("endtime").ToString());

                massScaling.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "No", "Yes" }, massScaling.Options);
                massScaling.Value = "Yes";
                massScaling.Validate();
                // The time step field appears only once mass scaling is switched on.
                Assert.True(timeStep.Visible);
                timeStep.Value = 1e-6;
                model.Solver.OnBeforeSolve();
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*CONTROL_TIMESTEP");
                // The fifth field (index 4) of *CONTROL_TIMESTEP holds the entered step negated:
                // 1e-6 entered is written as -1e-6.
                Assert.Equal(-1e-6, double.Parse(deck[card + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)[4], System.Globalization.CultureInfo.InvariantCulture));

                massScaling.Value = "No";
                massScaling.Validate();
                Assert.False(timeStep.Visible);
            }
        }

        [Fact]
        public void GlobalDampingShowsItsMagnitudeOnlyWhenOnAndIsWrittenInTheDeckThen()
        {
            using (var model = new LSDynaModel())
            {
                var group = (ISimPropertyGroup)model.Solver.Properties.GetByName("Damping Controls");
                var damping = (SimProperty)group.Properties.GetByName("Global Damping");
                var magnitude = group.Properties.GetByName("Magnitude");

                damping.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "No", "Yes" }, damping.Options);
                damping.Value = "Yes";
                damping.Validate();
                Assert.True(magnitude.Visible);
                // Switched on, the magnitude is both shown and editable.
                Assert.False(magnitude.ReadOnly);
                magnitude.Value = 0.05;
                model.Solver.OnBeforeSolve();
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*DAMPING_GLOBAL");
                Assert.Equal(0.05, double.Parse(deck[card + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)[1], System.Globalization.CultureInfo.InvariantCulture));

                // Off, the magnitude is hidden and kept, and no card is written.
                damping.Value = "No";
                damping.Validate();
                Assert.False(magnitude.Visible);
                Assert.True(magnitude.ReadOnly);
                // The deck is written again after switching damping off, so the missing card
                // reflects the new setting.
                model.Solver.OnBeforeSolve();
                Assert.DoesNotContain("*DAMPING_GLOBAL", File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k")));
            }
        }

        [Fact]
        public void TheThermalAutomaticTimeSteppingChosenIsTheThermalTimeStepCardsTypeWithItsBoundsReadOnlyWhenOff()
        {
            using (var model = new LSDynaModel())
            {
                var solverType = ((ISimPropertyGroup)model.Solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Solver Type");
                // The thermal step group belongs to the coupled solver type, which is set here
                // before its fields are filled.
                solverType.Value = "Coupled Structural Thermal Analysis";
                var group = (ISimPropertyGroup)model.Solver.Properties.GetByName("Thermal Step Controls");
                var automatic = (SimProperty)group.Properties.GetByName("Automatic Time Stepping");
                // The bounds are set before automatic stepping is switched on, so they are already
                // in place when the card is written.
                group.Properties.GetByName("Minimum Time Step").Value = 1e-4;
                group.Properties.GetByName("Maximum Time Step").Value = 0.01;

                automatic.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "No", "Yes" }, automatic.Options);
                automatic.Value = "Yes";
                automatic.Validate();
                Assert.False(group.Properties.GetByName("Maximum Time Step").ReadOnly);
                model.Solver.OnBeforeSolve();
                string[] card = ThermalTimeStepCard(model);
                // Switched on, the card's first field is 1, the fourth holds the minimum 1e-4 and
                // the fifth the maximum 0.01.
                Assert.Equal("1", card[0]);
                Assert.Equal(1e-4, double.Parse(card[3], System.Globalization.CultureInfo.InvariantCulture));
                Assert.Equal(0.01, double.Parse(card[4], System.Globalization.CultureInfo.InvariantCulture));

                automatic.Value = "No";
                automatic.Validate();
                Assert.True(group.Properties.GetByName("Minimum Time Step").ReadOnly);
                Assert.True(group.Properties.GetByName("Maximum Time Step").ReadOnly);
                // Switched off, only the initial step stays editable, while both bounds become
                // read-only.
                Assert.False(group.Properties.GetByName("Initial Time Step").ReadOnly);
                model.Solver.OnBeforeSolve();
                Assert.Equal("0", ThermalTimeStepCard(model)[0]);
            }
        }

        /// <summary>
        /// Reads the input.k written by the last OnBeforeSolve and returns the fields of the second
        /// line after *CONTROL_THERMAL_TIMESTEP.
        /// </summary>
        private static string[] ThermalTimeStepCard(LSDynaModel model)
        {
            string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
            return deck[System.Array.IndexOf(deck, "*CONTROL_THERMAL_TIMESTEP") + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void TheResultsAreWrittenAndReadBackAtTheEquallySpacedPointsChosenWithTheStressesAndStrainsAskedFor()
        {
            using (var model = new LSDynaModel())
            {
                var output = (ISimPropertyGroup)model.Solver.Properties.GetByName("Output Controls");
                var at = (SimProperty)output.Properties.GetByName("Calculate Results At");
                var points = output.Properties.GetByName("--- Value");

                at.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "Program Controlled", "Equally Spaced Points", "Time String" }, at.Options);
                at.Value = "Equally Spaced Points";
                at.Validate();
                Assert.True(points.Visible);
                // Equally spaced points shows the count field "--- Value" and hides the Time field
                // used by the other choice.
                Assert.False(output.Properties.GetByName("Time").Visible);
                points.Value = 4;
                output.Properties.GetByName("Strain").Value = "No";
                // A full solve is needed here because the reader checks the d3plot states written
                // by the run.
                SolverJobsTests.WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));

                // The d3plot's interval is the end time over the points; the extent asks for stresses, not strains.
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                string[] plot = deck[System.Array.IndexOf(deck, "*DATABASE_BINARY_D3PLOT") + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                // The fixture's end time of 0.001 divided into 4 points gives an interval of
                // 0.00025.
                Assert.Equal(0.00025, double.Parse(plot[0], System.Globalization.CultureInfo.InvariantCulture));
                string[] extent = deck[System.Array.IndexOf(deck, "*DATABASE_EXTENT_BINARY") + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Skip(3).Take(2) picks the fourth and fifth fields of *DATABASE_EXTENT_BINARY.
                Assert.Equal(new[] { "0", "1" }, extent.Skip(3).Take(2));
                var reader = model.Extension.GetReader("DynaReaderWrapperClass", new[] { model.WorkingDir });
                // Four intervals give five states counting time 0. Rounding to 6 decimals removes
                // floating noise such as 0.00075000000001.
                Assert.Equal(new[] { 0, 0.00025, 0.0005, 0.00075, 0.001 }, reader.GetStepValues().Select(t => System.Math.Round(t, 6)));
            }
        }

        [Fact]
        public void ADoublePrecisionSolveRunsTheDoublePrecisionProgramWhoseResultsAreReadBack()
        {
            using (var model = new LSDynaModel())
            {
                var precision = (SimProperty)((ISimPropertyGroup)model.Solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Solver Precision");

                precision.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "Program Controlled", "Solver Precision Single", "Solver Precision Double" }, precision.Options);
                precision.Value = "Solver Precision Double";
                SolverJobsTests.WithSolverPrograms(() => Assert.True(model.Application.Solve(model.Solver, model.Analysis)));

                // The first text in solve.out names the program that ran, which shows that the
                // double precision choice chose the executable.
                Assert.StartsWith(" lsdyna_dp (stand-in)", File.ReadAllText(Path.Combine(model.WorkingDir, "solve.out")));
                // Its d3plot holds 8-byte words: the reader finds the states to the end time.
                var reader = model.Extension.GetReader("DynaReaderWrapperClass", new[] { model.WorkingDir });
                // The last state read equals the end time of 0.001 to 6 decimals.
                Assert.Equal(0.001, reader.GetStepValues().Last(), 6);
            }
        }

        [Fact]
        public void TheTimeHistoryOutputsChosenOneAfterAnotherAreAskedForAtTheEquallySpacedPointsWithTheOnesAlwaysWritten()
        {
            using (var model = new LSDynaModel())
            {
                var group = (ISimPropertyGroup)model.Solver.Properties.GetByName("Time History Output Controls");
                var at = (SimProperty)group.Properties.GetByName("Calculate Time History At");
                var first = (SimProperty)group.Properties.GetByName("Output1");
                var second = (SimProperty)group.Properties.GetByName("Output2");

                at.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "No", "Equally Spaced Points" }, at.Options);
                at.Value = "Equally Spaced Points";
                at.Validate();
                Assert.True(first.Visible);
                // Output2 stays hidden until Output1 holds a choice, so outputs are picked one
                // after another.
                Assert.False(second.Visible);
                // Ten points over the 0.001 end time give the 0.0001 interval checked below.
                group.Properties.GetByName("--- Value").Value = 10;
                first.OnActivateProperty(true, 0, 0, 0, 0);
                first.Value = "Wall Forces";
                first.Validate();
                Assert.True(second.Visible);
                second.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal("No", second.Options[0]);
                // Output2 leaves out the output already chosen in Output1, so one output cannot be
                // asked for twice.
                Assert.DoesNotContain("Wall Forces", second.Options);
                Assert.Contains("Global Data", second.Options);
                model.Solver.OnBeforeSolve();

                // The output chosen, and the global data always asked for, every end time over the points.
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                // *DATABASE_GLSTAT is checked even though it was never chosen, because the global
                // data is always asked for.
                foreach (string card in new[] { "*DATABASE_RWFORC", "*DATABASE_GLSTAT" })
                {
                    string dt = deck[System.Array.IndexOf(deck, card) + 2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                    // Both intervals are 0.001 / 10 = 0.0001, compared to 12 decimals.
                    Assert.Equal(0.0001, double.Parse(dt, System.Globalization.CultureInfo.InvariantCulture), 12);
                }
            }
        }

        [Fact]
        public void TheDeckIsWrittenInTheUnitSystemChosenWhichTheReaderIsTold()
        {
            using (var model = new LSDynaModel())
            {
                var units = (SimProperty)((ISimPropertyGroup)model.Solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Unit System");

                units.OnActivateProperty(true, 0, 0, 0, 0);
                // Activating the unit system lists the six systems in this order.
                Assert.Equal(new[] { "nmm", "µmks", "Bft", "Bin", "mks", "cgs" }, units.Options);
                units.Value = "nmm";
                units.Validate();
                model.Solver.OnBeforeSolve();

                // The node at x = 1 m is at 1000 mm; the reader's units are those of MPa.
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                // The trailing space in "2 " keeps node ids such as 20 or 21 from matching.
                // Skipping to *NODE keeps other cards' lines from matching.
                string node = deck.Skip(System.Array.IndexOf(deck, "*NODE")).First(l => l.Trim().StartsWith("2 "));
                // The second field (index 1) is x, so the 1 m coordinate written in millimetres is
                // 1000.
                Assert.Equal(1000.0, double.Parse(node.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)[1], System.Globalization.CultureInfo.InvariantCulture));
                // The first line of file.actunits tells the reader the units for the nmm choice.
                Assert.Equal("SOLV_MPA", File.ReadAllLines(Path.Combine(model.WorkingDir, "file.actunits"))[0]);
            }
        }
    }
}
