/*
 * Holds the *CONSTRAINED_EXTRA_NODES_SET keyword, which takes a node set id in place of the single
 * node id of the node variant. Its columns, static layout, delegate list and ToString are built
 * the same way as in that variant.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.KeyWords.Section;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    /// <summary>
    /// Adds the nodes of a node set to a rigid body.
    /// </summary>
    public class ConstrainedExtraNodSet : FEM.Constraint, IKeyWord, IKeyWordSubset
    {
        #region Private Fields

        private readonly List<string> _names = new List<string>()
        {
            "*CONSTRAINED_EXTRA_NODES_SET"
        };

        /// <summary>
        /// Each instance starts with its own empty list. The setter stores the caller's reference
        /// without copying, so later changes the caller makes to that list show up here.
        /// </summary>
        private List<string> _options = new List<string>();

        private static readonly List<Tuple<Type, string, int>> Mydef;

        #endregion Private Fields

        static ConstrainedExtraNodSet()
        {
            Mydef = new List<Tuple<Type, string, int>>()
            {
                Tuple.Create(typeof(long), "pid" , 10),
                Tuple.Create(typeof(long) , "nsid" , 10),
                Tuple.Create(typeof(long) , "iflag" , 10),
                Tuple.Create(typeof(string) , "unused1" , 50),

        };

        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        #region Public Properties
        public long pid  { get; set; }
        public long nsid { get; set; }
        public long iflag { get; set; }
        public string unused1 { get; set; }
        #endregion Public Properties

        #region Public methods
        public List<string> Names
        {
            get { return  _names; }
        }

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        public override string ToString()
        {
            // A line feed separates the header from the card text, so the fields always start on
            // the next line.
            return "*CONSTRAINED_EXTRA_NODES_SET\n" + ((IKeyWordSubset)this).writeDyna();
        }
        #endregion Public methods

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Each lambda captures this and reads its property only when it is invoked. Values set
            // after this call therefore still reach the output, and the long fields are boxed to
            // object on every read.
            return new List<Tuple<Func<object>, string, int>>()
            {
                Tuple.Create<Func<object>, string, int>(() => pid , "pid" , 10),
                Tuple.Create<Func<object>, string, int>(() => nsid , "nsid" , 10),
                Tuple.Create<Func<object>, string, int>(() => iflag , "iflag" , 10),
                Tuple.Create<Func<object>, string, int>(() => unused1 , "unused1" , 50),

            };
        }
    }


}
