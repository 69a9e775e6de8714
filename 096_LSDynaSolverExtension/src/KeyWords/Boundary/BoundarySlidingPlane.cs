/*
 * Models one *BOUNDARY_SLIDING_PLANE keyword as six properties, with two parallel tables: a static
 * type table built by the static constructor and per-instance getters from GetDefinition2. Both
 * tables list nsid, vx, vy, vz, copt and unused1 in that order with identical widths. ToString
 * always writes the fixed keyword line followed by this.writeDyna(). The Options and MainOption
 * values do not affect the output.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    public class BoundarySlidingPlane : global::LSDynaSolverExtension.FEM.Boundary, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, string, int>> Mydef;

        /// <summary>
        /// Returns the static list shared by every instance, so callers must treat it as read-only.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
        public long nsid { get; set; }
        public double vx { get; set; }
        public double vy { get; set; }
        public double vz { get; set; }
        public long copt { get; set; }
        public string unused1 { get; set; }
        /// <summary>
        /// Fills Mydef once before first use. Five 10-wide fields (50) plus the 30-wide unused1
        /// make one 80-character run.
        /// </summary>
        static BoundarySlidingPlane()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Int64),"nsid",10),
                Tuple.Create(typeof(double),"vx",10),
                Tuple.Create(typeof(double),"vy",10),
                Tuple.Create(typeof(double),"vz",10),
                Tuple.Create(typeof(Int64),"copt",10),
                Tuple.Create(typeof(string),"unused1",30)
            };
        }

        private List<string> _options = new List<string>();
        /// <summary>
        /// Holds the full keyword with its asterisk. Names returns this same instance each time.
        /// </summary>
        private readonly List<string> _names = new List<string>
        {
            "*BOUNDARY_SLIDING_PLANE"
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
        /// Kept for the interface surface only; nothing in this class reads it.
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

        /// <summary>
        /// Unlike the prescribed-motion and SPC classes, no suffix or ID line is derived from
        /// Options here.
        /// </summary>
        public override string ToString()
        {
            string myRet = "*BOUNDARY_SLIDING_PLANE" + "\n";
            myRet = myRet + this.writeDyna();
            return myRet;
        }

        /// <summary>
        /// Each call builds new getters over this instance, read lazily when invoked. Entries must
        /// match Mydef one for one.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>,string,int>> 
            {
                Tuple.Create<Func<object>,string,int>(()=>nsid,"nsid",10),
                Tuple.Create<Func<object>,string,int>(()=>vx,"vx",10),
                Tuple.Create<Func<object>,string,int>(()=>vy,"vy",10),
                Tuple.Create<Func<object>,string,int>(()=>vz,"vz",10),
                Tuple.Create<Func<object>,string,int>(()=>copt,"copt",10),
                Tuple.Create<Func<object>,string,int>(()=>unused1,"unused1",30)
            };
        }
    }
}
