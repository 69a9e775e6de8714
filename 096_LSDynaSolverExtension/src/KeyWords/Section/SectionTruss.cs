/*
 * Holds the extra fields of a beam-section variant and describes them twice: Mydef gives a static
 * type, name and width per field, and GetDefinition2 gives name and width with a delegate reading
 * the live value. ToString renders the inherited beam part through a plain SectionBeam copy, then
 * appends writeDyna output.
 */
using LSDynaSolverExtension.KeyWords.Set.Detail;
using System;
using System.Collections.Generic;
namespace LSDynaSolverExtension.KeyWords.Section
{ 
/// <summary>
  ///  *SECTION_BEAM ELSFORM =3
   /// </summary>
   /// 
    public class SectionTruss : SectionBeam, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Widths 10 + 10 + 10 + 50 add up to 80. Names, order and widths must match
        /// GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef
       = new List<Tuple<Type, string, int>>()
        {
                Tuple.Create(typeof(double), "A", 10),
                Tuple.Create(typeof(double), "rampt", 10),
                Tuple.Create(typeof(double), "stress", 10),
                Tuple.Create(typeof(string), "unused2", 50)
            };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the one static list shared by all instances, not a copy.
            return Mydef;
           
        }

        public double A {get; set; } 
        public double rampt { get; set; } 
        public double stress { get; set; } 
        public string unused2 {get; set; } 
        public override string ToString()
        {
            // se is a plain SectionBeam, so its ToString is SectionBeam's own and does not recurse
            // into this override.
            SectionBeam se = new SectionBeam();
            se.DeepCloneFields(this);
            return se.ToString() + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A fresh list on each call. The delegates read A, rampt, stress and unused2 when
            // invoked, and unused2 yields null until set.
            return new List<Tuple<Func<object>, string, int>> { 
                Tuple.Create<Func<object>, string, int>(() => A, "A", 10), 
                Tuple.Create<Func<object>, string, int>(() => rampt, "rampt", 10), 
                Tuple.Create<Func<object>, string, int>(() => stress, "stress", 10), 
                Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 50)
          };
        }
    } /* class */
}
