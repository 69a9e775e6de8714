/*
 * Describes a shell section as typed, fixed-width fields and turns it into keyword text. Mydef
 * holds each field's type, name and column width once for the whole class. GetDefinition2 builds
 * the same fields, in the same order and with the same widths, as closures that read the current
 * values. ToString writes the header line and then the text that writeDyna builds. The two
 * definitions are matched only by position, so adding, removing or moving a field means editing
 * both lists in step.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;


namespace LSDynaSolverExtension.KeyWords.Section
{
    /// <summary>
    /// Provides a method for creating this class into a LSDyna readable text chunk
    /// </summary>
    public class SectionShell : Property, IKeyWord,IKeyWordSubset
    {
        /// <summary>
        /// Provides a custom definition for this object
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
                Tuple.Create(typeof (long), nameof(ID), 10),
                Tuple.Create(typeof (long), nameof(elform), 10),
                Tuple.Create(typeof (double), nameof(shrf), 10),
                Tuple.Create(typeof (double), nameof(nip), 10),
                Tuple.Create(typeof (double), nameof(propt), 10),
                Tuple.Create(typeof (double), nameof(qr), 10),
                Tuple.Create(typeof (long), nameof(icomp), 10),
                Tuple.Create(typeof (long), nameof(setyp), 10),
                Tuple.Create(typeof (double), nameof(t1), 10),
                Tuple.Create(typeof (double), nameof(t2), 10),
                Tuple.Create(typeof (double), nameof(t3), 10),
                Tuple.Create(typeof (double), nameof(t4), 10),
                Tuple.Create(typeof (double), nameof(nloc), 10),
                Tuple.Create(typeof (double), nameof(marea), 10),
                Tuple.Create(typeof (string), nameof(unused), 20)
        };

        /// <summary>
        /// Returns the shared static list itself, not a copy, so a caller that edits it changes the
        /// layout for every instance.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// The widths form two 80-column runs: the eight entries from ID to setyp take 8 × 10 = 80,
        /// and t1 to marea take 6 × 10 = 60, with the 20 columns of unused bringing the second run
        /// to 80.
        /// </summary>
        public long id { get; set; }
        public long elform { get; set; }
        public double shrf { get; set; }
        public double nip { get; set; }
        public double propt { get; set; }
        public double qr { get; set; }

        public long icomp {get; set; }
        public long setyp { get; set; }
        public double t1 { get; set; }
        public double t2 { get; set; }
        public double t3 { get; set; }
        public double t4 { get; set; }
        public double nloc { get; set; }
        public double marea { get; set; }
        public string unused { get; set; }

        /// <summary>
        /// The header text must stay the same as the single entry in _names; writeDyna supplies
        /// everything after the newline.
        /// </summary>
        public override string ToString()
        {
            return "*SECTION_SHELL\n" + this.writeDyna();
        }

        /// <summary>
        /// The names associated with the LSDyna command.
        /// </summary>
        private readonly List<string> _names = new List<string>
        {
            "*SECTION_SHELL"
        };


        /// <summary>
        /// Gives all the keyword names associated with this object.
        /// </summary>
        public List<string> Names => _names;

     
        /// <summary>
        /// Creates a new line for the current class.
        /// </summary>
        /// <returns></returns>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => ID), nameof(ID), 10),
                Tuple.Create(new Func<object>(() => elform), nameof(elform), 10),
                Tuple.Create(new Func<object>(() => shrf), nameof(shrf), 10),
                Tuple.Create(new Func<object>(() => nip), nameof(nip), 10),
                Tuple.Create(new Func<object>(() => propt), nameof(propt), 10),
                Tuple.Create(new Func<object>(() => qr), nameof(qr), 10),
                Tuple.Create(new Func<object>(() => icomp), nameof(icomp), 10),
                Tuple.Create(new Func<object>(() => setyp), nameof(setyp), 10),
                Tuple.Create(new Func<object>(() => t1), nameof(t1), 10),
                Tuple.Create(new Func<object>(() => t2), nameof(t2), 10),
                Tuple.Create(new Func<object>(() => t3), nameof(t3), 10),
                Tuple.Create(new Func<object>(() => t4), nameof(t4), 10),
                Tuple.Create(new Func<object>(() => nloc), nameof(nloc),10),
                Tuple.Create(new Func<object>(() => marea), nameof(marea), 10),
                Tuple.Create(new Func<object>(() => unused), nameof(unused), 20),
            };


        /// <summary>
        /// Each instance starts with its own empty list. The setter replaces the reference
        /// outright, so any list assigned here, null included, is what the getter returns later.
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// List of Any possible options for this keyword and its associated 'cards' (Lines)
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

    }
}
