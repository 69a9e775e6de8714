/*
 * Represents one *CONSTRAINED_EXTRA_NODES_NODE keyword as typed properties plus two parallel
 * descriptions of its columns. GetDefinition returns a static list of type, name and width that
 * every instance shares. GetDefinition2 builds a new list of delegates that read this instance's
 * current property values. ToString writes the keyword header line, then appends whatever
 * writeDyna produces when the object is seen as an IKeyWordSubset.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.KeyWords.Section;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    /// <summary>
    /// Adds a single node to a rigid body.
    /// </summary>
    public class ConstrainedExtraNodNode : FEM.Constraint, IKeyWord, IKeyWordSubset
    {
        #region Private Fields

        private readonly List<string> _names = new List<string>()
        {
            "*CONSTRAINED_EXTRA_NODES_NODE"
        };

        private List<string> _options = new List<string>();

        private static readonly List<Tuple<Type, string, int>> Mydef;

        #endregion Private Fields

        static ConstrainedExtraNodNode()
        {
            // Order, names and widths here must stay in step with GetDefinition2, entry for entry;
            // the widths 10+10+10+50 add up to 80 characters.
            Mydef = new List<Tuple<Type, string, int>>()
            {
                Tuple.Create(typeof(long), "pid" , 10),
                Tuple.Create(typeof(long) , "nid" , 10),
                Tuple.Create(typeof(long) , "iflag" , 10),
                Tuple.Create( typeof(string) , "unused1" , 50),

        };

        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the one static list rather than a copy, so any entry added or removed
            // through it changes the layout for every instance.
            return Mydef;
        }

        #region Public Properties

        public long pid { get; set; }
        public long nid { get; set; }
        public long iflag { get; set; }
        public string unused1 { get; set; }
        #endregion Public Properties

        #region Public methods
        public List<string> Names
        {
            get { return _names; }
        }

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        public override string ToString()
        {
            // The header text is written out here instead of being read from _names, so the two
            // strings have to be edited together.
            return "*CONSTRAINED_EXTRA_NODES_NODE\n" + ((IKeyWordSubset)this).writeDyna();
        }

        #endregion Public methods
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create<Func<object>, string, int>(() => pid , "pid" , 10),
                Tuple.Create<Func<object>, string, int>(() => nid  , "nid"  , 10),
                Tuple.Create<Func<object>, string, int>(() => iflag , "iflag" , 10),
                Tuple.Create<Func<object>, string, int>(() => unused1 , "unused1" , 50),

            };
        }
    }


}
