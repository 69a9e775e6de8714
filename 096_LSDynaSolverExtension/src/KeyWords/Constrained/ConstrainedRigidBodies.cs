/*
 * Holds the values of one *CONSTRAINED_RIGID_BODIES keyword: three long fields and a 50-column
 * unused string, giving 10+10+10+50 = 80 columns. Mydef and GetDefinition2 describe these fields
 * in the same order, by type and by live getters respectively. ToString prefixes the header to the
 * writeDyna text.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    public class ConstrainedRigidBodies : Constraint, IKeyWord, IKeyWordSubset
    {
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string>() { "*CONSTRAINED_RIGID_BODIES" };

        /// <summary>
        /// Shared by all instances and returned uncopied by GetDefinition. It matches
        /// GetDefinition2 entry for entry, including the width of 50 for unused1.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(long), "pidm", 10),
                Tuple.Create(typeof(long), "pids", 10),
                Tuple.Create(typeof(long), "iflag", 10),
                Tuple.Create(typeof(string), "unused1", 50)
            };
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long pidm { get; set; }
        public long pids { get; set; }
        public long iflag { get; set; }
        public string unused1 { get; set; }






        public List<string> Names
        {
            get { return _names; }
        }
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        public override string ToString()
        {
            string intro = "*CONSTRAINED_RIGID_BODIES\n";
            return intro + this.writeDyna();
        }

        /// <summary>
        /// Built anew on each call. The getters read pidm, pids, iflag and unused1 when invoked,
        /// and unused1 yields null until it is assigned.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
                {
                    Tuple.Create<Func<object>, string, int>(() => pidm, "pidm", 10),
                    Tuple.Create<Func<object>, string, int>(() => pids, "pids", 10),
                    Tuple.Create<Func<object>, string, int>(() => iflag, "iflag", 10),
                    Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 50)
                };
        }
    }
}
