using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;



namespace LSDynaSolverExtension.KeyWords.Section
{
    /// <summary>
    /// Provides a methdo for creating this class into a LSDyna readable text chunk
    /// </summary>
    public class SectionSolidALE : Property, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// One card of 80 characters: 3 fields of 10 plus a 50-character pad. Only these four
        /// fields are listed, so the factor, start and end properties are not written.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(long), nameof(ID), 10),
            Tuple.Create(typeof(long), nameof(elform), 10),
            Tuple.Create(typeof(long), nameof(aet), 10),
            Tuple.Create(typeof(string), nameof(unused1), 50)
        };

        /// <summary>
        /// Returns the shared static list, so a caller that edits it changes the layout for every
        /// instance.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// This id property is separate from ID, and only ID appears in the definitions.
        /// </summary>
        public long id { get; set; }
        public long elform { get; set; }
        public long aet { get; set; }
        public string unused1 { get; set; }
        /// <summary>
        /// Declared but absent from both definitions, so these values never reach the output.
        /// </summary>
        public double afac { get; set; }
        public double bfac { get; set; }
        public double cfac { get; set; }
        public double dfac { get; set; }
        public double start { get; set; }
        public double end { get; set; }
        public double aafac { get; set; }
        public string unused2 { get; set; }

        /// <summary>
        /// The header written here matches the name held in _names.
        /// </summary>
        public override string ToString()
        {
            return "*SECTION_SOLID_ALE\n" + this.writeDyna();
        }

        private readonly List<string> _names = new List<string>
        {
            "*SECTION_SOLID_ALE"
        };

        /// <summary>
        /// Gives all the keyword names associated with this object.
        /// </summary>
        public List<string> Names => _names;

        /// <summary>
        /// Starts empty, so no options are written unless a caller adds them.
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// List of Any possible options for this keyword and its associated 'cards' (Lines)
        /// </summary>
        public List<string> Options
        {
            // The setter replaces the whole list, and null is not rejected.
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// Creates a new line for the current class.
        /// </summary>
        /// <returns></returns>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => ID), nameof(ID), 10),
                Tuple.Create(new Func<object>(() => elform), nameof(elform), 10),
                Tuple.Create(new Func<object>(() => aet), nameof(aet), 10),
                Tuple.Create(new Func<object>(() => unused1), nameof(unused1), 50),
            };


   

    }
}
