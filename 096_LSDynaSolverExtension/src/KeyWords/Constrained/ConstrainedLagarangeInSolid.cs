/*
 * Carries the field values of one *CONSTRAINED_LAGRANGE_IN_SOLID keyword. Thirty-two fields, each
 * ten columns wide, make 320 columns, or four runs of eight: slave through mcoup, start through
 * damp, cq through blockage, and iboxid through unused1. Mydef records the type, name and width of
 * each field once for all instances. GetDefinition2 repeats the names and widths with getters
 * bound to this instance. ToString puts a fixed header line before the writeDyna output.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    public class ConstrainedLagarangeInSolid : Constraint, IKeyWord, IKeyWordSubset
    {
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string>() { "*CONSTRAINED_LAGRANGE_IN_SOLID" };


        /// <summary>
        /// Each typeof here matches the declared type of the property with the same name.
        /// Integer-like fields such as slave, norm and ipenchk are long, the rest are double, and
        /// unused1 is string. A type change on one side only leaves this table disagreeing with the
        /// property it names.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(long), "slave", 10),
                Tuple.Create(typeof(long), "master", 10),
                Tuple.Create(typeof(long), "sstyp", 10),
                Tuple.Create(typeof(long), "mstyp", 10),
                Tuple.Create(typeof(long), "nquad", 10),
                Tuple.Create(typeof(long), "ctype", 10),
                Tuple.Create(typeof(long), "direc", 10),
                Tuple.Create(typeof(long), "mcoup", 10),
                Tuple.Create(typeof(double), "start", 10),
                Tuple.Create(typeof(double), "end", 10),
                Tuple.Create(typeof(double), "pfac", 10),
                Tuple.Create(typeof(double), "fric", 10),
                Tuple.Create(typeof(double), "frcmin", 10),
                Tuple.Create(typeof(long), "norm", 10),
                Tuple.Create(typeof(long), "normtyp", 10),
                Tuple.Create(typeof(double), "damp", 10),
                Tuple.Create(typeof(double), "cq", 10),
                Tuple.Create(typeof(double), "hmin", 10),
                Tuple.Create(typeof(double), "hmax", 10),
                Tuple.Create(typeof(long), "ileak", 10),
                Tuple.Create(typeof(double), "pleak", 10),
                Tuple.Create(typeof(long), "lcidpor", 10),
                Tuple.Create(typeof(long), "nvent", 10),
                Tuple.Create(typeof(long), "blockage", 10),
                Tuple.Create(typeof(long), "iboxid", 10),
                Tuple.Create(typeof(long), "ipenchk", 10),
                Tuple.Create(typeof(long), "intforc", 10),
                Tuple.Create(typeof(long), "ialesof", 10),
                Tuple.Create(typeof(double), "lagmul", 10),
                Tuple.Create(typeof(double), "pfacmm", 10),
                Tuple.Create(typeof(double), "thkf", 10),
                Tuple.Create(typeof(string), "unused1", 10)
            };
        /// <summary>
        /// Long and double properties default to 0, and unused1 defaults to null. A freshly built
        /// object reports those values until they are set.
        /// </summary>
        public long slave { get; set; }
        public long master { get; set; }
        public long sstyp { get; set; }
        public long mstyp { get; set; }
        public long nquad { get; set; }
        public long ctype { get; set; }
        public long direc { get; set; }
        public long mcoup { get; set; }
        public double start { get; set; }
        public double end { get; set; }
        public double pfac { get; set; }
        public double fric { get; set; }
        public double frcmin { get; set; }
        public long norm { get; set; }
        public long normtyp { get; set; }
        public double damp { get; set; }
        public double cq { get; set; }
        public double hmin { get; set; }
        public double hmax { get; set; }
        public long ileak { get; set; }
        public double pleak { get; set; }
        public long lcidpor { get; set; }
        public long nvent { get; set; }
        public long blockage { get; set; }
        public long iboxid { get; set; }
        public long ipenchk { get; set; }
        public long intforc { get; set; }
        public long ialesof { get; set; }
        public double lagmul { get; set; }
        public double pfacmm { get; set; }
        public double thkf { get; set; }
        public string unused1 { get; set; }




        /// <summary>
        /// Returns the static list itself rather than a copy, so it is the same instance on every
        /// call and for every object.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }


        /// <summary>
        /// Always returns the same one-entry list. The field is readonly, but the list it points to
        /// can still be changed through this getter.
        /// </summary>
        public List<string> Names
        {
            get { return _names; }
        }
        /// <summary>
        /// The setter stores whatever list it is given, null included, and the getter returns it
        /// unchanged. A new instance starts with an empty list.
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// The header here is a fixed literal that reads neither Names nor Options.
        /// </summary>
        public override string ToString()
        {
            string intro = "*CONSTRAINED_LAGRANGE_IN_SOLID\n";
            return intro + this.writeDyna();
        }

        /// <summary>
        /// Creates a new list on each call. Each lambda reads its property when invoked, so a list
        /// fetched early still reports later assignments. Entries follow Mydef one for one by name,
        /// position and width, and adding a field to one list without the other makes them describe
        /// different layouts. For example, start is the ninth entry in both lists. Eight ten-column
        /// fields come before it, so laid end to end it occupies columns 81 to 90.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>

                {
                    Tuple.Create<Func<object>, string, int>(() => slave, "slave", 10),
                    Tuple.Create<Func<object>, string, int>(() => master, "master", 10),
                    Tuple.Create<Func<object>, string, int>(() => sstyp, "sstyp", 10),
                    Tuple.Create<Func<object>, string, int>(() => mstyp, "mstyp", 10),
                    Tuple.Create<Func<object>, string, int>(() => nquad, "nquad", 10),
                    Tuple.Create<Func<object>, string, int>(() => ctype, "ctype", 10),
                    Tuple.Create<Func<object>, string, int>(() => direc, "direc", 10),
                    Tuple.Create<Func<object>, string, int>(() => mcoup, "mcoup", 10),
                    Tuple.Create<Func<object>, string, int>(() => start, "start", 10),
                    Tuple.Create<Func<object>, string, int>(() => end, "end", 10),
                    Tuple.Create<Func<object>, string, int>(() => pfac, "pfac", 10),
                    Tuple.Create<Func<object>, string, int>(() => fric, "fric", 10),
                    Tuple.Create<Func<object>, string, int>(() => frcmin, "frcmin", 10),
                    Tuple.Create<Func<object>, string, int>(() => norm, "norm", 10),
                    Tuple.Create<Func<object>, string, int>(() => normtyp, "normtyp", 10),
                    Tuple.Create<Func<object>, string, int>(() => damp, "damp", 10),
                    Tuple.Create<Func<object>, string, int>(() => cq, "cq", 10),
                    Tuple.Create<Func<object>, string, int>(() => hmin, "hmin", 10),
                    Tuple.Create<Func<object>, string, int>(() => hmax, "hmax", 10),
                    Tuple.Create<Func<object>, string, int>(() => ileak, "ileak", 10),
                    Tuple.Create<Func<object>, string, int>(() => pleak, "pleak", 10),
                    Tuple.Create<Func<object>, string, int>(() => lcidpor, "lcidpor", 10),
                    Tuple.Create<Func<object>, string, int>(() => nvent, "nvent", 10),
                    Tuple.Create<Func<object>, string, int>(() => blockage, "blockage", 10),
                    Tuple.Create<Func<object>, string, int>(() => iboxid, "iboxid", 10),
                    Tuple.Create<Func<object>, string, int>(() => ipenchk, "ipenchk", 10),
                    Tuple.Create<Func<object>, string, int>(() => intforc, "intforc", 10),
                    Tuple.Create<Func<object>, string, int>(() => ialesof, "ialesof", 10),
                    Tuple.Create<Func<object>, string, int>(() => lagmul, "lagmul", 10),
                    Tuple.Create<Func<object>, string, int>(() => pfacmm, "pfacmm", 10),
                    Tuple.Create<Func<object>, string, int>(() => thkf, "thkf", 10),
                    Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 10)
                };
        }
    }
}
