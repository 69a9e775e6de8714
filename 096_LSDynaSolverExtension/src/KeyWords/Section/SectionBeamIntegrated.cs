/*
 * Extends the beam section with one more card of seven values. Its own GetDefinition and
 * GetDefinition2 hide the base versions and describe only these extra fields. ToString writes the
 * base heading and cards through a plain SectionBeam copy, then appends the writeDyna text for
 * this object.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Section
{
    public class SectionBeamIntegrated : SectionBeam, IKeyWord, IKeyWordSubset
    {
        public double ts1 { get; set; }
        public double ts2 { get; set; }
        public double tt1 { get; set; }
        public double tt2 { get; set; }
        public double nsloc { get; set; }
        public double ntloc { get; set; }
        public string unused2 { get; set; }

        /// <summary>
        /// Six widths of 10 plus one of 20 make 80. This static list is separate from SectionBeam's
        /// field of the same name.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (double), "ts1", 10),
                Tuple.Create(typeof (double), "ts2", 10),
                Tuple.Create(typeof (double), "tt1", 10),
                Tuple.Create(typeof (double), "tt2", 10),
                Tuple.Create(typeof (double), "nsloc", 10),
                Tuple.Create(typeof (double), "ntloc", 10),
                Tuple.Create(typeof (string), "unused2", 20), 
            };
       #region KeyWord implementation

        /// <summary>
        /// A new list is built per call, and its delegates read current values. These methods hide
        /// the base ones rather than override them, so the table a caller gets depends on the
        /// static type it calls through.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
                           new List<Tuple<Func<object>, string, int>>
                               {   
                                   Tuple.Create<Func<object>, string, int>(()=>ts1 , "ts1", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>ts2 , "ts2", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>tt1 , "tt1", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>tt2 , "tt2", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>nsloc , "nsloc", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>ntloc , "ntloc", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>unused2 , "unused2", 20), 
                               };
        
        #endregion //KeyWord implementation

        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;

        /// <summary>
        /// The `+` calls result.ToString(), which gives "*SECTION_BEAM\n" plus the base cards. This
        /// object's writeDyna text is concatenated directly after it, with no separator added here.
        /// </summary>
        public override string ToString()
        {
            var result = new SectionBeam();
            result.DeepCloneFields(this);
            return result+ this.writeDyna(); //KeyWordExtensionMethodClass
        }
   }
}
