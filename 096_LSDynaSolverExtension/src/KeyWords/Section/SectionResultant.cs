/*
 * Beam subtype that adds one card of six numeric values and a 20-wide unused string, for 80 in
 * total. Its GetDefinition and GetDefinition2 hide the base methods and cover only these fields.
 * ToString writes the base heading and cards through a plain SectionBeam copy, then appends
 * writeDyna output for this object.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Section
{
    public class SectionResultant: SectionBeam, IKeyWord, IKeyWordSubset
    {
        public double A { get; set; }
        public double Iss { get; set; }
        public double Itt { get; set; }
        public double J { get; set; }
        public double Sa { get; set; }
        public double Ist { get; set; }
        public string unused2 { get; set; }
        
        /// <summary>
        /// Six widths of 10 plus 20 give 80. Keep this list aligned entry for entry with
        /// GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (double), "A", 10),
                Tuple.Create(typeof (double), "Iss", 10),
                Tuple.Create(typeof (double), "Itt", 10),
                Tuple.Create(typeof (double), "J", 10),
                Tuple.Create(typeof (double), "Sa", 10),
                Tuple.Create(typeof (double), "Ist", 10),
                Tuple.Create(typeof (string), "unused2", 20),
            };

        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;

        /// <summary>
        /// DeepCloneFields copies only the base values, so the copy's ToString emits the beam
        /// heading and base cards. The added fields appear only through this.writeDyna,
        /// concatenated afterwards.
        /// </summary>
        public override string ToString()
        {
            var result = new SectionBeam();
            result.DeepCloneFields(this);
            return result+ this.writeDyna(); //KeyWordExtensionMethodClass
        }
   
        #region KeyWord implementation

        /// <summary>
        /// A new list per call with lazy delegates. The entries match Mydef, including the 20-wide
        /// unused2 at the end.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
                                new List<Tuple<Func<object>, string, int>>
                               {   
                                   //line1
                                   Tuple.Create<Func<object>, string, int>(()=> A, "A", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> Iss, "Iss", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> Itt, "Itt", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> J, "J", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> Sa, "Sa", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>Ist, "Ist", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> unused2, "unused2", 20),
                               };  
        #endregion //KeyWord implementation
    }
}
