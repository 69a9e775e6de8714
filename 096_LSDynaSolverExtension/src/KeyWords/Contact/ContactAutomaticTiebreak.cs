/*
 * Contact variant that adds one extra card of eight 10-column fields, written after the base card
 * through writeSubOption. Its constructor sets the default main option, and Names lists the two
 * tiebreak main options it covers.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactAutomaticTiebreak : Contact, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Returned through the Names override in place of the base list.
        /// </summary>
        private readonly List<string> _names = new List<string>()
        {
            "AUTOMATIC_ONE_WAY_SURFACE_TO_SURFACE_TIEBREAK",
            "AUTOMATIC_SURFACE_TO_SURFACE_TIEBREAK"
        };

        /// <summary>
        /// Extra card table of eight fields at width 10, 80 columns in all. It hides Contact's
        /// Mydef, and its entries must match GetDefinition2 in order and width.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long),"option",10),
            Tuple.Create(typeof(double),"nfls",10),
            Tuple.Create(typeof(double),"sfls",10),
            Tuple.Create(typeof(double),"param",10),
            Tuple.Create(typeof(double),"eraten",10),
            Tuple.Create(typeof(double),"erates",10),
            Tuple.Create(typeof(double),"ct2cn",10),
            Tuple.Create(typeof(string),"unused1",10)
        };

        public ContactAutomaticTiebreak()
        {
            // Replaces Contact's AUTOMATIC_GENERAL default; the one-way name can still be set
            // through MainOption.
            base.Mainoption = "AUTOMATIC_SURFACE_TO_SURFACE_TIEBREAK"; // Sets default values for option string
        }

        /// <summary>
        /// Hides Contact.GetDefinition. Because the class re-lists IKeyWordSubset, interface calls
        /// on this type reach this table.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long option { get; set; }

        public double nfls { get; set; }

        public double sfls { get; set; }

        public double param { get; set; }

        public double eraten { get; set; }

        public double erates { get; set; }

        public double ct2cn { get; set; }

        public string unused1 { get; set; }

        public override List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Casting this to IKeyWordSubset yields this class's table and values, so only the
        /// tiebreak card is written here. The base card comes from writeCard's plain Contact copy.
        /// </summary>
        protected override string writeSubOption()
		{
            return KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                 Tuple.Create((Func<object>)(()=>option), "option", 10),
                 Tuple.Create((Func<object>)(()=>nfls), "nfls", 10),
                 Tuple.Create((Func<object>)(()=>sfls), "sfls", 10),
                 Tuple.Create((Func<object>)(()=>param), "param", 10),
                 Tuple.Create((Func<object>)(()=>eraten), "eraten", 10),
                 Tuple.Create((Func<object>)(()=>erates), "erates", 10),
                 Tuple.Create((Func<object>)(()=>ct2cn), "ct2cn", 10),
                 Tuple.Create((Func<object>)(()=>unused1), "unused1", 10)
            };
        }
    }
}
