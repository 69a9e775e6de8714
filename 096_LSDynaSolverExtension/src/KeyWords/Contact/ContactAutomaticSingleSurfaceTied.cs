/*
 * Describes the automatic single-surface tied contact keyword. The constructor sets Mainoption to
 * the only name in Names, and writeSubOption formats this instance with
 * KeyWordExtensionMethodClass.writeDyna to produce its extra card. Mydef and GetDefinition2 list
 * the same two fields, close and unused1, in the same order and widths.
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
    public class ContactAutomaticSingleSurfaceTied : Contact, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// The widths add up to 80 columns: close takes 10 and unused1 the remaining 70.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
        	Tuple.Create(typeof(double), "close", 10),  
        	Tuple.Create(typeof(string), "unused1", 70),  
        };
        
        private readonly List<string> _names = new List<string>() { "AUTOMATIC_SINGLE_SURFACE_TIED"};

        public ContactAutomaticSingleSurfaceTied()
        {
            // Replaces the inherited default so the keyword name matches the entry in Names.
            Mainoption = "AUTOMATIC_SINGLE_SURFACE_TIED";
        }

        // ReSharper disable CoVariantArrayConversion
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double close { get; set; }

        public string unused1 { get; set; }
        public override List<string> Names { get { return _names; } }

        /// <summary>
        /// Passes this whole object to writeDyna, not a copy.
        /// </summary>
        protected override string writeSubOption()
        {
            return KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// Getters read the properties at call time; keep the names and widths in step with Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create((Func<object>)(() => close), "close", (int) 10),
                Tuple.Create((Func<object>)(() => unused1), "unused1", (int) 70)
            };
        }

    }
}
