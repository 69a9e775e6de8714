/*
 * Checks the static conversions Addin uses for the Geometry cell: object states to stored integers
 * and back, unit codes to unit names, and how file paths are classified. Each test calls Addin
 * directly and shares no state with the others.
 */
using System;
using Melmedex.DesignModeler.Core;
using Melmedex.ProjectSchematic;
using Xunit;

namespace Melmedex.Tests.P014
{
    /// <summary>The rules the Geometry cell's state, parameters and files rest on.</summary>
    public class CellRuleTests
    {
        [Fact]
        public void ObjectStatesAreStoredAsTheirNumbersAndAnUnknownNumberNeedsAnUpdate()
        {
            // Each of these nine states must survive a round trip through its stored integer
            // unchanged.
            foreach (State state in new[] { State.eUpToDate, State.eUpstreamDataChanged, State.eAttentionRequired, State.eRequiresUpdate,
                State.eUpdateFailure, State.eNeedsAttention, State.ePending, State.eStalePending, State.eDesignPointRequiresUpdate })
                Assert.Equal(state, Addin.ConvertIntObjectState2EnumState(Addin.ConvertEnumState2IntObjectState(state)));
            Assert.Equal(5, Addin.ConvertEnumState2IntObjectState(State.eNeedsAttention));
            // An integer with no matching state, such as 42, falls back to eRequiresUpdate rather
            // than failing.
            Assert.Equal(State.eRequiresUpdate, Addin.ConvertIntObjectState2EnumState(42));
            // A state the cell doesn't store can't be set on it.
            Assert.Throws<Exception>(() => Addin.ConvertEnumState2IntObjectState(State.UpToDate));
        }

        [Fact]
        public void ParameterUnitsTravelAsTheModelersCodes()
        {
            // Quantity 1 is a length, so GetUnitInt's code must map back to the same name.
            Assert.Equal("mm", Addin.GetUnitString(1, Addin.GetUnitInt("mm")));
            Assert.Equal("in", Addin.GetUnitString(1, Addin.GetUnitInt("in")));
            // For quantity 2, an angle, code 1 is radian and code 0 is degree.
            Assert.Equal("radian", Addin.GetUnitString(2, 1));
            Assert.Equal("degree", Addin.GetUnitString(2, 0));
            // A quantity that is neither a length nor an angle has no unit.
            Assert.Equal("", Addin.GetUnitString(0, 4));
        }

        [Fact]
        public void RepositoryAndVariablePathsAreSpecialAndNotFiles()
        {
            Assert.True(Addin.IsFilePathSpecial("%PROJECT%/part.prt"));
            Assert.True(Addin.IsFilePathSpecial("wtws://server/part"));
            Assert.True(Addin.IsFilePathSpecial("/Repository/part"));
            Assert.False(Addin.IsFilePathSpecial("/tmp/part.prt"));
            Assert.False(Addin.IsFilePathSpecial(""));
            Assert.True(Addin.IsGeometryFileBGD("blade.bgd"));
            // A bare ".bgd" with nothing before the extension is not accepted.
            Assert.False(Addin.IsGeometryFileBGD(".bgd"));
        }
    }
}
