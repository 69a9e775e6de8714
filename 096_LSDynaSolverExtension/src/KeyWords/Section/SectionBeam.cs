/*
 * Models the *SECTION_BEAM keyword as typed properties plus two matching field tables.
 * GetDefinition gives each field's type, name and width, and GetDefinition2 pairs each name and
 * width with a delegate that reads the current property value. ToString writes the keyword heading
 * followed by the text from the writeDyna extension. The beam subtypes reuse this output for their
 * leading cards by copying values into a plain SectionBeam through DeepCloneFields.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Section
{
    public class SectionBeam: Property, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Fields are listed in card order, each 10 wide, and the eight widths add up to 80. Keep
        /// the order, names and widths identical to GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            //line1
            Tuple.Create(typeof (long), "ID", 10),
            Tuple.Create(typeof (long), "elform", 10),
            //line 2
            Tuple.Create(typeof (double), "shrf", 10),
            Tuple.Create(typeof (double), "qr", 10),
            //line 3
            Tuple.Create(typeof (double), "cst", 10),
            Tuple.Create(typeof (double), "scoor", 10),
            Tuple.Create(typeof (double), "nsm", 10),
            Tuple.Create(typeof (string), "unused1", 10)
        };

        public List<Tuple<Type, string, int>> GetDefinition() =>Mydef;

        public long id { get; set; }
        public long elform { get; set; }
        public double shrf { get; set; }
        public double qr { get; set; }
        public double cst { get; set; }
        public double scoor { get; set; }
        public double nsm { get; set; }
        public string unused1 { get; set; }

        /// <summary>
        /// The heading goes on its own line ahead of whatever writeDyna returns for this instance.
        /// </summary>
        public override string ToString() => $"*SECTION_BEAM\n{this.writeDyna()}";

        #region KeyWord implementation
        /// <summary>
        /// Returns the same private list each time, so a caller's edits to it stay on this
        /// instance.
        /// </summary>
        public List<string> Names => _names;

        /// <summary>
        /// Builds a new list on each call. Each delegate reads its property when invoked, not when
        /// the list is built, so a list kept across edits yields the latest values.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
                          new List<Tuple<Func<object>, string, int>>
                               {   
                                   //line1
                                   Tuple.Create<Func<object>, string, int>(()=>ID, "ID", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> elform, "elform", 10),
                                   //line 2
                                   Tuple.Create<Func<object>, string, int>(()=> shrf, "shrf", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> qr, "qr", 10),
                                   //line 3
                                   Tuple.Create<Func<object>, string, int>(()=> cst, "cst", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> scoor, "scoor", 10),
                                   Tuple.Create<Func<object>, string, int>(()=> nsm, "nsm", 10),
                                   Tuple.Create<Func<object>, string, int>(()=>unused1, "unused1", 10)
                               };


        private List<string> _options = new List<string>();
        /// <summary>
        /// The setter stores whatever list it is given, including null, in place of the current
        /// one.
        /// </summary>
        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }
        private readonly List<string> _names = new List<string> { $"*SECTION_BEAM" };
        #endregion //KeyWord implementation

        /// <summary>
        /// Copies the eight card values from the argument into this instance, so the argument is
        /// the source. Subtype ToString methods call it on a fresh SectionBeam, which lets the base
        /// cards print from base fields alone.
        /// </summary>
        internal void DeepCloneFields(SectionBeam copy)
        {
            ID = copy.ID;
            elform = copy.elform;
            shrf = copy.shrf;
            qr = copy.qr;
            cst = copy.cst;
            scoor = copy.scoor;
            nsm = copy.nsm;
            unused1 = copy.unused1;
        }
    }
}
