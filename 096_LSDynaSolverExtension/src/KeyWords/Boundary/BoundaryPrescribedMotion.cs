/*
 * Models the *BOUNDARY_PRESCRIBED_MOTION family: eight 10-wide fields in a static table built once
 * by the static constructor, plus per-instance getters in GetDefinition2 in the same order.
 * ToString builds the keyword header from the strings in Options. It picks a main-option suffix
 * and optionally adds _ID and an ID line, then appends this.writeDyna(). The SET and RIGID
 * subclasses share the static table and ToString, and change only what Names reports.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    /// <summary>
    /// Derives from Boundary, so it inherits ID and the other DatabaseEntity members that ToString
    /// uses.
    /// </summary>
    public class BoundaryPrescribedMotion : global::LSDynaSolverExtension.FEM.Boundary, IComplexKeyWord, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, string, int>> Mydef;

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
        public Int64 sid { get; set; }
        public Int64 dof { get; set; }
        public Int64 vad { get; set; }
        public Int64 lcid { get; set; }
        public double sf { get; set; }
        public Int64 vid { get; set; }
        public double death { get; set; }
        public double birth { get; set; }
        /// <summary>
        /// Runs once per type before first use and fills Mydef. Subclasses use this same static
        /// list. Its eight entries, each 10 wide for 80 characters, must match GetDefinition2 entry
        /// for entry.
        /// </summary>
        static BoundaryPrescribedMotion()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Int64),"sid",10),
                Tuple.Create(typeof(Int64),"dof",10),
                Tuple.Create(typeof(Int64),"vad",10),
                Tuple.Create(typeof(Int64),"lcid",10),
                Tuple.Create(typeof(double),"sf",10),
                Tuple.Create(typeof(Int64),"vid",10),
                Tuple.Create(typeof(double),"death",10),
                Tuple.Create(typeof(double),"birth",10)
            };
        }
        private List<string> _options = new List<string>();
        /// <summary>
        /// Virtual so that subclasses can report the full keyword. The base version returns a
        /// single entry without the leading asterisk or the BOUNDARY prefix.
        /// </summary>
        public virtual List<string> Names
        {
            get
            {
                return _names;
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
        /// Stored and exposed, but ToString works only from Options and never reads it.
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
        /// The header is assembled from Options alone, and the matching uses exact, case-sensitive
        /// string comparison.
        /// </summary>
        public override string ToString()
        {
            string myRet = "*BOUNDARY_PRESCRIBED_MOTION_";
            string myAdd = "";
            var myMainOptions = new List<string> { "NODE", "SET", "RIGID", "RIGID_LOCAL" };
            // Every candidate is checked, and a later match overwrites an earlier one. If Options
            // holds both RIGID and RIGID_LOCAL, the suffix is RIGID_LOCAL; NODE plus SET gives
            // SET. If nothing matches, the header stays *BOUNDARY_PRESCRIBED_MOTION_ with its
            // trailing underscore.
            foreach (var s in myMainOptions)
            {
                if (Options.Contains(s))
                {
                    myAdd = s;
                }
            }
            myRet = myRet + myAdd;
            // With "ID" in Options, _ID is added to the header and an extra line holds the
            // inherited ID, right-aligned in 10 characters. For example, 42 becomes eight spaces
            // followed by 42. The "D" format with invariant culture keeps the output independent
            // of the current locale.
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
        /// Protected, so subclasses can reach it, but the two subclasses shown override Names
        /// instead.
        /// </summary>
        protected readonly List<string> _names = new List<string>
        {
            "PRESCRIBED_MOTION"
        };

        public BoundaryPrescribedMotion()
        {
        }

        /// <summary>
        /// Stores the caller's list by reference rather than copying it, so later edits to that
        /// list change what ToString emits.
        /// </summary>
        public BoundaryPrescribedMotion(List<string> options)
        {
            _options = options;
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>,string,int>>
            {
                Tuple.Create<Func<object>,string,int>(() => sid, "sid",10),
                Tuple.Create<Func<object>,string,int>(() => dof, "dof",10),
                Tuple.Create<Func<object>,string,int>(() => vad, "vad",10),
                Tuple.Create<Func<object>,string,int>(() => lcid, "lcid",10),
                Tuple.Create<Func<object>,string,int>(() => sf, "sf",10),
                Tuple.Create<Func<object>,string,int>(() => vid, "vid",10),
                Tuple.Create<Func<object>,string,int>(() => death, "death",10),
                Tuple.Create<Func<object>,string,int>(() => birth, "birth",10)
            };
        }
    }

    /// <summary>
    /// Differs from the base only in the name it reports. The header written by ToString still
    /// comes from Options, which base() leaves empty. So unless "SET" is put into Options, the
    /// written keyword has no SET suffix.
    /// </summary>
    public class BoundaryPrescribedMotionSet : BoundaryPrescribedMotion
    {
        /// <summary>
        /// Builds a new list on every get, so edits to the returned list do not persist.
        /// </summary>
        public override List<string> Names
        {
            get
            {
                return new List<string>
                {
                    "*BOUNDARY_PRESCRIBED_MOTION_SET"
                };
            }
        }

        public BoundaryPrescribedMotionSet()
            : base()
        {
        }
    }

    /// <summary>
    /// Like the SET subclass, it changes only Names. ToString emits RIGID only when Options
    /// contains "RIGID".
    /// </summary>
    public class BoundaryPrescribedMotionRigid : BoundaryPrescribedMotion
    {
        public override List<string> Names
        {
            get
            {
                return new List<string>
                {
                    "*BOUNDARY_PRESCRIBED_MOTION_RIGID"
                };
            }
        }

        public BoundaryPrescribedMotionRigid()
            : base()
        {
        }
    }
}
