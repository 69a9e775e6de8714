/*
 * Beam subtype that adds one card of eight values, each 10 wide for 80 in total, with cid as the
 * only integer. It declares no Names or Options, so it inherits SectionBeam's and reports
 * *SECTION_BEAM as its name. ToString builds the beam part from a copied SectionBeam and appends
 * this object's writeDyna text.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Section
{
    public class SectionDiscreteCable : SectionBeam, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// cid is typed long to match its long property. The other seven entries are double.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (double), "vol", 10),
                Tuple.Create(typeof (double), "iner", 10),
                Tuple.Create(typeof (long), "cid", 10),
                Tuple.Create(typeof (double), "ca", 10),
                Tuple.Create(typeof (double), "offset", 10),
                Tuple.Create(typeof (double), "rrcon", 10),
                Tuple.Create(typeof (double), "srcon", 10),
                Tuple.Create(typeof (double), "trcon", 10),
            };

        public double vol { get; set; }
        public double iner { get; set; }
        public long cid { get; set; }
        public double ca { get; set; }
        public double offset { get; set; }
        public double rrcon { get; set; }
        public double srcon { get; set; }
        public double trcon { get; set; }

        /// <summary>
        /// Hides SectionBeam.GetDefinition, so callers using a SectionBeam reference get the base
        /// table instead.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;

        /// <summary>
        /// The copy prints "*SECTION_BEAM\n" and the base cards through its own ToString, and this
        /// object's writeDyna output follows with nothing between.
        /// </summary>
        public override string ToString()
        {
            var result = new SectionBeam();
            result.DeepCloneFields(this);
            return result+ this.writeDyna(); //KeyWordExtensionMethodClass
        }

        #region KeyWord implementation

        /// <summary>
        /// Same order, names and widths as Mydef. The delegates read property values at call time,
        /// not when the list is created.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<object>, string, int>>
                               {   
                                   //line1
                                   Tuple.Create<Func<object>, string, int>(()=> vol , "vol", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> iner, "iner", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> cid, "cid", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> ca, "ca", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> offset, "offset", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> rrcon, "rrcon", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>srcon, "srcon", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> trcon, "trcon", 10)};

        #endregion //KeyWord implementation
    }
}
