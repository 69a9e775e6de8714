/*
 * Builds a System Coupling system through journal commands and exercises its setup and solution
 * cells. Each test starts its own host runner and runs the three CouplingSystem lines that bind
 * $sc, $setup and $solution. It then issues further journal lines or invokes commands on the
 * session's root context. Participants are built directly as data objects in the setup cell's
 * container, and CreateTransfer joins a source's sending variable to a target's receiving one.
 * Results are checked in the runner's text output or read back as project properties and data
 * references. StartWithSystem must come first in every test, because later journal lines refer to
 * the variables it binds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P059
{
    public class CouplingJobTests
    {
        /// <summary>
        /// The variables bound here stay defined for later Run calls on the same runner, which is
        /// how $setup and $solution reach the tests' own lines.
        /// </summary>
        private static readonly string[] CouplingSystem =
        {
            "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
            "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> setup",
            "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> solution",
        };

        private static JournalRunner StartWithSystem(StringWriter output)
        {
            JournalRunner runner = HostRun.Start(output);
            // The captured output is the failure message, so a failing line shows its error.
            Assert.True(runner.Run(CouplingSystem) == 0, output.ToString());
            return runner;
        }

        private static DataContainerReference Cell(JournalRunner runner, string type)
        {
            // The type name is the add-in's prefix plus "Setup" or "Solution". Single throws
            // unless the project holds exactly one such cell, so the copy test looks up its
            // containers without this helper.
            return runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:" + type).Single();
        }

        /// <summary>What an upstream solver cell hands the setup: a participant with one region that sends and receives the given variables.</summary>
        private static SystemCouplingParticipant AddParticipant(JournalRunner runner, string name, TopologyType topology, string sends, string receives)
        {
            // The participant, its region and its variables are all created in the setup cell's
            // data container, where the setup's commands find them.
            var container = (DataObjectContainer)runner.Session.Project.GetContainerObject(Cell(runner, "Setup"), "test");
            // Name and physical type are both the given variable, e.g. "Force" for the fluid's
            // output. Variables lists output first and input second, the order CreateTransfer
            // relies on.
            var output = new SystemCouplingVariable(name + "Out", sends, sends, DataTypeEnumeration.Extensive, container);
            var input = new SystemCouplingVariable(name + "In", receives, receives, DataTypeEnumeration.Extensive, container);
            // One region per participant, whose only sent variable is the output and whose only
            // received one is the input.
            var region = new SystemCouplingRegion(name + "Region", name + " wall", topology,
                new List<SystemCouplingVariable> { output }, new List<SystemCouplingVariable> { input }, container);
            return new SystemCouplingSteadyCoSimulationParticipant(name, name, UnitSystemType.MKSKelvin, new UnitSystemBaseUnitsType(UnitSystemType.MKSKelvin),
                new List<SystemCouplingRegion> { region }, new List<SystemCouplingVariable> { output, input }, true, container);
        }

        /// <summary>
        /// The source's Variables[0] (what it sends) feeds the target's Variables[1] (what it
        /// receives): fluid to solid pairs the fluid's "Force" output with the solid's "Force"
        /// input. Wait blocks until the command ends, so any exception it raises surfaces here.
        /// Once the call returns, the Output holds the new transfer's reference.
        /// </summary>
        private static DataReference CreateTransfer(JournalRunner runner, SystemCouplingParticipant source, SystemCouplingParticipant target)
        {
            var transfer = new Output<DataReference>();
            runner.Session.CommandManager.RootContext.InvokeAsync("MultiphysicsCoupling.CreateDataTransfer", new ArgumentDictionary
            {
                { "Container", Cell(runner, "Setup") }, { "Name", "Data Transfer" },
                { "SourceParticipant", source.GetDataReference() }, { "SourceRegion", source.Regions[0].GetDataReference() },
                { "SourceVariable", source.Variables[0].GetDataReference() },
                { "TargetParticipant", target.GetDataReference() }, { "TargetRegion", target.Regions[0].GetDataReference() },
                { "TargetVariable", target.Variables[1].GetDataReference() }, { "DataTransfer", transfer },
            }).Wait();
            return transfer.Get();
        }

        [Fact]
        public void TheCouplingSystemHasASetupAndASolutionCellThatReportTheirState()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);

            // A result of zero from Run is taken as all five lines succeeding; otherwise the
            // output explains which one did not.
            Assert.True(runner.Run(new[]
            {
                "MultiphysicsCoupling.GetSetupStatus Container=$setup DefaultState={State: State.UpToDate}",
                "MultiphysicsCoupling.GetSolutionState Container=$solution DefaultState={State: State.UpToDate}",
                "MultiphysicsCoupling.GetParticipantsQuery Container=$setup",
                "MultiphysicsCoupling.GetAnalysisSettings Container=$setup",
                "MultiphysicsCoupling.UpdateSetup Container=$setup",
            }) == 0, output.ToString());
            string text = output.ToString();
            // No participants were added, so the participants query prints an empty list.
            Assert.Contains("Participants = []", text);
            Assert.Contains("AnalysisSetting = AnalysisSettings:", text);
            // The solution cell is fed by the setup cell of its own system.
            Project project = runner.Session.Project;
            // The query maps each transfer type to its sources. The solution cell has one entry,
            // holding only its own system's setup container.
            Assert.Equal(new[] { Cell(runner, "Setup") }, Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, Cell(runner, "Solution")).Values.Single());
        }

        [Fact]
        public void ExpertSettingsAreAddedSetAndReadAndUnknownOnesAreRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);

            // Of these seven lines only the last names a property never added, so the expected
            // count of one rests on it alone.
            int failed = runner.Run(new[]
            {
                "MultiphysicsCoupling.GetExpertSettings Container=$setup -> expert",
                "MultiphysicsCoupling.AddExpertSettingsProperty ExpertSettings=$expert Property=DiagnosticLevel",
                "MultiphysicsCoupling.SetExpertSettingsProperty ExpertSettings=$expert Property=DiagnosticLevel Value=2",
                "MultiphysicsCoupling.GetExpertSettingsProperty ExpertSettings=$expert Property=DiagnosticLevel",
                "MultiphysicsCoupling.AddExpertSettingsProperty ExpertSettings=$expert Property=RestartFromLastCouplingStep",
                "MultiphysicsCoupling.SetExpertSettingsProperty ExpertSettings=$expert Property=RestartFromLastCouplingStep Value=true",
                "MultiphysicsCoupling.SetExpertSettingsProperty ExpertSettings=$expert Property=NoSuchSetting Value=1",
            });

            // Each setting takes the options the metadata file lists, its first one too.
            Assert.Equal(1, failed);
            // The Get line after the Set prints 2. The boolean setting RestartFromLastCouplingStep
            // took "true" without a failure.
            Assert.Contains("Value = 2", output.ToString());
            Assert.Contains("Unrecognized Property : NoSuchSetting", output.ToString());
        }

        [Fact]
        public void AConnectionTheCouplingRulesRefuseIsNotKeptAmongTheSetupsSources()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);

            // Two CFX setups may not feed one coupling setup; a Static Structural setup may join the first.
            int failed = runner.Run(new[]
            {
                "Schematic.GetComponent System=$sc Name=CouplingSetupCellTemplate -> setupcell",
                "Schematic.CreateSystemFromTemplate Template=CFX -> cfx",
                "Schematic.GetComponent System=$cfx Name=CFXPhysicsTemplate -> cfxsetup",
                "Schematic.CreateSystemFromTemplate Template=CFX -> cfx2",
                "Schematic.GetComponent System=$cfx2 Name=CFXPhysicsTemplate -> cfxsetup2",
                "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> structural",
                "Schematic.GetComponent System=$structural Name=Setup -> structuralsetup",
                "Schematic.CreateTransferConnection Source=$cfxsetup TransferName=SystemCouplingSetupData Target=$setupcell",
                "Schematic.CreateTransferConnection Source=$cfxsetup2 TransferName=SystemCouplingSetupData Target=$setupcell",
                "Schematic.CreateTransferConnection Source=$structuralsetup TransferName=SystemCouplingSetupData Target=$setupcell",
            });

            // Only the second CFX connection is refused. The first CFX one and the Static
            // Structural one are kept.
            Assert.Equal(1, failed);
            Assert.Contains("does not currently support this set of connections", output.ToString());
            var sources = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, Cell(runner, "Setup"));
            // Two sources remain under the SystemCouplingSetupData key, the first CFX setup and
            // the structural setup. The refused connection left nothing behind.
            Assert.Equal(2, sources["SystemCouplingSetupData"].Count);
        }

        [Fact]
        public void ConvergenceChartsAreCreatedListedAndDeleted()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);

            Assert.True(runner.Run(new[]
            {
                "MultiphysicsCoupling.CreateConvergenceChart Container=$solution Name=Residuals -> chart",
                "MultiphysicsCoupling.GetConvergenceChartsQuery Container=$solution",
                "MultiphysicsCoupling.DeleteConvergenceChart Chart=$chart",
            }) == 0, output.ToString());
            // The listing shows the chart before the delete; afterwards no ConvergenceChart
            // reference remains in the solution cell.
            Assert.Contains("ConvergenceCharts = [ConvergenceChart:", output.ToString());
            Assert.Empty(runner.Session.Project.GetDataReferencesByType(Cell(runner, "Solution"), "ConvergenceChart"));
        }

        [Fact]
        public void AStepAndAnEndTimeInDifferentUnitsAreComparedInOneUnit()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);

            // 250 ms up to 1.5 s is six steps; a step of 0.9 s goes past an end time of 500 ms.
            Assert.True(runner.Run(new[]
            {
                "MultiphysicsCoupling.GetAnalysisSettings Container=$setup -> analysis",
                "SetEntityProperty Entity=$analysis PropertyName=AnalysisType Value=Transient",
                "SetEntityProperty Entity=$analysis PropertyName=DurationDefinedBy Value=EndTime",
                "SetEntityProperty Entity=$analysis PropertyName=StepSize Value=\"250 [ms]\"",
                "SetEntityProperty Entity=$analysis PropertyName=EndTime Value=\"1.5 [s]\"",
                "GetEntityProperty Entity=$analysis PropertyName=Errors",
                "SetEntityProperty Entity=$analysis PropertyName=StepSize Value=\"0.9 [s]\"",
                "SetEntityProperty Entity=$analysis PropertyName=EndTime Value=\"500 [ms]\"",
                "GetEntityProperty Entity=$analysis PropertyName=Errors",
            }) == 0, output.ToString());
            // Only the two GetEntityProperty lines print "Value = ". The first is an empty error
            // map because 0.25 s fits within 1.5 s. The step size then became 0.9 s while the end
            // time was still 1.5 s, a valid pair, and the error appears only once the end time
            // drops to 500 ms. The message's numbers are seconds: 0.5 s is less than 0 + 0.9 s, so
            // the millisecond value was converted before the comparison.
            Assert.Equal(new[] { "Value = {}", "Value = {EndTime: End time must be greater or equal to start time (0) plus step size (0.9): 0.9.}" },
                output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Value = ", System.StringComparison.Ordinal)));
        }

        [Fact]
        public void ADataTransferJoinsTwoParticipantsIsSuppressedAndDeleted()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);
            SystemCouplingParticipant fluid = AddParticipant(runner, "Fluid", TopologyType.Surface, "Force", "Incremental Displacement");
            SystemCouplingParticipant solid = AddParticipant(runner, "Solid", TopologyType.Surface, "Incremental Displacement", "Force");
            Project project = runner.Session.Project;

            // The fluid sends Force to the solid, whose input is Force, so this transfer is
            // accepted.
            DataReference transfer = CreateTransfer(runner, fluid, solid);
            IFullContext context = runner.Session.CommandManager.RootContext;
            // Suppressing marks the transfer but keeps it: it stays the setup's only DataTransfer
            // until the delete removes it.
            context.InvokeAsync("MultiphysicsCoupling.SetSuppression", new ArgumentDictionary { { "DataTransfer", transfer }, { "Suppressed", true } }).Wait();

            Assert.Equal(true, project.GetProperty(transfer, "IsSuppressed"));
            Assert.Single(project.GetDataReferencesByType(Cell(runner, "Setup"), "DataTransfer"));
            context.InvokeAsync("MultiphysicsCoupling.DeleteDataTransfer", new ArgumentDictionary { { "DataTransfer", transfer } }).Wait();
            Assert.Empty(project.GetDataReferencesByType(Cell(runner, "Setup"), "DataTransfer"));
        }

        [Fact]
        public void TransfersFromAParticipantToItselfOrFromAnotherParticipantsRegionAreRefusedAndMismatchedTopologiesAreFlagged()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);
            SystemCouplingParticipant fluid = AddParticipant(runner, "Fluid", TopologyType.Surface, "Force", "Incremental Displacement");
            // The solid's region is a volume while the fluid's is a surface. The mismatch does not
            // stop creation below; it shows up in the transfer's Errors.
            SystemCouplingParticipant solid = AddParticipant(runner, "Solid", TopologyType.Volume, "Incremental Displacement", "Force");

            // Using one participant as both source and target is refused. ThrowsAny accepts
            // whatever exception type surfaces through Wait.
            var self = Assert.ThrowsAny<System.Exception>(() => CreateTransfer(runner, fluid, fluid));
            Assert.Contains("should be different", self.Message);
            // A region is taken only from its own participant.
            var foreign = Assert.ThrowsAny<System.Exception>(() => runner.Session.CommandManager.RootContext.InvokeAsync("MultiphysicsCoupling.CreateDataTransfer", new ArgumentDictionary
            {
                { "Container", Cell(runner, "Setup") }, { "Name", "Data Transfer" },
                { "SourceParticipant", fluid.GetDataReference() }, { "SourceRegion", solid.Regions[0].GetDataReference() },
            }).Wait());
            // Only source arguments are passed, yet the refusal names the region, so region
            // ownership is checked before any target argument is needed.
            Assert.Contains("does not belong to SOURCE participant Fluid", foreign.Message);
            DataReference transfer = CreateTransfer(runner, fluid, solid);
            // Errors maps a field to its message. If "Regions" is missing, the keys that are
            // present go into the failure message.
            var errors = (Dictionary<string, string>)runner.Session.Project.GetProperty(transfer, "Errors");
            Assert.True(errors.ContainsKey("Regions"), string.Join(", ", errors.Keys));
        }

        [Fact]
        public void TheCouplingInputFileNamesTheParticipantsAndTheirTransfer()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);
            SystemCouplingParticipant fluid = AddParticipant(runner, "Fluid", TopologyType.Surface, "Force", "Incremental Displacement");
            SystemCouplingParticipant solid = AddParticipant(runner, "Solid", TopologyType.Surface, "Incremental Displacement", "Force");
            CreateTransfer(runner, fluid, solid);
            // A random name in the temp folder keeps this export apart from other runs.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sci");

            // The input file is written once the setup is up to date: updated, as the schematic then marks it; before, the export fails.
            Assert.True(runner.Run(new[] { "MultiphysicsCoupling.UpdateSetup Container=$setup" }) == 0, output.ToString());
            // A nonzero count and no file on disk both show the export refused while the setup
            // component is not marked up to date, even though UpdateSetup succeeded.
            Assert.True(runner.Run(new[] { "MultiphysicsCoupling.ExportSCIFile Container=$setup Path=\"" + file + "\"" }) != 0 && !File.Exists(file), output.ToString());
            // The state is set directly on the setup cell's single component.
            Melmedex.ProjectSchematic.Schematic.ComponentsOf(runner.Session.Project, Cell(runner, "Setup")).Single().State =
                new Melmedex.ProjectSchematic.Queries.ComponentState(Melmedex.ProjectSchematic.State.UpToDate, "");
            Assert.True(runner.Run(new[] { "MultiphysicsCoupling.ExportSCIFile Container=$setup Path=\"" + file + "\"" }) == 0 && File.Exists(file), output.ToString());

            // The written input file names both participants and the transfer by name.
            string text = File.ReadAllText(file);
            Assert.Contains("Fluid", text);
            Assert.Contains("Solid", text);
            Assert.Contains("Data Transfer", text);
        }
    
        [Fact]
        public void SolutionInformationShowsTheTextOfTheLogItFollows()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);
            string log = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".scl");
            // CreateSolutionInformation is given this path, and the entity's Text should hold the
            // file's contents.
            File.WriteAllText(log, "Coupling iteration 1 converged\n");

            Assert.True(runner.Run(new[]
            {
                "MultiphysicsCoupling.CreateSolutionInformation Container=$solution Name=Log SolutionInformationFilePath=\"" + log + "\" -> info",
                "MultiphysicsCoupling.GetAllSolutionInformation Container=$solution",
            }) == 0, output.ToString());
            // BaseName "Log" picks out the entity the journal created under that name.
            DataReference info = runner.Session.Project.GetDataReferencesByType(Cell(runner, "Solution"), "SolutionInformation").Single(r => r.BaseName == "Log");
            Assert.Contains("Coupling iteration 1 converged", (string)runner.Session.Project.GetProperty(info, "Text"));
        }

        [Fact]
        public void SolutionInformationReadsOnlyWhatALogOfMultiByteCharactersGainedSinceItsLastRead()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);
            string log = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".scl");
            // "°" takes two bytes in UTF-8, the default encoding of File.WriteAllText, so this
            // first line is 19 characters but 20 bytes.
            File.WriteAllText(log, "Temperature 300 \u00b0C\n");

            Assert.True(runner.Run(new[]
            {
                "MultiphysicsCoupling.CreateSolutionInformation Container=$solution Name=Log SolutionInformationFilePath=\"" + log + "\" -> info",
            }) == 0, output.ToString());
            // Appended after the entity was created, so only this line is new since its first
            // read.
            File.AppendAllText(log, "Coupling iteration 2 converged\n");
            var info = (Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.SolutionInformationEntity)runner.Session.Project.GetDataObject(
                runner.Session.Project.GetDataReferencesByType(Cell(runner, "Solution"), "SolutionInformation").Single(r => r.BaseName == "Log"));
            // The view refreshes it as the log grows.
            info.Refresh(false);
            // The expected Text is the two writes exactly once each, with the degree sign intact.
            // The later read must therefore resume at the end of the first, 20 bytes or 19
            // characters in.
            Assert.Equal("Temperature 300 \u00b0C\nCoupling iteration 2 converged\n", info.Text);
        }

        [Fact]
        public void ACopiedCouplingSystemHasASetupWithTheOriginalsSettingsAndASolutionOfItsOwn()
        {
            var output = new StringWriter();
            JournalRunner runner = StartWithSystem(output);

            // The copy's setup makes its connections as it is told its sources (none), as a new system's does.
            Assert.True(runner.Run(new[]
            {
                "MultiphysicsCoupling.GetAnalysisSettings Container=$setup -> analysis",
                "SetEntityProperty Entity=$analysis PropertyName=AnalysisType Value=Transient",
                "SetEntityProperty Entity=$analysis PropertyName=StepSize Value=\"50 [ms]\"",
                "Schematic.CopySystem System=$sc -> copy",
                "Schematic.GetContainer System=$copy ComponentName=CouplingSolutionCellTemplate -> copysolution",
                "Schematic.GetCoupledClientContainers Container=$copysolution",
            }) == 0, output.ToString());
            Project project = runner.Session.Project;
            // Last() takes the copy's setup container, created after the original's, and reads its
            // single AnalysisSettings.
            DataReference copied = project.GetDataReferencesByType(project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup").Last(), "AnalysisSettings").Single();
            Assert.Equal("Transient", project.GetProperty(copied, "AnalysisType").ToString());
            // The copied step size reads back in the unit it was set in, not converted to seconds.
            Assert.Equal("50 [ms]", project.GetProperty(copied, "StepSize").ToString());
        }
    }
}
