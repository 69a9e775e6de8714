/*
 * Builds a folder of tab-separated parameter and field descriptions plus whitespace-separated
 * snapshot tables, opens it as a Project, and checks the parsed metadata, field evaluation at
 * chosen parameter values, and the rejection of bad paths, values and components. The constructor
 * writes the files before each fact and Dispose deletes the folder afterwards, so a fact may
 * append to or delete files freely. Each Result is bound to one field and one component index. It
 * evaluates either from its own ParametersValues map or after taking over the project's parameter
 * values through SetParametersValueFromProject.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.DesignXplorer.RomApi.DataModel;
using Xunit;

namespace Melmedex.Tests.P019
{
    public class RomApiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so each fact gets its own GUID-named folder
        /// and never sees another fact's edits.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "rom019-" + Guid.NewGuid().ToString("N"));

        public RomApiTests()
        {
            // Two parameters, a scalar field on 2 nodes and a vector field on 1 node.
            Directory.CreateDirectory(_folder);
            // Each parameter line holds id, caption, quantity, unit, min and max. The first fact
            // expects the quantity "LENGTH" to come back as "Length".
            File.WriteAllText(Path.Combine(_folder, "parameters.txt"), "p:length\tLength\tLENGTH\tmm\t0\t10\np:load\tLoad\tforce\tN\t0\t100\n");
            // Each field line holds id, caption, quantity, unit, node count, table file, and then
            // one caption per component, so one caption gives a scalar field and three give a
            // vector field.
            File.WriteAllText(Path.Combine(_folder, "fields.txt"),
                "f:temp\tTemperature\ttemperature\tC\t2\ttemp.txt\tTemperature\n" +
                "f:disp\tDeformation\tdeformation\tm\t1\tdisp.txt\tDeformation X\tDeformation Y\tDeformation Z\n");
            // Each row is a snapshot: the length and load values, then one number per node and
            // component. Here the rows are length 0 → 10, 20 and length 10 → 30, 40, with load 0
            // in both.
            File.WriteAllText(Path.Combine(_folder, "temp.txt"), "0 0 10 20\n10 0 30 40\n");
            // One node with three components. The row at length 10 and load 100 holds 4, 5, 6.
            File.WriteAllText(Path.Combine(_folder, "disp.txt"), "0 0 1 2 3\n10 100 4 5 6\n");
        }

        public void Dispose()
        {
            // Recursive, because the facts add and replace files inside the folder.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void OpensProjectListsItAndEvaluatesFieldAtParameterPoint()
        {
            using (var project = new Project(_folder))
            {
                // Sorted before comparing, so the test does not depend on the order in which the
                // project lists its parameters.
                Assert.Equal(new[] { "p:length", "p:load" }, project.Parameters.Select(p => p.Id).OrderBy(i => i));
                var length = project.GetParameterById("p:length");
                Assert.Equal(("Length", "Length", "mm", 0.0, 10.0), (length.Caption, length.Quantity, length.Unit, length.Min, length.Max));

                var temp = project.GetFieldById("f:temp");
                // Dimension counts the components, and mesh support size is the node count from
                // the field line.
                Assert.Equal(("Temperature", "Temperature", "C", 1, 2, false), (temp.Caption, temp.Quantity, temp.Unit, temp.Dimension, temp.MeshSupportSize, temp.IsVector));
                Assert.Equal(Path.Combine(_folder, "temp.txt"), temp.RomFilePath);
                var disp = project.GetFieldById("f:disp");
                Assert.True(disp.IsVector);
                // With a field caption of "Deformation", each component keeps only what follows
                // that prefix. The captionless field in the next fact keeps its full caption.
                Assert.Equal(new[] { "X", "Y", "Z" }, disp.ComponentCaptions);

                // The third argument is the component index: 0 for the scalar temperature, 1 for
                // the second displacement component.
                using (var onSnapshot = new Result("", temp, 0))
                using (var between = new Result("", temp, 0))
                using (var component = new Result("", disp, 1))
                {
                    // Length 10 lies exactly on the second row, so the values are that row's 30
                    // and 40.
                    onSnapshot.ParametersValues["p:length"] = 10;
                    onSnapshot.Evaluate();
                    Assert.Equal(new[] { 30.0, 40.0 }, onSnapshot.Values);

                    // Length 5 is halfway between the rows at 0 and 10, so each node gets the
                    // midpoint: (10+30)/2 = 20 and (20+40)/2 = 30.
                    length.Value = 5;
                    between.SetParametersValueFromProject();
                    between.Evaluate();
                    Assert.Equal(new[] { 20.0, 30.0 }, between.Values);

                    // This point is exactly the second displacement row, and component 1 of 4, 5,
                    // 6 is 5.
                    component.ParametersValues["p:length"] = 10;
                    component.ParametersValues["p:load"] = 100;
                    component.Evaluate();
                    Assert.Equal(new[] { 5.0 }, component.Values);
                }
            }
        }

        [Fact]
        public void FieldWithoutCaptionKeepsItsComponentCaptions()
        {
            // The caption column is empty, between two tabs.
            File.AppendAllText(Path.Combine(_folder, "fields.txt"), "f:plain\t\tpressure\tPa\t2\ttemp.txt\tPressure\n");
            using (var project = new Project(_folder))
                Assert.Equal(new[] { "Pressure" }, project.GetFieldById("f:plain").ComponentCaptions);
        }

        [Fact]
        public void RejectsBadPathsValuesAndComponents()
        {
            // A blank path is rejected as an argument before any directory lookup.
            Assert.Throws<ArgumentException>(() => new Project(" "));
            Assert.Throws<DirectoryNotFoundException>(() => new Project(Path.Combine(_folder, "none")));
            File.Delete(Path.Combine(_folder, "disp.txt"));
            // A table named in fields.txt but missing makes opening fail with a plain Exception
            // whose message names the file.
            var native = Assert.Throws<Exception>(() => new Project(_folder));
            Assert.Contains("disp.txt", native.Message);
            // A single-row table is enough for the project to open.
            File.WriteAllText(Path.Combine(_folder, "disp.txt"), "0 0 1 2 3\n");

            using (var project = new Project(_folder))
            {
                var length = project.GetParameterById("p:length");
                // Both 10.5 (above max 10) and -1 (below min 0) are refused, and the value stays
                // at its min of 0.
                Assert.Throws<ArgumentException>(() => length.Value = 10.5);
                Assert.Throws<ArgumentException>(() => length.Value = -1);
                Assert.Equal(0, length.Value);

                var temp = project.GetFieldById("f:temp");
                // The temperature field has one component, so index 1 is out of range.
                Assert.Throws<ArgumentOutOfRangeException>(() => temp.Evaluate(1));
                using (var result = new Result("", temp, 0))
                {
                    // The project defines no parameter with this id, and evaluation fails with a
                    // message that names it.
                    result.ParametersValues["p:width"] = 1;
                    Assert.Contains("p:width", Assert.Throws<Exception>(() => result.Evaluate()).Message);
                }
            }
        }
    }
}
