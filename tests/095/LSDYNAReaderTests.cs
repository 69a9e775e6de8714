/*
 * Tests the LS-DYNA readers against files that `D3plotWriter` writes into a fresh temporary
 * directory, mostly for both 4- and 8-byte words. Each expected number comes from the writer's
 * formulas at the chosen state, scaled when a units file names solver units. Set numbers count
 * from 1, with set 1 at time 0 and set 3 at time 2. `ResultReader` and `ResultReader2` read the
 * d3plot family. `InterfaceResultReader` reads contact data and blends states by time; for other
 * results it calls an extension reader created through IronPython.
 */
using System;
using System.IO;
using System.Linq;
using LSDYNAReader;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.ACT.Interfaces.UserObject;
using Xunit;

namespace Melmedex.Tests.P095
{
    // The readers keep the word size of the file last opened in one static, so they run one at a time.
    [Collection("d3plot")]
    public class LSDYNAReaderTests
    {
        private static string NewDir()
        {
            // Each call gives a new directory, so every test writes its own file family.
            return Path.Combine(Path.GetTempPath(), "p095-" + Guid.NewGuid().ToString("N"));
        }

        // Created the way the extension host creates a reader class named in act.json: the
        // constructor taking the argument list, with the solver directory as its one argument.
        private static ResultReader Open(int wordSize, string units = null)
        {
            return new ResultReader(new[] { D3plotWriter.WriteD3plot(NewDir(), wordSize, units) });
        }

        [Theory]
        [InlineData(4)]
        [InlineData(8)]
        public void IndexesTheStatesOfTheWholeFamily(int wordSize)
        {
            var reader = Open(wordSize);
            // All three times are expected, including the last state stored in the continuation
            // file.
            Assert.Equal(D3plotWriter.Times, reader.TimeSteps);
            Assert.Equal(D3plotWriter.Times, reader.GetStepValues());
        }

        [Fact]
        public void DescribesTheModel()
        {
            var reader = Open(4);
            Assert.Equal(8u, reader.NumberOfNodes);
            Assert.Equal(1u, reader.NumberOfSolidElements);
            Assert.Equal(1u, reader.NumberOfShellElements);
            Assert.Equal(1u, reader.NumberOfBeamElements);
            Assert.Equal(8, reader.NodeCount);
            reader.SetCurrentStep(Step.BySet(1));
            // The element type found for an id decides the layout: 8 corners of 6 stresses for
            // the solid, 4 corners of 3 layers for the shell, none for an unknown id.
            Assert.Equal(48, reader.GetValues("S", D3plotWriter.SolidId).Count());
            // 72 is 4 corners times 3 layers times 6 stress components.
            Assert.Equal(72, reader.GetValues("S", D3plotWriter.ShellId).Count());
            Assert.Empty(reader.GetValues("S", 999));
        }

