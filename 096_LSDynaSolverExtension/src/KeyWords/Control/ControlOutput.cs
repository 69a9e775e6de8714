/*
 * Holds the *CONTROL_OUTPUT settings, thirteen numeric fields and one padding string, as typed
 * properties. GetDefinition hands out the static type, name and width table. GetDefinition2 builds
 * a fresh list of delegates over the same fields, in the same order, that read the values at call
 * time. ToString places the keyword line before writeDyna's text, and Names and Options expose the
 * keyword name and a replaceable option list.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;
// ReSharper disable RedundantUsingDirective

namespace LSDynaSolverExtension.KeyWords.Control
{
    public class ControlOutput : FemControl, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Widths sum to 13 times 10 plus 30, which is 160, or two runs of 80. The fields npopt
        /// through iflush fill the first run, and iprtf through ipcurv plus the 30-wide unused
        /// entry fill the second.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "npopt", 10),
            Tuple.Create(typeof (long), "neecho", 10),
            Tuple.Create(typeof (long), "nrefup", 10),
            Tuple.Create(typeof (long), "iaccop", 10),
            Tuple.Create(typeof (double), "opifs", 10),
            Tuple.Create(typeof (long), "ipnint", 10),
            Tuple.Create(typeof (long), "ikedit", 10),
            Tuple.Create(typeof (long), "iflush", 10),
            Tuple.Create(typeof (long), "iprtf", 10),
            Tuple.Create(typeof (long), "ierode", 10),
            Tuple.Create(typeof (long), "tet10", 10),
            Tuple.Create(typeof (long), "msgmax", 10),
            Tuple.Create(typeof (long), "ipcurv", 10),
            Tuple.Create(typeof (string), "unused", 30)
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }


		public long npopt{get;set;}
		public long neecho{get;set;}
		public long nrefup{get;set;}
		public long iaccop{get;set;}
		/// <summary>
		/// The only double in this keyword, and Mydef declares it typeof(double) to match.
		/// </summary>
		public double opifs{get;set;}
		public long ipnint{get;set;}
		public long ikedit{get;set;}
		public long iflush{get;set;}
		public long iprtf{get;set;}
		public long ierode{get;set;}
		public long tet10{get;set;}
		public long msgmax{get;set;}
		public long ipcurv{get;set;}
		public string unused{get;set;}

        public List<string> Names
        {
            get { return _names; }
        }


        /// <summary>
        /// Assigning replaces the list reference rather than copying it, whereas Names has no
        /// setter at all.
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private List<string> _options = new List<string>();

        public override string ToString()
        {
            return "*CONTROL_OUTPUT" + "\n" + this.writeDyna();
        }


        // ReSharper disable once ArrangeObjectCreationWhenTypeEvident
        // ReSharper disable once CollectionNeverUpdated.Local
        private readonly List<string> _names = new List<string>() { "*CONTROL_OUTPUT" };


	    // ReSharper restore InconsistentNaming
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The delegates capture this instance, so changing msgmax after the list is built
            // changes what its delegate returns.
            var tmpList = new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create(new Func<object>(() => npopt), "npopt", 10),
                Tuple.Create(new Func<object>(() => neecho), "neecho", 10),
                Tuple.Create(new Func<object>(() => nrefup), "nrefup", 10),
                Tuple.Create(new Func<object>(() => iaccop), "iaccop", 10),
                Tuple.Create(new Func<object>(() => opifs), "opifs", 10),
                Tuple.Create(new Func<object>(() => ipnint), "ipnint", 10),
                Tuple.Create(new Func<object>(() => ikedit), "ikedit", 10),
                Tuple.Create(new Func<object>(() => iflush), "iflush", 10),
                Tuple.Create(new Func<object>(() => iprtf), "iprtf", 10),
                Tuple.Create(new Func<object>(() => ierode), "ierode", 10),
                Tuple.Create(new Func<object>(() => tet10), "tet10", 10),
                Tuple.Create(new Func<object>(() => msgmax), "msgmax", 10),
                Tuple.Create(new Func<object>(() => ipcurv), "ipcurv", 10),
                Tuple.Create(new Func<object>(() => unused), "unused", 30)
            };
            return tmpList;
        }
    }
}
