/*
 * Holds the four *CONTROL_ENERGY integer settings plus a string padding field. They are described
 * twice: as types and widths in the static Mydef, and as live-value delegates in GetDefinition2,
 * with both in the same order. ToString puts the keyword line before writeDyna's text.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;
// ReSharper disable RedundantUsingDirective

namespace LSDynaSolverExtension.KeyWords.Control
{
    public class ControlEnergy : FemControl, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Widths 10+10+10+10+40 total 80, so the trailing 40-wide unused entry fills the rest of
        /// one 80-column run.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "hgen", 10),
            Tuple.Create(typeof (long), "rwen", 10),
            Tuple.Create(typeof (long), "slnten", 10),
            Tuple.Create(typeof (long), "rylen", 10),
            Tuple.Create(typeof (string), "unused", 40)
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

		public long hgen{get;set;}
		public long rwen{get;set;}
		public long slnten{get;set;}
		public long rylen{get;set;}
		/// <summary>
		/// A string, so it is null until set, and its GetDefinition2 delegate returns null for a
		/// default instance.
		/// </summary>
		public string unused{get;set;}


        public List<string> Names
        {
            get { return _names;}
        }


        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }


        public override string ToString()
        {
            return "*CONTROL_ENERGY" + "\n" + this.writeDyna();
        }


        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private List<string> _options = new List<string>();

        // ReSharper disable once ArrangeObjectCreationWhenTypeEvident
        // ReSharper disable once CollectionNeverUpdated.Local
        private readonly List<string> _names = new List<string>() { "*CONTROL_ENERGY" };

	    // ReSharper restore InconsistentNaming
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Built anew on each call; the entries mirror Mydef in order and width, and each
            // delegate reads the current property value.
            var tmpList = new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create(new Func<object>(() => hgen), "hgen", 10),
                Tuple.Create(new Func<object>(() => rwen), "rwen", 10),
                Tuple.Create(new Func<object>(() => slnten), "slnten", 10),
                Tuple.Create(new Func<object>(() => rylen), "rylen", 10),
                Tuple.Create(new Func<object>(() => unused), "unused", 40)
            };
            return tmpList;
        }
    }
}
