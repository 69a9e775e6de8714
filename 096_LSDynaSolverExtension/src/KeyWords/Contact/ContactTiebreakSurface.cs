/*
 * Describes the tiebreak surface-to-surface contact keyword. The constructor sets Mainoption to
 * the single name in Names. writeSubOption formats this instance with
 * KeyWordExtensionMethodClass.writeDyna for the extra card, whose fields are listed in Mydef by
 * type and in GetDefinition2 as getters, in the same order and widths.
 */
#region Using Directives
using System;
using System.Collections.Generic;
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable ParameterHidesMember
// ReSharper disable AccessToStaticMemberViaDerivedType
// ReSharper disable EmptyNamespace
// ReSharper disable UnusedParameter.Local
// ReSharper disable RedundantArgumentName
#endregion // Using Directives
namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactTiebreakSurface : Contact, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Four 10-column values plus a 40-column unused1 make 80 columns; tblcid is the one
        /// integer field among them.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
        	Tuple.Create(typeof(double), "nfls", 10),  
        	Tuple.Create(typeof(double), "sfls", 10),  
        	Tuple.Create(typeof(long), "tblcid", 10),  
        	Tuple.Create(typeof(double), "thkoff", 10),  
        	Tuple.Create(typeof(string), "unused1", 40),  
        };
        
        private readonly List<string> _names = new List<string>() { "TIEBREAK_SURFACE_TO_SURFACE"};

        public ContactTiebreakSurface()
        {
            // Replaces the inherited default so the written keyword matches Names.
            Mainoption = "TIEBREAK_SURFACE_TO_SURFACE";
        }

        // ReSharper disable CoVariantArrayConversion
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double nfls { get; set; }

        public double sfls { get; set; }

        /// <summary>
        /// Typed long to match its Mydef entry, unlike the surrounding double fields.
        /// </summary>
        public long tblcid { get; set; }

        public double thkoff { get; set; }

        public string unused1 { get; set; }
        public override List<string> Names { get { return _names; } }

        protected override string writeSubOption()
        {
            // Formats this instance itself, so the values held at write time are the ones emitted.
            return KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// Each call builds a new list whose getters read the properties when invoked.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create((Func<object>)(() => nfls), "nfls", (int) 10),
                Tuple.Create((Func<object>)(() => sfls), "sfls", (int) 10),
                Tuple.Create((Func<object>)(() => tblcid), "tblcid", (int) 10),
                Tuple.Create((Func<object>)(() => thkoff), "thkoff", (int) 10),
                Tuple.Create((Func<object>)(() => unused1), "unused1", (int) 40)
            };
        }

    }
}
