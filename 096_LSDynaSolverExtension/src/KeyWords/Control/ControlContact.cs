/*
 * Holds the settings of a *CONTROL_CONTACT keyword as typed properties and describes them in two
 * parallel ways. GetDefinition gives each field's type, name and column width from one static
 * table. GetDefinition2 pairs the same names and widths with delegates that read the live property
 * values. ToString puts the keyword line in front of the text writeDyna produces for this
 * instance, while Names and Options expose the keyword name and a replaceable option list. Adding
 * or reordering a field means changing the property, Mydef and GetDefinition2 together so all
 * three stay aligned.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;
// ReSharper disable RedundantUsingDirective

namespace LSDynaSolverExtension.KeyWords.Control
{
    public class ControlContact : FemControl, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Static, so every instance hands out this same list object. The widths are 45 tens plus
        /// one 30, totalling 480. That splits into six runs of 80 columns: the string padding
        /// entries unused, unused1 and unused2 close the third, fourth and sixth runs, and unused2
        /// is 30 wide to fill the last run after five 10-wide fields. Each Type matches the
        /// property of the same name, for example typeof(double) for the double property slsfac.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (double), "slsfac", 10),
            Tuple.Create(typeof (double), "rwnpal", 10),
            Tuple.Create(typeof (long), "islchk", 10),
            Tuple.Create(typeof (long), "shlthk", 10),
            Tuple.Create(typeof (long), "penopt", 10),
            Tuple.Create(typeof (long), "thkchg", 10),
            Tuple.Create(typeof (long), "orien", 10),
            Tuple.Create(typeof (long), "enmass", 10),
            Tuple.Create(typeof (long), "usrstr", 10),
            Tuple.Create(typeof (long), "usrfric", 10),
            Tuple.Create(typeof (long), "nsbcs", 10),
            Tuple.Create(typeof (long), "interm", 10),
            Tuple.Create(typeof (double), "xpene", 10),
            Tuple.Create(typeof (long), "ssthk", 10),
            Tuple.Create(typeof (long), "ecdt", 10),
            Tuple.Create(typeof (long), "tiedprj", 10),
            Tuple.Create(typeof (double), "sfric", 10),
            Tuple.Create(typeof (double), "dfric", 10),
            Tuple.Create(typeof (double), "edc", 10),
            Tuple.Create(typeof (double), "vfc", 10),
            Tuple.Create(typeof (double), "th", 10),
            Tuple.Create(typeof (double), "th_sf", 10),
            Tuple.Create(typeof (double), "pen_sf", 10),
            Tuple.Create(typeof (string), "unused", 10),
            Tuple.Create(typeof (long), "ignore", 10),
            Tuple.Create(typeof (long), "frceng", 10),
            Tuple.Create(typeof (long), "skiprwg", 10),
            Tuple.Create(typeof (long), "outseg", 10),
            Tuple.Create(typeof (long), "spotstp", 10),
            Tuple.Create(typeof (long), "spotdel", 10),
            Tuple.Create(typeof (double), "spothin", 10),
            Tuple.Create(typeof (string), "unused1", 10),
            Tuple.Create(typeof (long), "isym", 10),
            Tuple.Create(typeof (long), "nserod", 10),
            Tuple.Create(typeof (long), "rwgaps", 10),
            Tuple.Create(typeof (double), "rwgdth", 10),
            Tuple.Create(typeof (double), "rwksf", 10),
            Tuple.Create(typeof (long), "icov", 10),
            Tuple.Create(typeof (double), "swradf", 10),
            Tuple.Create(typeof (long), "ithoff", 10),
            Tuple.Create(typeof (long), "shledg", 10),
            Tuple.Create(typeof (long), "pstiff", 10),
            Tuple.Create(typeof (long), "ithcnt", 10),
            Tuple.Create(typeof (long), "tdcnof", 10),
            Tuple.Create(typeof (long), "ftall", 10),
            Tuple.Create(typeof (string), "unused2", 30)
        };

        /// <summary>
        /// One half of a pair with GetDefinition2: this one carries the field types but no values.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static table itself, not a copy, so a caller that adds or removes
            // entries changes the definition seen by every ControlContact.
            return Mydef;
        }

		/// <summary>
		/// Values start at the language defaults: 0 for the long fields, 0.0 for the double fields,
		/// and null for the string padding fields unused, unused1 and unused2.
		/// </summary>
		public double slsfac{get;set;}
		public double rwnpal{get;set;}
		public long islchk{get;set;}
		public long shlthk{get;set;}
		public long penopt{get;set;}
		public long thkchg{get;set;}
		public long orien{get;set;}
		public long enmass{get;set;}
		public long usrstr{get;set;}
		public long usrfric{get;set;}
		public long nsbcs{get;set;}
		public long interm{get;set;}
		public double xpene{get;set;}
		public long ssthk{get;set;}
		public long ecdt{get;set;}
		public long tiedprj{get;set;}
		public double sfric{get;set;}
		public double dfric{get;set;}
		public double edc{get;set;}
		public double vfc{get;set;}
		public double th{get;set;}
		public double th_sf{get;set;}
		public double pen_sf{get;set;}
		public string unused{get;set;}
		public long ignore{get;set;}
		public long frceng{get;set;}
		public long skiprwg{get;set;}
		public long outseg{get;set;}
		public long spotstp{get;set;}
		public long spotdel{get;set;}
		public double spothin{get;set;}
		public string unused1{get;set;}
		public long isym{get;set;}
		public long nserod{get;set;}
		public long rwgaps{get;set;}
		public double rwgdth{get;set;}
		public double rwksf{get;set;}
		public long icov{get;set;}
		public double swradf{get;set;}
		public long ithoff{get;set;}
		public long shledg{get;set;}
		public long pstiff{get;set;}
		public long ithcnt{get;set;}
		public long tdcnof{get;set;}
		public long ftall{get;set;}
		public string unused2{get;set;}

        /// <summary>
        /// Always returns the same one-element list created with the instance, holding the same
        /// keyword text that ToString writes.
        /// </summary>
        public List<string> Names
        {
            get { return _names; }
        }


        /// <summary>
        /// The setter swaps in the caller's list object rather than copying its entries, so later
        /// changes the caller makes to that list show through here.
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
            // The keyword line and a newline come first, then whatever writeDyna returns for this
            // instance, so the header is present even when that text is empty.
            return "*CONTROL_CONTACT" + "\n" + this.writeDyna();
        }


        // ReSharper disable once ArrangeObjectCreationWhenTypeEvident
        // ReSharper disable once CollectionNeverUpdated.Local
        private readonly List<string> _names = new List<string>() { "*CONTROL_CONTACT" };


	    // ReSharper restore InconsistentNaming
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Each lambda captures this instance, so a value is read and boxed as object when its
            // delegate is invoked, not when the list is built. If slsfac is set to 0.1 after
            // GetDefinition2 returns, the first delegate still yields 0.1. A new list is built on
            // every call, unlike GetDefinition.
            var tmpList = new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create(new Func<object>(() => slsfac), "slsfac", 10),
                Tuple.Create(new Func<object>(() => rwnpal), "rwnpal", 10),
                Tuple.Create(new Func<object>(() => islchk), "islchk", 10),
                Tuple.Create(new Func<object>(() => shlthk), "shlthk", 10),
                Tuple.Create(new Func<object>(() => penopt), "penopt", 10),
                Tuple.Create(new Func<object>(() => thkchg), "thkchg", 10),
                Tuple.Create(new Func<object>(() => orien), "orien", 10),
                Tuple.Create(new Func<object>(() => enmass), "enmass", 10),
                Tuple.Create(new Func<object>(() => usrstr), "usrstr", 10),
                Tuple.Create(new Func<object>(() => usrfric), "usrfric", 10),
                Tuple.Create(new Func<object>(() => nsbcs), "nsbcs", 10),
                Tuple.Create(new Func<object>(() => interm), "interm", 10),
                Tuple.Create(new Func<object>(() => xpene), "xpene", 10),
                Tuple.Create(new Func<object>(() => ssthk), "ssthk", 10),
                Tuple.Create(new Func<object>(() => ecdt), "ecdt", 10),
                Tuple.Create(new Func<object>(() => tiedprj), "tiedprj", 10),
                Tuple.Create(new Func<object>(() => sfric), "sfric", 10),
                Tuple.Create(new Func<object>(() => dfric), "dfric", 10),
                Tuple.Create(new Func<object>(() => edc), "edc", 10),
                Tuple.Create(new Func<object>(() => vfc), "vfc", 10),
                Tuple.Create(new Func<object>(() => th), "th", 10),
                Tuple.Create(new Func<object>(() => th_sf), "th_sf", 10),
                Tuple.Create(new Func<object>(() => pen_sf), "pen_sf", 10),
                Tuple.Create(new Func<object>(() => unused), "unused", 10),
                Tuple.Create(new Func<object>(() => ignore), "ignore", 10),
                Tuple.Create(new Func<object>(() => frceng), "frceng", 10),
                Tuple.Create(new Func<object>(() => skiprwg), "skiprwg", 10),
                Tuple.Create(new Func<object>(() => outseg), "outseg", 10),
                Tuple.Create(new Func<object>(() => spotstp), "spotstp", 10),
                Tuple.Create(new Func<object>(() => spotdel), "spotdel", 10),
                Tuple.Create(new Func<object>(() => spothin), "spothin", 10),
                Tuple.Create(new Func<object>(() => unused1), "unused1", 10),
                Tuple.Create(new Func<object>(() => isym), "isym", 10),
                Tuple.Create(new Func<object>(() => nserod), "nserod", 10),
                Tuple.Create(new Func<object>(() => rwgaps), "rwgaps", 10),
                Tuple.Create(new Func<object>(() => rwgdth), "rwgdth", 10),
                Tuple.Create(new Func<object>(() => rwksf), "rwksf", 10),
                Tuple.Create(new Func<object>(() => icov), "icov", 10),
                Tuple.Create(new Func<object>(() => swradf), "swradf", 10),
                Tuple.Create(new Func<object>(() => ithoff), "ithoff", 10),
                Tuple.Create(new Func<object>(() => shledg), "shledg", 10),
                Tuple.Create(new Func<object>(() => pstiff), "pstiff", 10),
                Tuple.Create(new Func<object>(() => ithcnt), "ithcnt", 10),
                Tuple.Create(new Func<object>(() => tdcnof), "tdcnof", 10),
                Tuple.Create(new Func<object>(() => ftall), "ftall", 10),
                Tuple.Create(new Func<object>(() => unused2), "unused2", 30)
            };
            // The 46 entries match Mydef in count, order, name and width, so the i-th entry here
            // and the i-th entry of Mydef describe the same field.
            return tmpList;
        }
    }
}