        [Theory]
        [InlineData(4)]
        [InlineData(8)]
        public void ReadsDisplacementsAndStressesInSolverUnitsConverted(int wordSize)
        {
            var reader = Open(wordSize, "SOLV_MPA");
            Assert.Contains("U", reader.GetResultNames());
            Assert.Equal(new[] { "X", "Y", "Z" }, reader.GetComponentNames("U"));
            Assert.Equal("Stress", reader.GetComponentUnit("S", "X"));
            Assert.Equal(ResultLocationEnum.ElementNode, reader.GetResultLocation("S"));
            Assert.Equal(ResultTypeEnum.Tensor, reader.GetResultType("S"));

            reader.SetCurrentStep(Step.BySet(3));    // last state, in d3plot01
            var collector = new Collector(108, 101);
            reader.GetValues("U", collector);
            // Node 108 is the writer's node 7. At time 2 it moves 0.1 * 2 * 8 = 1.6, and the units
            // file scales that by 1e-3.
            Assert.Equal(new[] { 0.1 * 2 * 8 * 1e-3, 0, 0 }, collector.ById[108], new Tol());
            Assert.Equal(new[] { 0.1 * 2 * 1 * 1e-3, 0, 0 }, collector.ById[101], new Tol());

            reader.SetCurrentStep(Step.BySet(2));
            var solid = reader.GetValues("S", D3plotWriter.SolidId).ToArray();
            // Set 2 is time 1, so the solid stresses are 100, 2, 3, 4, 5, 6, each scaled by 1e6.
            Assert.Equal(new[] { 100 * 1e6, 2e6, 3e6, 4e6, 5e6, 6e6 }, solid.Take(6), new Tol());
            var shell = reader.GetValues("S", D3plotWriter.ShellId).ToArray();
            // Layers come out as second, third, then first integration point.
            Assert.Equal(new[] { 12e6, 13e6, 11e6 }, new[] { shell[0], shell[24], shell[48] }, new Tol());
            // The beam's axial force, 1000t, is 1000 at time 1; it is expected three times and
            // without scaling.
            Assert.Equal(new[] { 1000.0, 1000, 1000 }, reader.GetValues("BEAM_AXIAL_FX", D3plotWriter.BeamId), new Tol());
            // The beam's fourth value is 3, and the expected bending moment is 3 scaled by 1e-3,
            // checked to 9 decimal places.
            Assert.Equal(3e-3, reader.GetValues("BEAM_BENDING_MY", D3plotWriter.BeamId).First(), 9);
        }

        [Fact]
        public void LastStateInSolverUnitsWhenNoUnitsFile()
        {
            var reader = Open(4);
            reader.SetCurrentStep(Step.BySet(-1));   // -1 is the last state
            // Without a units file, the last-state displacement of node 108 stays at the raw 1.6.
            Assert.Equal(0.1 * 2 * 8, reader.GetValues("U", 108).First(), 6);
        }

        [Fact]
        public void ValuesBeforeAnyStepIsChosenAreRefused()
        {
            var reader = Open(4);
            // `ToList` forces enumeration, so an exception raised lazily still surfaces inside
            // `Assert.Throws`.
            Assert.Throws<DataSetException>(() => reader.GetValues("U", 101).ToList());
        }

        [Fact]
        public void ArgumentListWithoutDirectoryIsRefused()
        {
            Assert.Throws<InvalidDirectoryException>(() => new ResultReader(new[] { "a", "b", "c" }));
        }

        [Fact]
        public void StringReaderNamesLocationsAndTypesForTheHost()
        {
            ResultReaderBase reader = new ResultReader2(new[] { D3plotWriter.WriteD3plot(NewDir(), 4) });
            Assert.Equal("elemnode", reader.GetResultLocation("S"));
            Assert.Equal("node", reader.GetResultLocation("U"));
            Assert.Equal("element", reader.GetResultLocation("EROSION"));
            Assert.Equal("vector", reader.GetResultType("U"));
            reader.CurrentStep = 2;
            // Step 2 is time 1, so node 101, the writer's node 0, has moved 0.1 * 1 * 1 = 0.1.
            Assert.Equal(0.1 * 1, reader.GetValues("U", 101).First(), 6);
        }

