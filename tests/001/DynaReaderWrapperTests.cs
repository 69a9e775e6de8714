using System;
using System.IO;
using System.Linq;
using ACTLSDynaReader;
using IronPython.Hosting;
using LSDYNAReader;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.Tests.P095;
using Xunit;

namespace Melmedex.Tests.P001
{
    // The readers keep the word size of the file last opened in one static, so they run one at a time.
    [Collection("d3plot")]
    public class DynaReaderWrapperTests
    {
        private static string NewD3plot(int wordSize, string units = null)
        {
            return D3plotWriter.WriteD3plot(Path.Combine(Path.GetTempPath(), "p001-" + Guid.NewGuid().ToString("N")), wordSize, units);
        }

        [Fact]
        public void DescribesTheResults()
        {
            var reader = new DynaReaderWrapperClass();
            Assert.Equal(17, reader.GetResultNames().Count());
            Assert.Equal(ResultLocationEnum.ElementNode, reader.GetResultLocation("S"));
            Assert.Equal(ResultLocationEnum.Element, reader.GetResultLocation("EROSION"));
            Assert.Equal(ResultTypeEnum.Vector, reader.GetResultType("U"));
            Assert.Equal(10, reader.GetComponentNames("S").Count());
            Assert.Equal("Moment", reader.GetComponentUnit("BEAM_TORSION_MX", "X"));
            Assert.True(reader.HasCustomFieldFactor("S"));
            Assert.Equal(3, reader.GetElementNodeFieldFactor("S", D3plotWriter.SolidId, ElementTypeEnum.kHex8));
            Assert.Equal(1, reader.GetElementNodeFieldFactor("S", D3plotWriter.ShellId, ElementTypeEnum.kQuad4));
        }

        [Theory]
        [InlineData(4)]
        [InlineData(8)]
        public void ReadsStepsAndValuesOfTheDirectoryItIsGiven(int wordSize)
        {
            // Created as the contact reader and the solver extension create it: by the class name
            // in the extension's script scope, then pointed at the solver directory.
            var engine = Python.CreateEngine();
            engine.Runtime.LoadAssembly(typeof(DynaReaderWrapperClass).Assembly);
            var scope = engine.CreateScope();
            engine.Execute("from ACTLSDynaReader import DynaReaderWrapperClass", scope);
            var reader = (DynaReaderWrapperClass)engine.Operations.CreateInstance(scope.GetVariable("DynaReaderWrapperClass"));
            reader.SetDirectory(NewD3plot(wordSize));

            Assert.Equal(D3plotWriter.Times, reader.TimeSteps);
            reader.SetCurrentStep(Step.BySet(3));
            Assert.Equal(2, reader.CurrentStep);      // the setter takes sets, the getter gives indices
            var collector = new Collector(108);
            reader.GetValues("U", collector);
            // No units file: solver values are taken as mm and MPa.
            Assert.Equal(new[] { 1.6e-3, 0, 0 }, collector.ById[108], new Tol());

            reader.SetDirectory(NewD3plot(wordSize, "SOLV_MKS"));
            reader.SetCurrentStep(Step.BySet(2));
            Assert.Equal(0.8e-3, reader.GetValues("U", 108).First(), 9);   // units are read by the constructor only
        }

        [Fact]
        public void BlendsTwoStepsForATimeBetweenThem()
        {
            var reader = new DynaReaderWrapperClass(new[] { NewD3plot(4, "SOLV_MKS") });
            reader.SetCurrentStep(Step.ByTime(1.5));
            Assert.Equal(1.2, reader.GetValues("U", 108).First(), 6);
            Assert.Equal(150, reader.GetValues("S", D3plotWriter.SolidId).First(), 4);
            // A time on a stored state reads that state alone.
            reader.SetCurrentStep(Step.ByTime(1.0));
            Assert.Equal(0.8, reader.GetValues("U", 108).First(), 6);
        }

        [Theory]
        [InlineData("SOLV_CGS", 1e-2, 0.1)]
        [InlineData("unknown", 1e-3, 1e6)]
        public void ConvertsByTheUnitsFile(string units, double length, double pressure)
        {
            var dir = NewD3plot(4, units);
            // Arguments as the host passes them: result file and directory, in either order.
            var reader = new DynaReaderWrapperClass(new[] { dir, Path.Combine(dir, "d3plot") });
            reader.SetCurrentStep(Step.BySet(2));
            Assert.Equal(0.8 * length, reader.GetValues("U", 108).First(), 9);
            Assert.Equal(100 * pressure, reader.GetValues("S", D3plotWriter.SolidId).First(), 6);
        }

        [Fact]
        public void DirectoryWithoutResultsGivesNoStepsAndNoValues()
        {
            var reader = new DynaReaderWrapperClass(new[] { Path.GetTempPath() });
            Assert.Empty(reader.TimeSteps);
            reader.SetCurrentStep(Step.BySet(1));
            Assert.Empty(reader.GetValues("U", 108));
        }
    }
}
