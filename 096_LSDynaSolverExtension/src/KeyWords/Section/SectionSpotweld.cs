/*
 * Holds the extra fields of a beam-section variant as properties and describes them in two ways.
 * Mydef is a fixed table of type, name and width for each field. GetDefinition2 pairs each name
 * and width with a delegate that reads the property's current value. ToString renders the
 * inherited beam part through a plain SectionBeam copy, then appends writeDyna output for this
 * object.
 */
using LSDynaSolverExtension.KeyWords.Set.Detail;
using System;
using System.Collections.Generic;
namespace LSDynaSolverExtension.KeyWords.Section
{ 
/// <summary>
  ///  *SECTION_BEAM ELSFORM =9
   /// </summary>
   /// 
    public class SectionSpotweld : SectionBeam, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Each field's type, name and width. The five widths of 10 plus 30 add up to 80. Names,
        /// order and widths must stay the same as in GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef
       = new List<Tuple<Type, string, int>>()
        {
                Tuple.Create(typeof(double), "ts1", 10),
                Tuple.Create(typeof(double), "ts2", 10),
                Tuple.Create(typeof(double), "tt1", 10),
                Tuple.Create(typeof(double), "tt2", 10),
                Tuple.Create(typeof(double), "print", 10),
                Tuple.Create(typeof(string), "unused2", 30)
            };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the same static list on every call, shared by all instances, so a caller
            // that changes it changes it everywhere.
            return Mydef;
           
        }

        public double ts1 {get; set; } 
        public double ts2 { get; set; } 
        public double tt1 { get; set; } 
        public double tt2{get; set; } 
        public double print { get; set; } 
        public string unused2 {get; set; } 
        public override string ToString()
        {
            // se has runtime type SectionBeam, so se.ToString() runs SectionBeam's ToString and
            // not this override. DeepCloneFields(this) is called on se before it is rendered.
            SectionBeam se = new SectionBeam();
            se.DeepCloneFields(this);
            return se.ToString() + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Builds a new list on each call. Each lambda captures this and reads its property
            // only when invoked, so later changes are picked up. The doubles are returned boxed.
            return new List<Tuple<Func<object>, string, int>> { 
                Tuple.Create<Func<object>, string, int>(() => ts1, "ts1", 10), 
                Tuple.Create<Func<object>, string, int>(() => ts2, "ts2", 10), 
                Tuple.Create<Func<object>, string, int>(() => tt1, "tt1", 10), 
                Tuple.Create<Func<object>, string, int>(() => tt2, "tt2", 10), 
                Tuple.Create<Func<object>, string, int>(() => print, "print", 10), 
                Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 30)
          };
        }
    } /* class */
}
