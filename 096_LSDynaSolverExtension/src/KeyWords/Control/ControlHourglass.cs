/*
 * Holds the *CONTROL_HOURGLASS settings ihq and qh plus a padding string. Types and widths come
 * from the shared static Mydef, and current values come through delegates from GetDefinition2, in
 * matching order. ToString prefixes the keyword line to writeDyna's output.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;
// ReSharper disable RedundantUsingDirective

namespace LSDynaSolverExtension.KeyWords.Control
{
    public class ControlHourglass : FemControl, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Widths 10, 10 and 60 add up to one 80-column run, so the 60-wide string entry takes
        /// everything after qh.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "ihq", 10),
            Tuple.Create(typeof (double), "qh", 10),
            Tuple.Create(typeof (string), "unused1", 60)
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

		public long ihq{get;set;}
		public double qh{get;set;}
		public string unused1{get;set;}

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
            return "*CONTROL_HOURGLASS" + "\n" + this.writeDyna();
        }


        // ReSharper disable once ArrangeObjectCreationWhenTypeEvident
        // ReSharper disable once CollectionNeverUpdated.Local
        private readonly List<string> _names = new List<string>() { "*CONTROL_HOURGLASS" };


	    // ReSharper restore InconsistentNaming
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Each call returns a new list whose delegates read ihq, qh and unused1 when they are
            // invoked, boxing the long and double values as object.
            var tmpList = new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create(new Func<object>(() => ihq), "ihq", 10),
                Tuple.Create(new Func<object>(() => qh), "qh", 10),
                Tuple.Create(new Func<object>(() => unused1), "unused1", 60)
            };
            return tmpList;
        }
    }
}
