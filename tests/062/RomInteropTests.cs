/*
 * Round-trips the ROM interop types through a temporary file. SnapshotCache stores pairs of input
 * and output UserPoints together with a snapshot file name, and Results stores component data by
 * id. Both are written with Save and read back into a new instance with Resume. UserPoint acts as
 * a map from name to value, and reading a missing name throws RomInteropException.
 */
using System;
using System.IO;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Snapshot;
using Xunit;

namespace Melmedex.Tests.P062
{
    public class RomInteropTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, Save writes over it, and Dispose deletes it after
        /// each test.
        /// </summary>
        private readonly string _file = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void SnapshotPointsRoundTripThroughCacheFile()
        {
            // As the design of experiments is written to the cache (017's RomBuilderUtilities).
            using (var cache = new SnapshotCache())
            using (var input = new UserPoint())
            using (var output = new UserPoint())
            {
                input.SetValue("p1", 2.5);
                // Setting p1 a second time replaces 2.5, so the resumed point holds 1.25.
                input.SetValue("p1", 1.25);
                input.SetValue("p2", -3);
                output.SetValue("r1", 1e-7);
                cache.Push(input, output, "dp1.rsnp");
                cache.Save(_file);

                using (var resumed = new SnapshotCache())
                {
                    resumed.Resume(_file);
                    Assert.Equal(1u, resumed.Count);
                    var entry = resumed.GetEntry(0);
                    Assert.Equal("dp1.rsnp", entry.SnapshotFile);
                    // Equals compares the values: the point read back from the file is a separate
                    // object, yet it equals input.
                    Assert.True(entry.InputPoint.Equals(input));
                    Assert.Equal(1.25, entry.InputPoint.GetValue("p1"));
                    Assert.Equal(1e-7, entry.OutputPoint.GetValue("r1"));
                    Assert.False(entry.OutputPoint.Equals(input));
                    // Calling GetEntry(0) twice returns the same InputPoint object each time.
                    Assert.Same(entry.InputPoint, resumed.GetEntry(0).InputPoint);
                }
            }
        }

        [Fact]
        public void PointValuesAreCopiedClearedAndReportedWhenMissing()
        {
            using (var a = new UserPoint())
            using (var b = new UserPoint())
            {
                a.SetValue("p", 4);
                // CopyTo puts a's values into b, after which the two points compare equal.
                a.CopyTo(b);
                Assert.True(b.HasValue("p"));
                Assert.True(a.Equals(b));

                // Clearing b does not touch a, which still holds p.
                b.Clear();
                Assert.False(b.HasValue("p"));
                Assert.True(a.HasValue("p"));
                double value = 7;
                // On a miss, TryGetValue returns false and leaves the ref value at 7. On a hit it
                // overwrites the value with 4.
                Assert.False(b.TryGetValue("p", ref value));
                Assert.Equal(7, value);
                Assert.True(a.TryGetValue("p", ref value));
                Assert.Equal(4, value);
                // GetValue has no fallback: it throws, and the message names the missing key.
                Assert.Contains("p", Assert.Throws<RomInteropException>(() => b.GetValue("p")).Message);
            }
        }

        [Fact]
        public void ComponentDataRoundTripsAndKeepsToItsExpectedCount()
        {
            using (var results = new Results())
            {
                // The last argument is the expected number of entity values. Two AddValue calls
                // fill it and a third throws; adding a second component with the same id also
                // throws.
                var data = results.AddComponentData("temperature", "nodes", 2);
                data.AddValue(17, 1.5);
                data.AddValue(3, -2);
                Assert.Throws<RomInteropException>(() => data.AddValue(4, 0));
                Assert.Throws<RomInteropException>(() => results.AddComponentData("temperature", "nodes", 1));
                results.Save(_file);
            }
            using (var results = new Results())
            {
                results.Resume(_file);
                var data = results.GetComponentData("temperature");
                Assert.Equal(("temperature", "nodes", 2u, 2u), (data.ComponentId, data.SupportId, data.ExpectedEntityValueCount, data.AssignedEntityValueCount));
                // GetValue takes an index in insertion order. Index 1 is the second value added,
                // entity 3 with -2; index 2 is past the count and throws.
                data.GetValue(1, out uint entityId, out double value);
                Assert.Equal((3u, -2.0), (entityId, value));
                Assert.Throws<RomInteropException>(() => data.GetValue(2, out entityId, out value));
                Assert.Throws<RomInteropException>(() => results.GetComponentData("pressure"));
            }
        }
    }
}
