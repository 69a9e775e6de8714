/*
 * Holds one eight-field subset of ten-column entries, eighty columns in total. Three of the
 * fields, unused1 through unused3, are string placeholders. Mydef gives each field's type for all
 * instances, and GetDefinition2 gives a getter for each current value in matching order. ToString
 * returns the writeDyna text with no header line.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactC : IKeyWordSubset
    {
       

        /// <summary>
        /// Shared static layout. Its typeof entries agree with the property types below: long for
        /// igap and ignore, double for dprfac, dtstif and flangl, and string for the three unused
        /// fields.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(long), "igap", 10),
                Tuple.Create(typeof(long), "ignore", 10),
                Tuple.Create(typeof(double), "dprfac", 10),
                Tuple.Create(typeof(double), "dtstif", 10),
                Tuple.Create(typeof(string), "unused1", 10),
                Tuple.Create(typeof(string), "unused2", 10),
                Tuple.Create(typeof(double), "flangl", 10),
                Tuple.Create(typeof(string), "unused3", 10)
            };

        /// <summary>
        /// Reachable only through an IKeyWordSubset reference because it is an explicit interface
        /// implementation. It returns the static list itself, not a copy.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }

        public long igap { get; set; }
        public long ignore { get; set; }
        public double dprfac { get; set; }
        public double dtstif { get; set; }
        public string unused1 { get; set; }
        public string unused2 { get; set; }
        public double flangl { get; set; }
        public string unused3 { get; set; }
        public override string ToString()
        {
            return this.writeDyna();
        }
        /// <summary>
        /// Each call builds a new list whose lambdas read the properties when invoked. The three
        /// unused getters return null unless those properties have been assigned.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => igap, "igap", 10),
                Tuple.Create<Func<object>, string, int>(() => ignore, "ignore", 10),
                Tuple.Create<Func<object>, string, int>(() => dprfac, "dprfac", 10),
                Tuple.Create<Func<object>, string, int>(() => dtstif , "dtstif", 10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 10),
                Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 10),
                Tuple.Create<Func<object>, string, int>(() => flangl, "flangl", 10),
                Tuple.Create<Func<object>, string, int>(() => unused3, "unused3", 10)
            };
        }
    }
}
