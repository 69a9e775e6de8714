/*
 * Represents the part keyword: a name plus numeric fields that link the part to a section,
 * material, equation of state, hourglass and other settings. Two field layouts serve output. One
 * is a static list of type, name and width; the other is a per-instance list of getter delegates
 * that read live values when invoked. Assigning the inherited Material, Section, Hourglass or
 * EquationOfState property runs the overrides here, which copy that object's ID into mid, secid,
 * hgid or eosid, or write 0 when the object is null.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Math;
using LSDynaSolverExtension;
using LSDynaSolverExtension.FEM;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.Core.Units;
using System.Windows.Forms;
using LSDynaSolverExtension.KeyWords.Section;
// ReSharper disable CheckNamespace
namespace LSDynaSolverExtension.KeyWords.Part
{
    public class Part : FEMPart, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// This field layout is shared by every instance. The name takes 80 characters and each
        /// numeric field takes 10, in the order they are written to the card.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>{
            Tuple.Create(typeof(string), "partname", 80 ),
            Tuple.Create(typeof(long), "ID", 10 ),
            Tuple.Create(typeof(long), "secid", 10 ),
            Tuple.Create(typeof(long), "mid", 10 ),
            Tuple.Create(typeof(long), "eosid", 10 ),
            Tuple.Create(typeof(long), "hgid", 10 ),
            Tuple.Create(typeof(long), "grav", 10 ),
            Tuple.Create(typeof(long), "adopt", 10 ),
            Tuple.Create(typeof(long), "tmid", 10 ),
            };
 
        public string partname {get;set;}
        public long id {get;set;}
        public long secid {get;set;}
        public long mid {get;set;}
        public long eosid {get;set;}
        public long hgid {get;set;}
        public long grav {get;set;}
        public long adopt {get;set;}
        public long tmid {get;set;}
        /// <summary>
        /// Returns the shared static list itself, so any change a caller makes to it affects every
        /// part.
        /// </summary>
        public List<Tuple<Type, string,int>> GetDefinition()
        {
            return Mydef;
        }                                         

        public override string ToString()
        {
            // Prepends the keyword header line to whatever the writeDyna extension produces for
            // this instance.
            return "*PART\n" + this.writeDyna();
        }

        /// <summary>
        /// Builds a fresh list on each call. The lambdas capture this instance, so values are read
        /// when each delegate is invoked, not when the list is built. The second entry reads the
        /// inherited ID, not the lowercase id property.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>,string,int>(()=>partname,"partname",80 ),
                Tuple.Create<Func<object>, string, int>(() => ID, "ID", 10 ),
                Tuple.Create<Func<object>, string, int>(() => secid, "secid", 10 ),
                Tuple.Create<Func<object>, string, int>(() => mid, "mid", 10 ),
                Tuple.Create<Func<object>, string, int>(() => eosid, "eosid", 10 ),
                Tuple.Create<Func<object>, string, int>(() => hgid, "hgid", 10 ),
                Tuple.Create<Func<object>, string, int>(() => grav, "grav", 10 ),
                Tuple.Create<Func<object>, string, int>(() => adopt, "adopt", 10 ),
                Tuple.Create<Func<object>, string, int>(() => tmid, "tmid", 10 ),
            };
        }

        private readonly List<string> _names = new List<string> { "*PART" };
        private List<string> _options = new List<string>();
        public List<string> Names
        {
            get { return _names; }
        }
      
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        protected override long MaterialId
        {
            get { return this.mid; }
        }

        protected override long PropertyId
        {
            get { return this.secid; }
        }

        protected override long HourglassId
        {
            get { return this.hgid; }
        }

        protected override long EquationOfStateId
        {
            get { return eosid; }
        }

        /// <summary>
        /// Writing mid directly does not change Material, so the two only agree when the ID is set
        /// through the Material property.
        /// </summary>
        protected override void UpdateMaterialId()
        {
            if (Material != null)
            {
                mid = Material.ID;
            }
            else
            {
                mid = 0;
            }
        }

        protected override void UpdatePropertyId()
        {
            if (Section != null)
            {
                secid = Section.ID;
            }
            else
            {
                secid = 0;
            }
        }

        protected override void UpdateHourglassId()
        {
            if (Hourglass != null)
            {
                hgid = Hourglass.ID;
            }
            else
            {
                hgid = 0;
            }
        }

        protected override void UpdateEosId()
        {
            if (EquationOfState != null)
            {
                eosid = EquationOfState.ID;
            }
            else
            {
                eosid = 0;
            }
        }

        /// <summary>
        /// Copies the scalar fields from the given part into this one, including both id and the
        /// inherited ID. The Material, Section, Hourglass and EquationOfState objects are not
        /// copied, so only their numeric IDs carry over.
        /// </summary>
        internal void DeepCloneFields(Part copy)
        {
            this.partname = copy.partname;
            this.id = copy.id;
            this.ID = copy.ID;
            this.secid = copy.secid;
            this.mid = copy.mid;
            this.eosid = copy.eosid;
            this.hgid = copy.hgid;
            this.grav = copy.grav;
            this.adopt = copy.adopt;
            this.tmid = copy.tmid;
        }
    }
}
