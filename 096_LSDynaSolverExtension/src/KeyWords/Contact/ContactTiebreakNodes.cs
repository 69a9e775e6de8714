/*
 * Describes the tiebreak nodes contact keyword in its two variants, TIEBREAK_NODES_TO_SURFACE and
 * TIEBREAK_NODES_ONLY. The constructor picks the first as Mainoption. writeSubOption formats this
 * instance with KeyWordExtensionMethodClass.writeDyna for the extra card, whose four values and
 * filler appear both in Mydef by type and in GetDefinition2 as getters.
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
    public class ContactTiebreakNodes : Contact, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Four 10-column values plus a 40-column unused1 make 80 columns; GetDefinition2 must keep
        /// the same order and widths.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
        	Tuple.Create(typeof(double), "nflf", 10),  
        	Tuple.Create(typeof(double), "sflf", 10),  
        	Tuple.Create(typeof(double), "nen", 10),  
        	Tuple.Create(typeof(double), "mes", 10),  
        	Tuple.Create(typeof(string), "unused1", 40),  
        };
        
        private readonly List<string> _names = new List<string>() { "TIEBREAK_NODES_TO_SURFACE",
                         "TIEBREAK_NODES_ONLY"};

        public ContactTiebreakNodes()
        {
            // Defaults to the first of the two Names entries; the other variant needs Mainoption
            // changed after construction.
            Mainoption = "TIEBREAK_NODES_TO_SURFACE";
        }

        // ReSharper disable CoVariantArrayConversion
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double nflf { get; set; }

        public double sflf { get; set; }

        public double nen { get; set; }

        public double mes { get; set; }

        public string unused1 { get; set; }
        /// <summary>
        /// Replaces the inherited name list with the two tiebreak nodes variants.
        /// </summary>
        public override List<string> Names { get { return _names; } }

        protected override string writeSubOption()
        {
            // Formats this instance itself, so the values of nflf, sflf, nen, mes and unused1 at
            // write time are what appear.
            return KeyWordExtensionMethodClass.writeDyna(this);
        }
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create((Func<object>)(() => nflf), "nflf", (int) 10),
                Tuple.Create((Func<object>)(() => sflf), "sflf", (int) 10),
                Tuple.Create((Func<object>)(() => nen), "nen", (int) 10),
                Tuple.Create((Func<object>)(() => mes), "mes", (int) 10),
                Tuple.Create((Func<object>)(() => unused1), "unused1", (int) 40)
            };
        }

    }
}
