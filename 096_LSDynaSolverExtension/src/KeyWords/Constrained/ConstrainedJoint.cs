/*
 * Represents one *CONSTRAINED_JOINT keyword of a chosen subtype. It has eight properties, six long
 * node fields and two doubles, each ten columns wide for eighty in all. Mydef and GetDefinition2
 * list the same fields in the same order, the first by type and the second by getters over the
 * live values. ToString builds the header from MainOption and appends the writeDyna text.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    public class ConstrainedJoint : IComplexKeyWord, IKeyWord, IKeyWordSubset
    {
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string>() { "*CONSTRAINED_JOINT" };

        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(long), "n1", 10),
                Tuple.Create(typeof(long), "n2", 10),
                Tuple.Create(typeof(long), "n3", 10),
                Tuple.Create(typeof(long), "n4", 10),
                Tuple.Create(typeof(long), "n5", 10),
                Tuple.Create(typeof(long), "n6", 10),
                Tuple.Create(typeof(double), "rps", 10),
                Tuple.Create(typeof(double), "damp", 10)
            };


        public long n1 { get; set; }
        public long n2 { get; set; }
        public long n3 { get; set; }
        public long n4 { get; set; }
        public long n5 { get; set; }
        public long n6 { get; set; }
        public double rps { get; set; }
        public double damp { get; set; }







        /// <summary>
        /// Holds only the base name and does not change with MainOption, so the subtype appears in
        /// ToString but not here.
        /// </summary>
        public List<string> Names
        {
            get { return _names; }
        }
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Protected, so a derived class can replace the default. The default REVOLUTE gives the
        /// header *CONSTRAINED_JOINT_REVOLUTE.
        /// </summary>
        protected string Mainoption = "REVOLUTE";

        public string MainOption
        {
            get { return Mainoption; }
            set { Mainoption = value; }
        }

        /// <summary>
        /// Appends the suffix without checks. A null MainOption concatenates as an empty string,
        /// which gives *CONSTRAINED_JOINT_ followed by a newline.
        /// </summary>
        public override string ToString()
        {
            string intro = "*CONSTRAINED_JOINT_"+MainOption +"\n";
            return intro + this.writeDyna();
        }

        /// <summary>
        /// Returns a fresh list on each call. Its lambdas read n1 through damp when invoked, so
        /// later assignments show through a list obtained earlier.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
                {
                    Tuple.Create<Func<object>, string, int>(() => n1, "n1", 10),
                    Tuple.Create<Func<object>, string, int>(() => n2, "n2", 10),
                    Tuple.Create<Func<object>, string, int>(() => n3, "n3", 10),
                    Tuple.Create<Func<object>, string, int>(() => n4, "n4", 10),
                    Tuple.Create<Func<object>, string, int>(() => n5, "n5", 10),
                    Tuple.Create<Func<object>, string, int>(() => n6, "n6", 10),
                    Tuple.Create<Func<object>, string, int>(() => rps, "rps", 10),
                    Tuple.Create<Func<object>, string, int>(() => damp, "damp", 10)
                };
        }
    }
}
