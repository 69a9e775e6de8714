/*
 * Holds the *CONTROL_PARALLEL integer settings ncpu, numrhs, consti and para plus a string padding
 * field. The static Mydef gives types and widths, and GetDefinition2 gives delegates over the
 * current values in the same order. ToString prefixes the keyword line to writeDyna's text.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;
// ReSharper disable RedundantUsingDirective

namespace LSDynaSolverExtension.KeyWords.Control
{
    public class ControlParallel : FemControl, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Four 10-wide fields plus the 40-wide unused entry make exactly one 80-column run.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "ncpu", 10),
            Tuple.Create(typeof (long), "numrhs", 10),
            Tuple.Create(typeof (long), "consti", 10),
            Tuple.Create(typeof (long), "para", 10),
            Tuple.Create(typeof (string), "unused", 40)
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

		public long ncpu{get;set;}
		public long numrhs{get;set;}
		public long consti{get;set;}
		public long para{get;set;}
		/// <summary>
		/// Null until a caller sets it, so its GetDefinition2 delegate returns null for a default
		/// instance.
		/// </summary>
		public string unused{get;set;}

        public List<string> Names
        {
            get { return _names; }
        }


        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private List<string> _options = new List<string>();

        public override string ToString()
        {
            return "*CONTROL_PARALLEL" + "\n" + this.writeDyna();
        }


        // ReSharper disable once ArrangeObjectCreationWhenTypeEvident
        // ReSharper disable once CollectionNeverUpdated.Local
        private readonly List<string> _names = new List<string>() { "*CONTROL_PARALLEL" };


	    // ReSharper restore InconsistentNaming
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A new list is built per call, and the long values are boxed each time a delegate
            // runs, so each call sees current values.
            var tmpList = new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create(new Func<object>(() => ncpu), "ncpu", 10),
                Tuple.Create(new Func<object>(() => numrhs), "numrhs", 10),
                Tuple.Create(new Func<object>(() => consti), "consti", 10),
                Tuple.Create(new Func<object>(() => para), "para", 10),
                Tuple.Create(new Func<object>(() => unused), "unused", 40)
            };
            return tmpList;
        }
    }
}
