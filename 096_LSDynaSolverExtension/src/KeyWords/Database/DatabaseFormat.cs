/*
 * Models a database format card with two integer settings and a 60-column string filler, whose
 * widths 10+10+60 fill 80 columns. GetDefinition shares one static table across instances, and
 * GetDefinition2 builds getters over the current values. ToString prefixes the fixed heading line
 * to writeDyna's text.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Automation;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Common;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords;
using Melmedex.ACT.Math;

namespace LSDynaSolverExtension.KeyWords.Database
{
    public class DatabaseFormat : DatabaseItem, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, String, int>> Mydef;

        // Extent line 0
        public long iform { get; set; }
        public long ibinary { get; set; }
        public string unused { get; set; }

        static DatabaseFormat()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                 // Def line 0
                 Tuple.Create(typeof(long), "iform", 10),
                 Tuple.Create(typeof(long), "ibinary", 10),
                 Tuple.Create(typeof(string), "unused", 60),
            };
        }

        /// <summary>
        /// The same static instance goes to every caller, so changing it changes the definition for
        /// all DatabaseFormat objects.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Starts empty; the setter swaps in the given list, null included.
        /// </summary>
        private List<String> _options = new List<string>();
        private readonly List<String> _names = new List<string> { "*DATABASE_FORMAT" };
        public List<string> Names { get { return _names; } }
        public List<string> Options { get { return _options; } set { _options = value; } }


        public override string ToString()
        {
            return "*DATABASE_FORMAT\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Allocated on each call; the getters read iform, ibinary and unused when called, not when
        /// the list is built.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                 // Def line 0
                 Tuple.Create(new Func<object>(() => iform), "iform", 10),
                 Tuple.Create(new Func<object>(() => ibinary), "ibinary", 10),
                 Tuple.Create(new Func<object>(() => unused), "unused", 60),
            };
        }

    }
}