        [Theory]
        [InlineData(4)]
        [InlineData(8)]
        public void ReadsContactResultsBlendedInTime(int wordSize)
        {
            var dir = D3plotWriter.WriteIntfor(NewDir(), wordSize, "SOLV_MPA");
            ICustomContactResultReader reader = new InterfaceResultReader(dir);
            reader.SetContact(5);
            reader.SetContactSide(ContactSideEnum.Master);
            // Time 1.5 lies half way between states 2 and 3.
            reader.SetCurrentStep(Step.ByTime(1.5));
            var collector = new Collector(206, 201);
            reader.GetValues("Normal Pressure", collector);
            // The master segment has s = 1. Its pressure is 10t + 1, which at t = 1.5 gives 16,
            // scaled by 1e6.
            Assert.Equal(16 * 1e6, collector.ById[206][0], 3);
            Assert.Equal(0.0, collector.ById[201][0]);   // node 201 lies on the slave side only
            reader.GetValues("Contact Force", collector);
            // Node 206 is position j = 1 of the master segment, so its force (t + j, 2, 3) at t =
            // 1.5 is (2.5, 2, 3), with no scaling.
            Assert.Equal(new[] { 2.5, 2, 3 }, collector.ById[206], new Tol());

            reader.SetContactSide(ContactSideEnum.Slave);
            reader.SetCurrentStep(Step.BySet(3));
            reader.GetValues("Shear Pressure", collector);
            // The slave segment has s = 0, so its shear 1 + s is 1, scaled by 1e6.
            Assert.Equal(1e6, collector.ById[201][0], 3);
        }
        [Fact]
        public void ReadsAContactOfAnIdAbove32767InAListThatNamesAnotherSlaveSideTwice()
        {
            // The segments' contact 70000, then contact 7's slave side listed twice.
            var dir = D3plotWriter.WriteIntfor(NewDir(), 4, null, 70000, 7, 7);
            ICustomContactResultReader reader = new InterfaceResultReader(dir);
            reader.SetContact(70000);
            reader.SetContactSide(ContactSideEnum.Master);
            reader.SetCurrentStep(Step.BySet(3));
            var collector = new Collector(206);
            reader.GetValues("Normal Pressure", collector);
            // Without a units file, the master pressure in the last state is 10 * 2 + 1 = 21.
            Assert.Equal(21, collector.ById[206][0], 3);
        }

        [Fact]
        public void HandsOtherResultsToTheDisplacementReaderOfTheExtension()
        {
            // The solver and its extension as the host hands them over: script objects whose
            // scope names the displacement reader class.
            var engine = IronPython.Hosting.Python.CreateEngine();
            engine.Runtime.LoadAssembly(typeof(IUserSolver).Assembly);
            engine.Runtime.LoadAssembly(typeof(ACTLSDynaReader.DynaReaderWrapperClass).Assembly);
            var scope = engine.CreateScope();
            scope.SetVariable("engine", engine);
            scope.SetVariable("scope", scope);
            engine.Execute(@"
from ACTLSDynaReader import DynaReaderWrapperClass
from Melmedex.ACT.Interfaces.Common import IExtension
from Melmedex.ACT.Interfaces.UserObject import IUserSolver
class Extension(IExtension):
    ScriptEngine = property(lambda self: engine)
    ScriptScope = property(lambda self: scope)
class Solver(IUserSolver):
    Extension = property(lambda self: Extension())
solver = Solver()", scope);
            var dir = D3plotWriter.WriteIntfor(NewDir(), 4);
            D3plotWriter.WriteD3plot(dir, 4);
            // Both files share one directory. The reader is given the extension's reader class
            // name and the solver object from the script scope, and "U" is not one of its contact
            // results.
            var reader = new InterfaceResultReader(dir, "DynaReaderWrapperClass", (IUserSolver)scope.GetVariable("solver"));
            reader.SetCurrentStep(Step.BySet(3));
            var collector = new Collector(108);
            reader.GetValues("U", collector);
            Assert.Equal(1.6e-3, collector.ById[108][0], 9);
        }
    }

    /// <summary>
    /// Relative tolerance of 1e-6 times the larger of 1 and |a|: 1e8 allows a difference of 100,
    /// while values near zero get an absolute 1e-6.
    /// </summary>
    internal sealed class Tol : System.Collections.Generic.IEqualityComparer<double>
    {
        public bool Equals(double a, double b) { return System.Math.Abs(a - b) <= 1e-6 * System.Math.Max(1, System.Math.Abs(a)); }
        /// <summary>
        /// A constant hash keeps every value in one bucket, which stays consistent with an `Equals`
        /// that is not transitive.
        /// </summary>
        public int GetHashCode(double d) { return 0; }
    }
}
