/*
 * Models the *BOUNDARY_SPC keyword: a node or set id, a cid and six dof values, each 10 wide.
 * These are described by a static type table built once and by per-instance getters in
 * GetDefinition2, in matching order. ToString builds the header from Options by choosing the NODE
 * or SET suffix and optionally adding _ID with an ID line, then appends this.writeDyna(). Names
 * always reports the SET form, whatever Options holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    /// <summary>
    /// Derives from Boundary, which supplies the ID that ToString writes when the ID option is
    /// present.
    /// </summary>
    public class BoundarySpc : global::LSDynaSolverExtension.FEM.Boundary, IComplexKeyWord, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, string, int>> Mydef;

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
        public Int64 nsid { get; set; }
        public Int64 cid { get; set; }
        public Int64 dofx { get; set; }
        public Int64 dofy { get; set; }
        public Int64 dofz { get; set; }
        public Int64 dofrx { get; set; }
        public Int64 dofry { get; set; }
        public Int64 dofrz { get; set; }
        /// <summary>
        /// Runs once per type and fills Mydef with eight 10-wide integer fields, 80 characters in
        /// all, matching GetDefinition2 entry for entry.
        /// </summary>
        static BoundarySpc()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Int64),"nsid",10),
                Tuple.Create(typeof(Int64),"cid",10),
                Tuple.Create(typeof(Int64),"dofx",10),
                Tuple.Create(typeof(Int64),"dofy",10),
                Tuple.Create(typeof(Int64),"dofz",10),
                Tuple.Create(typeof(Int64),"dofrx",10),
                Tuple.Create(typeof(Int64), "dofry",10),
                Tuple.Create(typeof(Int64), "dofrz",10)
            };
        }

        private List<string> _options = new List<string>();
        /// <summary>
        /// Fixed to the SET spelling. Neither Options nor MainOption changes what Names returns.
        /// </summary>
        private readonly List<string> _names = new List<string>
        {
            "*BOUNDARY_SPC_SET"
        };

        public List<string> Names
        {
            get
            {
                return this._names;
            }
        }

        public List<string> Options
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }
        /// <summary>
        /// Stored only; ToString decides the header from Options, not from this value.
        /// </summary>
        private string _mainoption = "";

        public string MainOption
        {
            get
            {
                return _mainoption;
            }
            set
            {
                _mainoption = value;
            }
        }

        public override string ToString()
        {
            string myRet = "*BOUNDARY_SPC_";
            string myAdd = "";
            var myMainOptions = new List<string> { "NODE", "SET" };
            // The later entry wins: NODE and SET together give SET. If neither is present, the
            // header ends in a bare trailing underscore, *BOUNDARY_SPC_.
            foreach (var s in myMainOptions)
            {
                if (Options.Contains(s))
                {
                    myAdd = s;
                }
            }
            myRet = myRet + myAdd;
            // With "ID" present, the header gains _ID and a line with the inherited ID
            // right-aligned in 10 characters follows. For example, 7 is written as nine spaces and
            // then 7.
            if (Options.Contains("ID"))
            {
                myRet = myRet + "_ID" + "\n";

                myRet = myRet + this.ID.ToString("D", CultureInfo.InvariantCulture).PadLeft(10) + "\n";
            }
            else
            {
                myRet = myRet + "\n";
            }
            myRet = myRet + this.writeDyna();
            return myRet;
        }

        /// <summary>
        /// Fresh getters per call that read this instance's values when invoked. Their order and
        /// widths must equal Mydef's.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>,string,int>> 
            {
                Tuple.Create<Func<object>,string,int>(()=>nsid,"nsid",10),
                Tuple.Create<Func<object>,string,int>(()=>cid,"cid",10),
                Tuple.Create<Func<object>,string,int>(()=>dofx,"dofx",10),
                Tuple.Create<Func<object>,string,int>(()=>dofy,"dofy",10),
                Tuple.Create<Func<object>,string,int>(()=>dofz,"dofz",10),
                Tuple.Create<Func<object>,string,int>(()=>dofrx,"dofrx",10),
                Tuple.Create<Func<object>,string,int>(()=>dofry,"dofry",10),
                Tuple.Create<Func<object>,string,int>(()=>dofrz,"dofrz",10)
            };
        }
    }
}
