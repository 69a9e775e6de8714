/*
 * Models a history output card holding eight integer ids in 10-column fields, 80 columns in all.
 * The heading is *DATABASE_HISTORY_ followed by MainOption, and the field text comes from
 * KeyWordExtensionMethodClass.writeDyna working on this object. A static table of types and widths
 * is shared by all instances, and GetDefinition2 gives matching getters over the current id
 * values.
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
    public class DatabaseHistory : DatabaseItem, IComplexKeyWord, IKeyWord, IKeyWordSubset
    {

        private static readonly List<Tuple<Type, String, int>> Mydef;
        public List<Tuple<Type, String, int>> GetDefinition() { return Mydef; }

        public long id1 { get; set; }
        public long id2 { get; set; }
        public long id3 { get; set; }
        public long id4 { get; set; }
        public long id5 { get; set; }
        public long id6 { get; set; }
        public long id7 { get; set; }
        public long id8 { get; set; }

        static DatabaseHistory()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Int64), "id1", 10),
                Tuple.Create(typeof(Int64), "id2", 10),
                Tuple.Create(typeof(Int64), "id3", 10),
                Tuple.Create(typeof(Int64), "id4", 10),
                Tuple.Create(typeof(Int64), "id5", 10),
                Tuple.Create(typeof(Int64), "id6", 10),
                Tuple.Create(typeof(Int64), "id7", 10),
                Tuple.Create(typeof(Int64), "id8", 10),
            };
        }

        private List<String> _options = new List<string>();
        /// <summary>
        /// Holds a single entry, HISTORY, rather than a full keyword; MainOption is not checked
        /// against it.
        /// </summary>
        private readonly List<String> _names = new List<string> { "HISTORY" };
        public List<string> Names { get { return _names; } }
        public List<string> Options { get { return _options; } set { _options = value; } }


        /// <summary>
        /// Defaults to empty, which leaves the heading as *DATABASE_HISTORY_ with a trailing
        /// underscore.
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


        public override string ToString()
        {
            // For example, MainOption NODE gives the heading line *DATABASE_HISTORY_NODE followed
            // by a newline.
            var combined = "*DATABASE_HISTORY_" + _mainoption + "\n";
            combined += KeyWordExtensionMethodClass.writeDyna(this);
            return combined;
        }
        

        /// <summary>
        /// Builds a new list on each call; id1 through id8 are read when each getter runs, in the
        /// order Mydef gives.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => id1), "id1", 10),
                Tuple.Create(new Func<object>(() => id2), "id2", 10),
                Tuple.Create(new Func<object>(() => id3), "id3", 10),
                Tuple.Create(new Func<object>(() => id4), "id4", 10),
                Tuple.Create(new Func<object>(() => id5), "id5", 10),
                Tuple.Create(new Func<object>(() => id6), "id6", 10),
                Tuple.Create(new Func<object>(() => id7), "id7", 10),
                Tuple.Create(new Func<object>(() => id8), "id8", 10),
            };
        }


    }
}
