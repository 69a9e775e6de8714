/*
 * Extends the nodal rigid body keyword with the _INERTIA cards: a centre and mass row, an inertia
 * row and an initial velocity row, all in a single object. Mydef and GetDefinition2 describe the
 * same 29 columns in the same order, the first eight matching ConstrainedNodalRigidBody. ToString
 * emits the *CONSTRAINED_NODAL_RIGID_BODY_INERTIA header and the writeDyna output. DeepCloneFields
 * fills the shared leading fields from an existing ConstrainedNodalRigidBody. The inertia-specific
 * fields then have to be set separately.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    /// <summary>
    /// Defines a rigid body through nodes from a node set N.
    /// </summary>
    public class ConstrainedNodalRigidBodyInertia : FEM.Constraint, IKeyWord, IKeyWordSubset
    {
        #region Private Fields

        private readonly List<string> _names = new List<string>()
        {
            "*CONSTRAINED_NODAL_RIGID_BODY_INERTIA"
        };

        private List<string> _options = new List<string>();

        private static readonly List<Tuple<Type, string, int>> Mydef;

        #endregion Private Fields

        static ConstrainedNodalRigidBodyInertia()
        {
            // The widths fall into four groups of 80. The first is seven longs of 10 plus unused1
            // of 10. The second is xc, yc, zc, tm, icrs and nodeid, giving 60, plus unused2 of 20.
            // The third is six tensor terms, 60, plus unused3 of 20. The fourth is six velocity
            // terms, 60, plus unused4 of 20.
            Mydef = new List<Tuple<Type, string, int>>()
            {
                Tuple.Create(typeof(long), "pid" ,10),
                Tuple.Create(typeof(long), "cid" , 10),
                Tuple.Create(typeof(long), "nsid" , 10),
                Tuple.Create(typeof(long), "pnode" , 10),
                Tuple.Create(typeof(long), "iprt" , 10),
                Tuple.Create(typeof(long), "drflag" , 10),
                Tuple.Create(typeof(long), "rrflag" , 10),
                Tuple.Create(typeof(string), "unused1",10),
                Tuple.Create(typeof(double), "xc", 10),
                Tuple.Create(typeof(double), "yc" , 10),
                Tuple.Create(typeof(double), "zc" , 10),
                Tuple.Create(typeof(double), "tm" ,10),
                Tuple.Create(typeof(long), "icrs" ,10),
                Tuple.Create(typeof(long), "nodeid" ,10),
                Tuple.Create(typeof(string), "unused2" , 20),
                Tuple.Create(typeof(double), "Ixx" ,10),
                Tuple.Create(typeof(double), "Ixy" ,10),
                Tuple.Create(typeof(double), "Ixz" ,10),
                Tuple.Create(typeof(double), "Iyy" ,10),
                Tuple.Create(typeof(double), "Iyz" ,10),
                Tuple.Create(typeof(double), "Izz" ,10),
                Tuple.Create(typeof(string), "unused3" , 20),
                Tuple.Create(typeof(double), "vtx" ,10),
                Tuple.Create(typeof(double), "vty" ,10),
                Tuple.Create(typeof(double), "vtz" ,10),
                Tuple.Create(typeof(double), "vrx" ,10),
                Tuple.Create(typeof(double), "vry" ,10),
                Tuple.Create(typeof(double), "vrz" ,10),
                Tuple.Create(typeof(string), "unused4" , 20)

            };

        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Every caller receives the same static instance, so the list must not be modified.
            return Mydef;
        }

        #region Public Properties
        
        /// <summary>
        /// The first eight properties use the same names and types as ConstrainedNodalRigidBody,
        /// and DeepCloneFields relies on that when copying.
        /// </summary>
        public long pid { get; set; }
        public long cid { get; set; }
        public long nsid { get; set; }
        public long pnode { get; set; }
        public long iprt { get; set; }
        public long drflag { get; set; }
        public long rrflag { get; set; }
        public string unused1 { get; set; }
        /// <summary>
        /// Double properties default to 0.0 and the three unused strings to null, so a freshly
        /// created object yields zeros and nulls from GetDefinition2.
        /// </summary>
        public double xc { get; set; }
        public double yc { get; set; }
        public double zc { get; set; }
        public double tm { get; set; }
        public long icrs  { get; set; }
        public long  nodeid { get; set; }
        public string unused2 { get; set; }
        public double Ixx { get; set;}
        public double Ixy { get; set;}
        public double Ixz { get; set;}
        public double Iyy { get; set;}
        public double Iyz { get;set; }
        public double Izz { get; set; }
        public string unused3 { get; set; }
        public double vtx { get; set; }
        public double vty { get; set; }
        public double vtz { get; set; }
        public double vrx { get; set; }
        public double vry { get; set; }
        public double vrz { get; set; }
        public string unused4 { get; set; }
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
            // The header is hard-coded and must stay equal to the entry in _names.
            return "*CONSTRAINED_NODAL_RIGID_BODY_INERTIA\n" + ((IKeyWordSubset)this).writeDyna();
        }
        #endregion Public methods

        /// <summary>
        /// Copies nine members from the argument into this instance: pid, ID, nsid, pnode, iprt,
        /// drflag, rrflag, unused1 and cid. The 21 inertia-card fields, xc through unused4, keep
        /// their current values, which are zero or null on a new object. _options is not copied
        /// either. This is an assignment of each value, and the unused1 string reference ends up
        /// shared between both objects.
        /// </summary>
        internal void DeepCloneFields(ConstrainedNodalRigidBody copy)
        {
            this.pid = copy.pid;
            this.ID = copy.ID;
            this.nsid = copy.nsid;
            this.pnode = copy.pnode;
            this.iprt = copy.iprt;
            this.drflag = copy.drflag;
            this.rrflag = copy.rrflag;
            this.unused1 = copy.unused1;
            this.cid = copy.cid;
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The 29 delegates follow Mydef one for one, and each reads its property when invoked,
            // not when this list is built. The three 20-wide padding columns sit at the same
            // positions as in Mydef.
            return new List<Tuple<Func<object>, string, int>>()
                    {
                        Tuple.Create<Func<object>, string, int>(() => pid , "pid" , 10),
                        Tuple.Create<Func<object>, string, int>(() => cid , "cid" , 10),
                        Tuple.Create<Func<object>, string, int>(() => nsid , "nsid" , 10),
                        Tuple.Create<Func<object>, string, int>(() => pnode , "pnode" , 10),
                        Tuple.Create<Func<object>, string, int>(() => iprt , "iprt" , 10),
                        Tuple.Create<Func<object>, string, int>(() => drflag , "drflag" , 10),
                        Tuple.Create<Func<object>, string, int>(() => rrflag , "rrflag" , 10),
                        Tuple.Create<Func<object>, string, int>(() => unused1 , "unused1" , 10),
                        Tuple.Create<Func<object>, string, int>(() => xc , "xc" , 10),
                        Tuple.Create<Func<object>, string, int>(() => yc , "yc" , 10),
                        Tuple.Create<Func<object>, string, int>(() => zc , "zc" , 10),
                        Tuple.Create<Func<object>, string, int>(() => tm , "tm"  ,10),
                        Tuple.Create<Func<object>, string, int>(() => icrs , "icrs" ,10),
                        Tuple.Create<Func<object>, string, int>(() => nodeid , "nodeid" ,10),
                        Tuple.Create<Func<object>, string, int>(() => unused2 , "unused2" , 20),
                        Tuple.Create<Func<object>, string, int>(() => Ixx , "Ixx" ,10),
                        Tuple.Create<Func<object>, string, int>(() => Ixy , "Ixy" ,10),
                        Tuple.Create<Func<object>, string, int>(() => Ixz , "Ixz" ,10),
                        Tuple.Create<Func<object>, string, int>(() => Iyy , "Iyy" ,10),
                        Tuple.Create<Func<object>, string, int>(() => Iyz , "Iyz" ,10),
                        Tuple.Create<Func<object>, string, int>(() => Izz , "Izz" ,10),
                        Tuple.Create<Func<object>, string, int>(() => unused3 , "unused3" , 20),
                        Tuple.Create<Func<object>, string, int>(() => vtx , "vtx" ,10),
                        Tuple.Create<Func<object>, string, int>(() => vty , "vty" ,10),
                        Tuple.Create<Func<object>, string, int>(() => vtz , "vtz" ,10),
                        Tuple.Create<Func<object>, string, int>(() => vrx , "vrx" ,10),
                        Tuple.Create<Func<object>, string, int>(() => vry , "vry" ,10),
                        Tuple.Create<Func<object>, string, int>(() => vrz , "vrz" ,10),
                        Tuple.Create<Func<object>, string, int>(() => unused4 , "unused4" , 20),

                    };
        
        }
    }


}
