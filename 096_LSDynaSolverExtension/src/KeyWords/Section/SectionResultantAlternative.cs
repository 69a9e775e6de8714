/*
 * Beam subtype that adds one card of eight fields: an integer stype, six doubles D1 to D6, and an
 * unused string, each 10 wide for 80 in total. As in the other beam subtypes, ToString prints the
 * base section from a copied SectionBeam and appends this object's writeDyna text. The local
 * GetDefinition and GetDefinition2 describe only this extra card.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Section
{
    public class SectionResultantAlternative : SectionBeam, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// stype is the only long entry and matches its long property. Unlike the other subtypes,
        /// unused2 here is 10 wide, not 20.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (long), "stype", 10),
                Tuple.Create(typeof (double), "D1", 10),
                Tuple.Create(typeof (double), "D2", 10),
                Tuple.Create(typeof (double), "D3", 10),
                Tuple.Create(typeof (double), "D4", 10),
                Tuple.Create(typeof (double), "D5", 10),
                Tuple.Create(typeof (double), "D6", 10),
                Tuple.Create(typeof (string), "unused2", 10)
            };

        /// <summary>
        /// Hides the base GetDefinition rather than overriding it, so the result depends on the
        /// reference type used by the caller.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;

        public long stype { get; set; }
        public double D1 { get; set; }
        public double D2 { get; set; }
        public double D3 { get; set; }
        public double D4 { get; set; }
        public double D5 { get; set; }
        public double D6 { get; set; }
        public string unused2 { get; set; }

        /// <summary>
        /// result + string calls result.ToString(), giving "*SECTION_BEAM\n" and the base cards,
        /// and this object's writeDyna text is added right after.
        /// </summary>
        public override string ToString()
        {
            var result = new SectionBeam();
            result.DeepCloneFields(this);
            return result+ this.writeDyna(); //KeyWordExtensionMethodClass
        }

        #region KeyWord implementation

        /// <summary>
        /// Mirrors Mydef entry for entry. Each delegate reads its property only when invoked.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
                                 new List<Tuple<Func<object>, string, int>>
                               {   
                                   //line1
                                   Tuple.Create<Func<object>, string, int>(()=> stype , "stype", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> D1, "D1", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> D2, "D2", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> D3, "D3", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> D4, "D4", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>D5, "D5", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> D6, "D6", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> unused2, "unused2", 10)
                           };

        #endregion //KeyWord implementation
    }
}
