/*
 * Test implementations of the post-processing host objects a reader receives. `Step` describes a
 * requested state either by set number or by time. `Collector` stores whatever arrays a reader
 * sets per id and reports values and lengths in the order of its `Ids`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Post;

namespace Melmedex.Tests.P095
{
    /// <summary>A step request as the post-processing host hands it to a reader.</summary>
    public sealed class Step : IStepInfo
    {
        public int Set { get; set; }
        public double Time { get; set; }
        public StepDefineByEnum DefineBy { get; set; }

        public static Step BySet(int set) { return new Step { Set = set, DefineBy = StepDefineByEnum.Set }; }
        /// <summary>
        /// Time-defined steps carry set -1, so only `Time` identifies the state.
        /// </summary>
        public static Step ByTime(double time) { return new Step { Set = -1, Time = time, DefineBy = StepDefineByEnum.Time }; }
    }

    /// <summary>Collects the values a reader sets for the requested ids.</summary>
    public sealed class Collector : IResultCollector
    {
        public readonly Dictionary<int, double[]> ById = new Dictionary<int, double[]>();

        public Collector(params int[] ids) { Ids = ids; }

        public int[] Ids { get; }
        /// <summary>
        /// Concatenates the arrays in `Ids` order; an id the reader never set throws
        /// KeyNotFoundException.
        /// </summary>
        public double[] Values => Ids.SelectMany(i => ById[i]).ToArray();
        public int[] Indices => throw new NotSupportedException();
        public int[] Lengths => Ids.Select(i => ById[i].Length).ToArray();
        public bool HasImaginary => false;
        public int ComponentCount => throw new NotSupportedException();
        /// <summary>
        /// Reports only the requested ids, which lets a reader skip all others.
        /// </summary>
        public bool ContainsId(int id) { return Ids.Contains(id); }
        public int FieldCountForId(int id) { return ById[id].Length; }
        public void SetAllValues(IEnumerable<double> values) { throw new NotSupportedException(); }
        public void SetAllValues(double[] values) { throw new NotSupportedException(); }
        public void SetValues(int id, IEnumerable<double> values) { ById[id] = values.ToArray(); }
        /// <summary>
        /// Replaces any earlier values for the id; `ToArray` stores a copy, so later changes to the
        /// caller's array are not seen.
        /// </summary>
        public void SetValues(int id, double[] values) { ById[id] = values.ToArray(); }
        public void SetImaginaryValues(int id, IEnumerable<double> values) { throw new NotSupportedException(); }
        public void SetImaginaryValues(int id, double[] values) { throw new NotSupportedException(); }
        /// <summary>
        /// Clears all stored values so the collector can be reused for another result.
        /// </summary>
        public void Reset() { ById.Clear(); }
    }
}
