/*
 * Models the *CONSTRAINED_NODAL_RIGID_BODY keyword as seven long fields plus one string field,
 * forming a single card. Mydef is built once in the static constructor and shared by all
 * instances. GetDefinition2 returns, on each call, delegates bound to this object. ToString puts
 * the keyword header ahead of the writeDyna text. ConstrainedNodalRigidBodyInertia can take these
 * fields over through its DeepCloneFields method.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    /// <summary>
    /// Defines a rigid body through nodes from a node set N.
    /// </summary>
    public class ConstrainedNodalRigidBody : FEM.Constraint, IKeyWord, IKeyWordSubset
    {
        #region Private Fields

        private readonly List<string> _names = new List<string>()
        {
            "*CONSTRAINED_NODAL_RIGID_BODY"
        };

        private List<string> _options = new List<string>();

        private static readonly List<Tuple<Type, string, int>> Mydef;

        #endregion Private Fields

        static ConstrainedNodalRigidBody()
        {
            // Eight columns of width 10 fill 80 characters. unused1 is only 10 wide here, unlike
            // the 50-wide padding in the shorter constrained keywords.
            Mydef = new List<Tuple<Type, string, int>>()
            {
                Tuple.Create(typeof(long) , "pid" , 10),
                Tuple.Create(typeof(long), "cid" , 10),
                Tuple.Create(typeof(long), "nsid" , 10),
                Tuple.Create(typeof(long), "pnode" , 10),
                Tuple.Create(typeof(long), "iprt" , 10),
                Tuple.Create(typeof(long), "drflag" , 10),
                Tuple.Create(typeof(long), "rrflag" , 10),
                Tuple.Create(typeof(string), "unused1" , 10)
            };

        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        #region Public Properties

        /// <summary>
        /// All long properties start at 0, so an unset id is written as whatever the formatter
        /// makes of 0.
        /// </summary>
        public long pid { get; set; }
        public long cid { get; set; }
        public long nsid { get; set; }
        public long pnode { get; set; }
        public long iprt { get; set; }
        public long drflag { get; set; }
        public long rrflag { get; set; }
        /// <summary>
        /// Stays null until assigned, since it has no initializer.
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
            // The string literal duplicates the entry in _names.
            return "*CONSTRAINED_NODAL_RIGID_BODY\n" + ((IKeyWordSubset)this).writeDyna();
        }

        #endregion Public methods
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The order, names and widths must match Mydef exactly. A column added to one list and
            // not the other leaves the two layouts disagreeing about the card.
            return new List<Tuple<Func<object>, string, int>>()
                    {
                        Tuple.Create<Func<object>, string, int>(() => pid , "pid" , 10),
                        Tuple.Create<Func<object>, string, int>(() => cid , "cid" , 10),
                        Tuple.Create<Func<object>, string, int>(() => nsid , "nsid" , 10),
                        Tuple.Create<Func<object>, string, int>(() => pnode , "pnode" , 10),
                        Tuple.Create<Func<object>, string, int>(() => iprt , "iprt" , 10),
                        Tuple.Create<Func<object>, string, int>(() => drflag , "drflag" , 10),
                        Tuple.Create<Func<object>, string, int>(() => rrflag , "rrflag" , 10),
                        Tuple.Create<Func<object>, string, int>(() => unused1 , "unused1" , 10)
                    };
        
        }
    }


}
