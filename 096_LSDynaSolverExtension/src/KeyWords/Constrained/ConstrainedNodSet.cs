/*
 * Describes a *CONSTRAINED_NODE_SET keyword: a node set id, a dof value and a tf value, padded to
 * a full card. The static Mydef layout and the per-instance delegate list from GetDefinition2 list
 * the same four columns in the same order. ToString joins the fixed header to the writeDyna text.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    public class ConstrainedNodSet : FEM.Constraint, IKeyWord, IKeyWordSubset
    {
        #region Private Fields

        private readonly List<string> _names = new List<string>()
        {
            "*CONSTRAINED_NODE_SET"
        };

        private List<string> _options = new List<string>();

        private static readonly List<Tuple<Type, string, int>> Mydef;

        #endregion Private Fields

        static ConstrainedNodSet()
        {
            // The static constructor fills Mydef once, before the class is first used. tf is the
            // only double column here, and the widths 10+10+10+50 total 80 characters.
            Mydef = new List<Tuple<Type, string, int>>()
            {
                Tuple.Create(typeof(long), "nsid" , 10),
                Tuple.Create(typeof(long), "dof" , 10),
                Tuple.Create(typeof(double), "tf" , 10),
                Tuple.Create(typeof(string), "unused1" , 50)
            };

        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        #region Public Properties
        
        public long nsid { get; set; }
        public long dof { get; set; }
        public double tf { get; set; }
        /// <summary>
        /// Defaults to null until it is set, so the delegate for this column returns null rather
        /// than an empty string.
        /// </summary>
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
            return "*CONSTRAINED_NODE_SET\n" + ((IKeyWordSubset)this).writeDyna();
        }

        #endregion Public methods
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Keep this list the same length as Mydef, four entries, so both describe the same
            // columns.
            return new List<Tuple<Func<object>, string, int>>()
                    {
                        Tuple.Create<Func<object>, string, int>(() => nsid , "nsid" , 10),
                        Tuple.Create<Func<object>, string, int>(() => dof , "dof" , 10),
                        Tuple.Create<Func<object>, string, int>(() => tf , "tf" , 10),
                        Tuple.Create<Func<object>, string, int>(() => unused1 , "unused1" , 50)
                    };
        }
    }


}
