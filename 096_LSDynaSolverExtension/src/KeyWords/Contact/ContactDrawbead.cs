/*
 * Contact variant with one extra card of eight 10-column fields, written after the base card by
 * writeSubOption. The constructor sets DRAWBEAD as the main option, which is also the only entry
 * in Names. Because the class re-lists IKeyWordSubset, interface calls on it reach this class's
 * GetDefinition and GetDefinition2, not Contact's.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactDrawbead : Contact, IKeyWord, IKeyWordSubset
    {
        private readonly List<string> _names = new List<string>()
        {
            "DRAWBEAD"
        };

        /// <summary>
        /// Eight fields at width 10 give 80 columns. Four values are long, two are double and
        /// unused1 is a string, and GetDefinition2 must list them in the same order and widths.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long),"lcidrf",10),
            Tuple.Create(typeof(long),"lcidnf",10),
            Tuple.Create(typeof(double),"dbdth",10),
            Tuple.Create(typeof(double),"dfscl",10),
            Tuple.Create(typeof(long),"numint",10),
            Tuple.Create(typeof(long),"dbid",10),
            Tuple.Create(typeof(long),"eloff",10),
            Tuple.Create(typeof(string),"unused1",10),
        };

        /// <summary>
        /// Replaces Contact's AUTOMATIC_GENERAL default, so the header begins *CONTACT_DRAWBEAD.
        /// </summary>
        public ContactDrawbead()
        {
            base.Mainoption = "DRAWBEAD";// Sets default values for option string
        }

        /// <summary>
        /// Hides Contact.GetDefinition; only this table is seen through IKeyWordSubset on this
        /// type.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long lcidrf { get; set; }

        public long lcidnf { get; set; }

        public double dbdth { get; set; }

        public double dfscl { get; set; }

        public long numint { get; set; }

        public long dbid { get; set; }

        public long eloff { get; set; }

        public string unused1 { get; set; }

        public override List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Writes only the drawbead card; writeCard writes the base card separately from a plain
        /// Contact copy.
        /// </summary>
        protected override string writeSubOption()
		{
            return KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                 Tuple.Create((Func<object>)(()=>lcidrf), "lcidrf", 10),
                 Tuple.Create((Func<object>)(()=>lcidnf), "lcidnf", 10),
                 Tuple.Create((Func<object>)(()=>dbdth), "dbdth", 10),
                 Tuple.Create((Func<object>)(()=>dfscl), "dfscl", 10),
                 Tuple.Create((Func<object>)(()=>numint), "numint", 10),
                 Tuple.Create((Func<object>)(()=>dbid), "dbid", 10),
                 Tuple.Create((Func<object>)(()=>eloff), "eloff", 10),
                 Tuple.Create((Func<object>)(()=>unused1), "unused1", 10),
            };
        }
    }
}
