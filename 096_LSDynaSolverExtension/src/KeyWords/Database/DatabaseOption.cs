/*
 * Models a family of database output cards that share one seven-field layout of 6×10+20 = 80
 * columns. Names holds 22 accepted suffixes and MainOption the one in use. ToString joins
 * *DATABASE_ with that suffix for the heading and appends writeDyna's text for this object. The
 * static table is shared by all instances, while GetDefinition2 builds getters that read the
 * current values.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Automation;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Common;
using Melmedex.ACT.Core;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Database
{
    public class DatabaseOption : DatabaseItem, IComplexKeyWord, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Assigned once in the static constructor and returned by GetDefinition as the same
        /// instance to every caller.
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef;
        public List<Tuple<Type, String, int>> GetDefinition() { return Mydef; }
        public double dt { get; set; }
        public long binary { get; set; }
        public long lcur { get; set; }
        public long ioopt { get; set; }
        public double dthff { get; set; }
        public long binhf { get; set; }
        public long unused1 { get; set; }


        static DatabaseOption()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Double), "dt", 10),
                Tuple.Create(typeof(Int64), "binary", 10),
                Tuple.Create(typeof(Int64), "lcur", 10),
                Tuple.Create(typeof(Int64), "ioopt", 10),
                Tuple.Create(typeof(Double), "dthff", 10),
                Tuple.Create(typeof(Int64), "binhf", 10),
                Tuple.Create(typeof(string), "unused1", 20),
            };
        }

        private List<String> _options = new List<string>();
        /// <summary>
        /// Suffixes only; ToString prepends *DATABASE_, and nothing ties MainOption to an entry in
        /// this list.
        /// </summary>
        private readonly List<String> _names = new List<string> {
            "AVSFLT",
            "BNDOUT",
            "DEFGEO",
            "DEFORC",
            "ELOUT",
            "GCEOUT",
            "GLSTAT",
            "H3OUT",
            "JNTFORC",
            "MATSUM",
            "MOVIE",
            "MGPS",
            "NCFORC",
            "NODOUT",
            "NODFOR",
            "RBDOUT",
            "RCFORC",
            "RWFORC",
            "SBTOUT",
            "SLEOUT",
            "SPCFORC",
            "SWFORC"
        };
        public List<string> Names { get { return _names; } }
        public List<string> Options { get { return _options; } set { _options = value; } }


        /// <summary>
        /// Empty by default, giving the bare heading *DATABASE_ when no option is set.
        /// </summary>
        private string _mainoption = "";
        public string MainOption
        {
            get
            {
                return _mainoption;
            }
            set
            {
                _mainoption = value;

            }
        }

        /// <summary>
        /// Copies ID and the seven field values from the argument into this instance; Options and
        /// MainOption are not copied.
        /// </summary>
        internal void DeepCloneFields(DatabaseOption copy)
        {
            ID = copy.ID;
            dt = copy.dt;
            binary = copy.binary;
            lcur = copy.lcur;
            ioopt = copy.ioopt;
            dthff = copy.dthff;
            binhf = copy.binhf;
            unused1 = copy.unused1;
        }

        public override string ToString()
        {
            // With MainOption GLSTAT, for example, the heading line is *DATABASE_GLSTAT followed
            // by a newline.
            var combined = "*DATABASE_" + _mainoption + "\n";
            combined += KeyWordExtensionMethodClass.writeDyna(this);
            return combined;
        }

        /// <summary>
        /// Builds a fresh list per call; the entries follow Mydef in order and width, and each
        /// getter reads its property only when invoked.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => dt), "dt", 10),
                Tuple.Create(new Func<object>(() => binary), "binary", 10),
                Tuple.Create(new Func<object>(() => lcur), "lcur", 10),
                Tuple.Create(new Func<object>(() => ioopt), "ioopt", 10),
                Tuple.Create(new Func<object>(() => dthff), "dthff", 10),
                Tuple.Create(new Func<object>(() => binhf), "binhf", 10),
                Tuple.Create(new Func<object>(() => unused1), "unused1", 20),
            };
        }

    }
}
