/*
 * Describes the *INTERFACE_SPRINGBACK_LSDYNA keyword as eight card fields, each 10 characters
 * wide. GetDefinition returns a static table of field types, names and widths. GetDefinition2
 * returns a table of getters for the same names, widths and order.
 * KeyWordExtensionMethodClass.writeDyna formats this instance after the header line in ToString.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Interface
{
    public class InterfaceSpringBackLSDYNA : IKeyWord, IKeyWordSubset
    {
        private readonly List<String> _names = new List<String>{ "*INTERFACE_SPRINGBACK_LSDYNA" };
        public long psid { get; set; }
        public long nshv { get; set; }
        public long ftype { get; set; }
        public string unused1 { get; set; }
        public long ftensr { get; set; }
        public long nthhsv { get; set; }
        public string unused2 { get; set; }
        public long intstrn { get; set; }
        /// <summary>
        /// The order and widths here must match GetDefinition2 entry for entry. Eight fields of 10
        /// characters make one 80-character card.
        /// </summary>
        static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
            new Tuple<Type, String, int>(typeof(long),   "psid",     10),
            new Tuple<Type, String, int>(typeof(long),   "nshv",     10),
            new Tuple<Type, String, int>(typeof(long),   "ftype",    10),
            new Tuple<Type, String, int>(typeof(string), "unused1",  10),
            new Tuple<Type, String, int>(typeof(long),   "ftensr",   10),
            new Tuple<Type, String, int>(typeof(long),   "nthhsv",   10),
            new Tuple<Type, String, int>(typeof(string), "unused2",  10),
            new Tuple<Type, String, int>(typeof(long),   "intstrn",  10),
        };

        /// <summary>
        /// Get definition of the class attributes
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<Tuple<Func<Object>, String, int>> GetDefinition2()
        {
            // Each lambda reads its property when it is invoked, not when the list is built.
            // Values changed after this call still show up when the getters run.
            return new List<Tuple<Func<Object>, String, int>> {
                new Tuple<Func<Object>,String,int>(() => psid,      "psid",     10),
                new Tuple<Func<Object>,String,int>(() => nshv,      "nshv",     10),
                new Tuple<Func<Object>,String,int>(() => ftype,     "ftype",    10),
                new Tuple<Func<Object>,String,int>(() => unused1,   "unused1",  10),
                new Tuple<Func<Object>,String,int>(() => ftensr,    "ftensr",   10),
                new Tuple<Func<Object>,String,int>(() => nthhsv,    "nthhsv",   10),
                new Tuple<Func<Object>,String,int>(() => unused2,   "unused2",  10),
                new Tuple<Func<Object>,String,int>(() => intstrn,   "intstrn",  10),
            };
        }

        public List<String> Names
        {
            get
            {
                return _names;
            }
        }
        /// <summary>
        /// This auto-property has no initializer, so Options stays null until it is assigned.
        /// </summary>
        public List<String> Options { get; set; }

        public override string ToString()
        {
            return "*INTERFACE_SPRINGBACK_LSDYNA\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
    }
}
