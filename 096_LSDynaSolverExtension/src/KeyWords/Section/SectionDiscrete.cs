/*
 * Models *SECTION_DISCRETE as a standalone Property rather than a beam subtype, so it writes its
 * own heading and keeps its own Names and Options. The tables list eleven fields in two groups of
 * 80 characters. The first group holds eight fields of width 10. The second holds cdl and tdl at
 * 10 each and unused3 at 60. GetDefinition returns the static typed table, and GetDefinition2
 * returns delegates over the live properties in the same order.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Section
{
    public class SectionDiscrete : Property, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// dro is the only integer besides ID, and the unused entries are strings. Keep the order,
        /// names and widths entry for entry equal to GetDefinition2, including the final width of
        /// 60.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(long), "ID", 10),
                Tuple.Create(typeof(long), "dro", 10),
                Tuple.Create(typeof(double), "kd", 10),
                Tuple.Create(typeof(double), "v0", 10),
                Tuple.Create(typeof(double), "cl", 10),
                Tuple.Create(typeof(double), "fd", 10),
                Tuple.Create(typeof(string), "unused1", 10),
                Tuple.Create(typeof(string), "unused2", 10),
                Tuple.Create(typeof(double), "cdl", 10),
                Tuple.Create(typeof(double), "tdl", 10),
                Tuple.Create(typeof(string), "unused3", 60),
            };

        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;
 
        public long id { get; set; }
        public long dro { get; set; }
        public double kd { get; set; }
        public double v0 { get; set; }
        public double cl { get; set; }
        public double fd { get; set; }
        public string unused1 { get; set; }
        public string unused2 { get; set; }
        public double cdl { get; set; }
        public double tdl { get; set; }
        public string unused3 { get; set; }

        /// <summary>
        /// Writes the heading line first, then the writeDyna text for this instance.
        /// </summary>
        public override string ToString() => $"*SECTION_DISCRETE\n{this.writeDyna()}";

        #region KeyWord implementation
        /// <summary>
        /// Returns the shared private list holding the single keyword name, so edits by a caller
        /// persist.
        /// </summary>
        public List<string> Names => _names;

        private List<string> _options = new List<string>();
        /// <summary>
        /// The setter replaces the list outright and accepts null.
        /// </summary>
        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }

        private readonly List<string> _names = new List<string>{"*SECTION_DISCRETE"};

        /// <summary>
        /// A fresh list is built per call. Each delegate reads its property only when invoked, so
        /// the values reflect the object's state at that moment.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
                          new List<Tuple<Func<object>, string, int>>
                               {   
                                   Tuple.Create<Func<object>, string, int>(()=>ID, "ID", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>dro, "dro", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>kd, "kd", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>v0, "v0", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>cl, "cl", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>fd, "fd", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>unused1, "unused1", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>unused2, "unused2", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>cdl, "cdl", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>tdl, "tdl", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>unused3, "unused3", 60)
                               };


        #endregion //KeyWord implementation
    }
}
