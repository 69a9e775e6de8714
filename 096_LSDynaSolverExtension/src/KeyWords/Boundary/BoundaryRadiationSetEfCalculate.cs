/*
 * Stores the fields of the keyword named in _names, *BOUNDARY_RADIATION_SET_VF_CALCULATE, and
 * writes them out. Mydef and GetDefinition2 describe ten fields in identical order: the first as
 * static types, the second as closures that read the current properties. ToString puts the fixed
 * header line in front of the text that KeyWordExtensionMethodClass.writeDyna builds.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    public class BoundaryRadiationSetEfCalculate : FEM.Boundary, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Options starts as an empty list rather than null. This class does not implement
        /// IComplexKeyWord, so it has no MainOption.
        /// </summary>
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string>(new[] { "*BOUNDARY_RADIATION_SET_VF_CALCULATE" });

        /// <summary>
        /// In the first group, six 10-wide integers plus a 20-wide unused1 make 60 + 20 = 80
        /// columns. In the second, selcid, semult and a 60-wide unused2 make 10 + 10 + 60 = 80.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Int64), "ssid",    10),
                Tuple.Create(typeof(Int64), "type",    10),
                Tuple.Create(typeof(Int64), "rad_grp", 10),
                Tuple.Create(typeof(Int64), "file_no", 10),
                Tuple.Create(typeof(Int64), "block",   10),
                Tuple.Create(typeof(Int64), "nint",    10),
                Tuple.Create(typeof(string), "unused1", 20),
                Tuple.Create(typeof(Int64), "selcid",  10),
                Tuple.Create(typeof(double), "semult",   10),
                Tuple.Create(typeof(string), "unused2", 60)
            };
        public Int64 ssid { get; set; }
        public Int64 type { get; set; }
        public Int64 rad_grp { get; set; }
        public Int64 file_no { get; set; }
        public Int64 block { get; set; }
        public Int64 nint { get; set; }
        public string unused1 { get; set; }
        public Int64 selcid { get; set; }
        public double semult { get; set; }
        public string unused2 { get; set; }

        public List<string> Names => _names;
        public List<string> Options { get => _options; set => _options = value; }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public override string ToString()
        {
            // The header carries no option suffix, and Options is not read here.
            return "*BOUNDARY_RADIATION_SET_VF_CALCULATE"
                   + "\n"
                   + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Ten entries mirroring Mydef. A lambda yields the value its property holds when the
            // lambda runs, not when this list was made.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => ssid,    "ssid",    10),
                Tuple.Create<Func<object>, string, int>(() => type,    "type",    10),
                Tuple.Create<Func<object>, string, int>(() => rad_grp, "rad_grp", 10),
                Tuple.Create<Func<object>, string, int>(() => file_no, "file_no", 10),
                Tuple.Create<Func<object>, string, int>(() => block,   "block",   10),
                Tuple.Create<Func<object>, string, int>(() => nint,    "nint",    10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 20),
                Tuple.Create<Func<object>, string, int>(() => selcid,  "selcid",  10),
                Tuple.Create<Func<object>, string, int>(() => semult,   "semult",   10),
                Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 60),
            };
        }
    }
}
