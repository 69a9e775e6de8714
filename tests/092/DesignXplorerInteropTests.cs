/*
 * Tests the DesignXplorer interop layer in three ways: creating the session manager, running the
 * example executable under mono, and driving `UnmanagedParameterHelper`. For the helper, the
 * private doubles `Parameter`, `Continuous` and `Discrete` implement the engine interfaces with
 * in-memory state. `Parameter` records each attribute together with a tag for the setter that
 * stored it, so a test can see which typed `AddOrChange` method the helper chose. The level
 * doubles expose their lists and indices, so level lookups can be checked directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.Interop;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melviren.ParameterManager.Unmanaged;
using Xunit;

namespace Melmedex.Tests.P092
{
    public class DesignXplorerInteropTests
    {
        [Fact]
        public void SessionManagerIsCreatedThroughMiniComAndTheLicenceStaysRefused()
        {
            // The wrapper asks MiniCom for its own class, which the engine's stand-in serves; the licence still reports a failure.
            Assert.NotNull(new SessionMgr());
            Assert.True(NativeMethods.HasDesignXplorerLicenseFailure());
        }

        [Fact]
        public void TheExampleRunsOverTheEngineBesideIt()
        {
            // The example run from its own build folder, as the README runs it: the engine's stand-in is laid out there.
            string example = Path.Combine(Path.GetDirectoryName(typeof(DesignXplorerInteropTests).Assembly.Location),
                "../../../examples/092_DesignXplorerInterop/bin/Debug/092_DesignXplorerInterop.exe");
            // The example executable is run through mono, and its standard output is redirected so
            // the printed parameter value can be checked.
            var start = new ProcessStartInfo("mono", "\"" + example + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before waiting; waiting first could stall the child
                // once the redirected pipe buffer fills.
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the example did not end");
                Assert.Contains("Parameter value: 2.5", output);
                // Besides printing the value, the example must end with exit code 0.
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void ContinuousValueWithLevelsIsSetByItsLevel()
        {
            // The collection initializer adds 1.0, 2.5 and 4.0 to the read-only `Levels` list, and
            // `UseLevels` is set so the helper works by level.
            var levels = new Continuous { UseLevels = true, Levels = { 1.0, 2.5, 4.0 } };
            var parameter = new Parameter(levels);

            // The string "2.5" is expected to resolve to the level at index 1, since 2.5 is the
            // second entry of the list.
            UnmanagedParameterHelper.SetParameterValue(parameter, "2.5");
            Assert.Equal(1, levels.CurrentLevelIndex);
            Assert.Equal(2.5, UnmanagedParameterHelper.GetParameterValue(parameter));
            // 3.0 is not among the levels; `IndexOf` yields -1, and the helper is expected to
            // throw ApplicationException.
            Assert.Throws<ApplicationException>(() => UnmanagedParameterHelper.SetParameterValue(parameter, 3.0));

            var plain = new Continuous();
            // Sets lower bound 0, upper bound 10 and initial value 3 with a null final argument.
            // The assertion below expects the current value to be set to the initial value as
            // well.
            UnmanagedParameterHelper.SetParameterFields(new Parameter(plain), 0.0, 10.0, 3.0, null);
            Assert.Equal((0.0, 10.0, 3.0, 3.0), (plain.LowerBound, plain.UpperBound, plain.InitialValue, plain.CurrentValue));
        }

        [Fact]
        public void DiscreteValueIsTheRepresentativeValueOfItsLevel()
        {
            var discrete = new Discrete();
            var parameter = new Parameter(discrete);

            // 20 is a multiple of 10 no greater than 30, so the double's index lookup gives 20 /
            // 10 = 2.
            UnmanagedParameterHelper.SetParameterValue(parameter, 20);
            Assert.Equal(2, discrete.CurrentLevelIndex);
            // Reading back returns the representative form of level 2, which is its label rather
            // than the number 20.
            Assert.Equal("level 2", UnmanagedParameterHelper.GetParameterValue(parameter));
            // 7 % 10 is 7, so the lookup gives -1 and the helper is expected to refuse the value.
            Assert.Throws<ApplicationException>(() => UnmanagedParameterHelper.SetParameterValue(parameter, 7));
            // A value container of neither level type reads back as null, and writing to one
            // throws.
            Assert.Null(UnmanagedParameterHelper.GetParameterValue(new Parameter(new object())));
            Assert.Throws<ApplicationException>(() => UnmanagedParameterHelper.SetParameterValue(new Parameter(new object()), 1));
        }

        [Fact]
        public void AttributesAreStoredByTheirValueType()
        {
            var parameter = new Parameter(new Continuous());
            UnmanagedParameterHelper.AddOrChangeAttribute(parameter, UnmanagedParameterHelper.ATTRIB_PDSOUTPUTTYPE, "Type", UnmanagedParameterHelper.PDSOUT_QUANTILE);
            UnmanagedParameterHelper.AddOrChangeAttribute(parameter, UnmanagedParameterHelper.ATTRIB_UNCERTAINTY, "Mean", 1.5);
            UnmanagedParameterHelper.AddOrChangeAttribute(parameter, UnmanagedParameterHelper.ATTRIB_INTRINSICTYPE, UnmanagedParameterHelper.ATTRIB_INTRINSICTYPE, "eNatureDiscrete");

            // The quantile output type is expected to be stored through the integer setter with
            // the value 0x4657.
            Assert.Equal(("int", (object)0x4657), parameter.Attributes[UnmanagedParameterHelper.ATTRIB_PDSOUTPUTTYPE]);
            Assert.Equal(("double", (object)1.5), parameter.Attributes[UnmanagedParameterHelper.ATTRIB_UNCERTAINTY]);
            // With the PDS output type attribute present, the parameter counts as PDS and not as
            // optimisation.
            Assert.True(UnmanagedParameterHelper.IsPds(parameter));
            Assert.False(UnmanagedParameterHelper.IsOpt(parameter));
            // The intrinsic type comes from the stored string attribute, not from the double's
            // fixed `Nature`, which is always continuous.
            Assert.Equal(ParameterNature.eNatureDiscrete, UnmanagedParameterHelper.GetIntrinsicTypeAttributeValue(parameter));
            // A parameter lacking the intrinsic type attribute is expected to report continuous.
            Assert.Equal(ParameterNature.eNatureContinuous, UnmanagedParameterHelper.GetIntrinsicTypeAttributeValue(new Parameter(null)));
        }

        // Test doubles of the engine's parameter objects: what the helper reads and writes, nothing more.
        private class Parameter : IParameterItf
        {
            public Parameter(object value) { ValueContainer = value; }
            /// <summary>
            /// Keyed by attribute name; re-adding a name overwrites its entry, and the string tag
            /// records which setter wrote it.
            /// </summary>
            public readonly Dictionary<string, (string, object)> Attributes = new Dictionary<string, (string, object)>();
            public object ValueContainer { get; }
            /// <summary>
            /// Ignores the value type name and throws KeyNotFoundException for an attribute never
            /// set.
            /// </summary>
            public object GetAttributeValue(string attributeName, string valueTypeName) => Attributes[attributeName].Item2;
            public void AddOrChangeIntegerAttribute(string attributeName, string valueTypeName, int newVal) => Attributes[attributeName] = ("int", newVal);
            public void AddOrChangeDoubleAttribute(string attributeName, string valueTypeName, double newVal) => Attributes[attributeName] = ("double", newVal);
            public void AddOrChangeStringAttribute(string attributeName, string valueTypeName, string newVal) => Attributes[attributeName] = ("string", newVal);
            public bool HasAttribute(string attributeName) => Attributes.ContainsKey(attributeName);
            public void RemoveAttribute(string attributeName) => Attributes.Remove(attributeName);
            /// <summary>
            /// Members that throw NotSupportedException are ones the helper is not expected to use;
            /// a call to them fails the test.
            /// </summary>
            public IParameterTemplateItf Template => throw new NotSupportedException();
            public IDistributionItf Distribution { get; set; }
            public void DetachDistribution() { }
            public ParameterNature Nature => ParameterNature.eNatureContinuous;
            public ParameterAccess Access => ParameterAccess.eInput;
            public string Expression { get; set; }
            public void ChangeNature(ParameterNature newNature) { }
            public string ID => "P1";
            IAttributeCollectionItf IParameterItf.Attributes => throw new NotSupportedException();
            public string Caption { get; set; }
            public bool Dirty { get; set; }
            public string ExpressionID { get; set; }
            public bool Disabled { get; set; }
            public bool UseLevels { get; set; }
            public bool IsDuplicate => false;
            public string DuplicateID => null;
        }

        private class Continuous : IContinuousItf
        {
            public readonly List<double> Levels = new List<double>();
            public double CurrentValue { get; set; }
            public double UpperBound { get; set; }
            public double LowerBound { get; set; }
            public double InitialValue { get; set; }
            public ParameterNature Nature => ParameterNature.eNatureContinuous;
            public ParameterAccess Access => ParameterAccess.eInput;
            public void AddLevel(double dLevel) => Levels.Add(dLevel);
            public void ClearLevels() => Levels.Clear();
            public int CurrentLevelIndex { get; set; }
            /// <summary>
            /// Uses exact double equality, and returns -1 for a value that is not a level.
            /// </summary>
            public int get_IndexOfLevel(double dLevel) => Levels.IndexOf(dLevel);
            /// <summary>
            /// An index outside the list throws ArgumentOutOfRangeException.
            /// </summary>
            public double get_LevelByIndex(int lIndex) => Levels[lIndex];
            public int NumberOfLevels => Levels.Count;
            public int NumberOfSteps { get; set; }
            public double StepInterval { get; set; }
            public StepDefinition StepDefinition { get; set; }
            public bool UseLevels { get; set; }
            public void RemoveLevel(int index) => Levels.RemoveAt(index);
        }

        // Levels 0, 10, 20, 30, each represented by its label.
        private class Discrete : IDiscreteItf
        {
            public int LowerBound { get; set; }
            public int UpperBound { get; set; }
            public int InitialValueIndex { get; set; }
            public int CurrentLevelIndex { get; set; }
            /// <summary>
            /// For example, 30 maps to 3, while 35 and 40 map to -1. A boxed value that is not an
            /// int throws InvalidCastException.
            /// </summary>
            public int get_IndexOfLevel(object vtLevel) => (int)vtLevel % 10 == 0 && (int)vtLevel <= 30 ? (int)vtLevel / 10 : -1;
            /// <summary>
            /// The representative form is the label "level n"; otherwise the level's number, n *
            /// 10, is returned.
            /// </summary>
            public object get_LevelByIndex(int lIndex, bool bRepresentative) => bRepresentative ? "level " + lIndex : (object)(lIndex * 10);
            public int get_NumberOfLevels(bool bRepresentative) => 4;
            public void AddLevel(object vtLevel) => throw new NotSupportedException();
            public void ClearLevels() => throw new NotSupportedException();
        }
    }
}
