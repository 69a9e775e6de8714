/*
 * Holds the eight *CONTROL_DYNAMIC_RELAXATION settings as typed properties. It lists their types
 * and widths in the static Mydef table and their live values through GetDefinition2, with both
 * lists in the same order. ToString prefixes the keyword line to writeDyna's text, and
 * DeepCloneFields pulls the values over from another instance.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

// ReSharper disable RedundantUsingDirective

namespace LSDynaSolverExtension.KeyWords.Control
{
    public class ControlDynamicRelaxation : FemControl, IKeyWord, IKeyWordSubset
    {
        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private List<string> _options = new List<string>();

        // ReSharper disable once ArrangeObjectCreationWhenTypeEvident
        // ReSharper disable once CollectionNeverUpdated.Local
        private readonly List<string> _names = new List<string>() { "*CONTROL_DYNAMIC_RELAXATION" };

        /// <summary>
        /// Eight fields of width 10 fill exactly one 80-column run, so unlike the other control
        /// keywords shown here there is no padding entry.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "nrcyck", 10),
            Tuple.Create(typeof (double), "drtol", 10),
            Tuple.Create(typeof (double), "drfctr", 10),
            Tuple.Create(typeof (double), "drterm", 10),
            Tuple.Create(typeof (double), "tssfdr", 10),
            Tuple.Create(typeof (long), "irelal", 10),
            Tuple.Create(typeof (double), "edttl", 10),
            Tuple.Create(typeof (long), "idrflg", 10)
        };


        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Hands out the shared static list, so edits through it affect every instance.
            return Mydef;
        }


		public long nrcyck{get;set;}
		public double drtol{get;set;}
		public double drfctr{get;set;}
		public double drterm{get;set;}
		public double tssfdr{get;set;}
		public long irelal{get;set;}
        public double edttl { get; set; }
        public long idrflg { get; set; }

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
            return "*CONTROL_DYNAMIC_RELAXATION" + "\n" + this.writeDyna();
        }


        /// <summary>
        /// Copies each of the eight values from the argument onto this instance, so the parameter
        /// is the source, not the target. Names and Options are left alone, so this instance keeps
        /// its own option list.
        /// </summary>
        internal void DeepCloneFields(ControlDynamicRelaxation copy)
        {
            nrcyck = copy.nrcyck;
            drtol = copy.drtol;
            drfctr = copy.drfctr;
            drterm = copy.drterm;
            tssfdr = copy.tssfdr;
            irelal = copy.irelal;
            edttl = copy.edttl;
            idrflg = copy.idrflg;
        }



	    // ReSharper restore InconsistentNaming
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Lambdas capture this instance and read each property only when invoked, so the
            // returned list reflects changes made after it was built.
            var tmpList = new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create(new Func<object>(() => nrcyck), "nrcyck", 10),
                Tuple.Create(new Func<object>(() => drtol), "drtol", 10),
                Tuple.Create(new Func<object>(() => drfctr), "drfctr", 10),
                Tuple.Create(new Func<object>(() => drterm), "drterm", 10),
                Tuple.Create(new Func<object>(() => tssfdr), "tssfdr", 10),
                Tuple.Create(new Func<object>(() => irelal), "irelal", 10),
                Tuple.Create(new Func<object>(() => edttl), "edttl", 10),
                Tuple.Create(new Func<object>(() => idrflg), "idrflg", 10)

            };
            return tmpList;
        }
    }
}
