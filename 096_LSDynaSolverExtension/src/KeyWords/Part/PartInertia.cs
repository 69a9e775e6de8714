using System;
using System.Collections.Generic;
using System.Linq;

namespace LSDynaSolverExtension.KeyWords.Part
{
    /// <summary>
    /// Provides a mtehod for creating this class into a LSDyna readable text chunk
    /// </summary>
    public class PartInertia : Part, IKeyWord, IKeyWordSubset
    {

        /// <summary>
        /// Centre of mass coordinates and translational mass, in the order they are listed in both
        /// field definitions below.
        /// </summary>
        public double xc { get; set; }
        public double yc { get; set; }
        public double zc { get; set; }
        public double tm { get; set; }
        /// <summary>
        /// Written as integers in 10-character fields, unlike the neighbouring double-valued
        /// fields.
        /// </summary>
        public long ircs { get; set; }
        public long nodeid { get; set; }
        /// <summary>
        /// Placeholder that pads the card with a 20-character blank field; it holds no model data.
        /// </summary>
        public string unused1 { get; set; }
        /// <summary>
        /// Inertia tensor components; only six are stored because the tensor is given as its upper
        /// triangle.
        /// </summary>
        public double ixx { get; set; }
        public double ixy { get; set; }
        public double ixz { get; set; }
        public double iyy { get; set; }
        public double iyz { get; set; }
        public double izz { get; set; }
        public string unused2 { get; set; }
        /// <summary>
        /// Initial translational and rotational velocity components.
        /// </summary>
        public double vtx { get; set; }
        public double vty { get; set; }
        public double vtz { get; set; }
        public double vrx { get; set; }
        public double vry { get; set; }
        public double vrz { get; set; }
        public string unused3 { get; set; }

        /// <summary>
        /// Provides a custom definition for this object
        /// </summary>
        public List<Tuple<Type, string, int >> GetDefinition()
        {
            // Returns the shared static list, so a caller that edits it changes the layout for
            // every PartInertia.
            return Mydef;
        }

        /// <summary>
        /// Field order and widths must match the card layout. The name and widths add up to 80 per
        /// card, for example 8 fields of 10, or 6 of 10 plus 20 padding. Keep this list in step
        /// with GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string,int>>
        {
           
                Tuple.Create(typeof(string), nameof(partname),80),
                Tuple.Create(typeof(long), nameof(ID),10),
                Tuple.Create(typeof(long), nameof(secid),10),
                Tuple.Create(typeof(long), nameof(mid),10),
                Tuple.Create(typeof (long), nameof(eosid),10),
                Tuple.Create(typeof(long), nameof(hgid),10),
                Tuple.Create(typeof(long), nameof(grav),10),
                Tuple.Create(typeof(long), nameof(adopt),10),
                Tuple.Create(typeof(long), nameof(tmid),10),
                Tuple.Create(typeof(double), nameof(xc),10),
                Tuple.Create(typeof(double), nameof(yc),10),
                Tuple.Create(typeof(double), nameof(zc),10),
                Tuple.Create(typeof(double), nameof(tm),10),
                Tuple.Create(typeof(long), nameof(ircs),10),
                Tuple.Create(typeof(long), nameof(nodeid),10),
                Tuple.Create(typeof(string), nameof(unused1),20),
                Tuple.Create(typeof(double), nameof(ixx),10),
                Tuple.Create(typeof(double), nameof(ixy),10),
                Tuple.Create(typeof(double), nameof(ixz),10),
                Tuple.Create(typeof(double), nameof(iyy),10),
                Tuple.Create(typeof(double), nameof(iyz),10),
                Tuple.Create(typeof(double), nameof(izz),10),
                Tuple.Create(typeof(string), nameof(unused2),20),
                Tuple.Create(typeof(double), nameof(vtx),10),
                Tuple.Create(typeof(double), nameof(vty),10),
                Tuple.Create(typeof(double), nameof(vtz),10),
                Tuple.Create(typeof(double), nameof(vrx),10),
                Tuple.Create(typeof(double), nameof(vry),10),
                Tuple.Create(typeof(double), nameof(vrz),10),
                Tuple.Create(typeof(string), nameof(unused3),20),
        };

        /// <summary>
        /// The keyword header is written on its own line, followed by the formatted cards.
        /// </summary>
        public override string ToString()
        {
            return "*PART_INERTIA\n" + this.writeDyna();
        }

        /// <summary>
        /// Must hold the same keyword text as the header written by ToString.
        /// </summary>
        private readonly List<string> _names =  new List<string>
        {
            "*PART_INERTIA"
        };

        /// <summary>
        /// Gives all the keyword names associated with this object.
        /// </summary>
        public List<string> Names => _names;


        /// <summary>
        /// returns the material id from the Material object if it exists.
        /// </summary>
        protected override long MaterialId => mid;

        /// <summary>
        /// returns the Section id from the Section object if it exists.
        /// </summary>
        protected override long PropertyId => secid;

        /// <summary>
        /// returns the Hourglass id from the Hourglass object if it exists.
        /// </summary>
        protected override long HourglassId => hgid;

        /// <summary>
        /// returns the EOS id from the EOS object if it exists.
        /// </summary>
        protected override long EquationOfStateId => eosid;

        /// <summary>
        /// Updates the materials id from any associated objects. This is used before export to ensure that any associations are updated.
        /// </summary>
        protected override void UpdateMaterialId()
        {
            // A missing association is written as 0 rather than keeping a stale ID from an earlier
            // export.
            if (Material != null) {
                mid = Material.ID;
            } else {
                mid = 0;
            }
        }


        /// <summary>
        /// Updates the Sections id from any associated objects. This is used before export to ensure that any associations are updated.
        /// </summary>
        protected override void UpdatePropertyId()
        {
            // As for the material, an absent section resets the written ID to 0.
            if (Section != null)
            {
                secid = Section.ID;
            }
            else
            {
                secid = 0;
            }
        }

        /// <summary>
        /// Updates the HourGlass id from any associated objects. This is used before export to ensure that any associations are updated.
        /// </summary>
        protected override void UpdateHourglassId()
        {
            // As for the material, an absent hourglass resets the written ID to 0.
            if (Hourglass != null)
            {
                hgid = Hourglass.ID;
            }
            else
            {
                hgid = 0;
            }
        }

        /// <summary>
        /// Updates the EOS id from any associated objects. This is used before export to ensure that any associations are updated.
        /// </summary>
        protected override void UpdateEosId()
        {
            // As for the material, an absent equation of state resets the written ID to 0.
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
                Tuple.Create(new Func<object>(() => partname), nameof(partname), 80),
                Tuple.Create(new Func<object>(() => ID), nameof(ID), 10),
                Tuple.Create(new Func<object>(() => secid), nameof(secid), 10),
                Tuple.Create(new Func<object>(() => mid), nameof(mid), 10),
                Tuple.Create(new Func<object>(() => eosid), nameof(eosid), 10),
                Tuple.Create(new Func<object>(() => hgid), nameof(hgid), 10),
                Tuple.Create(new Func<object>(() => grav), nameof(grav), 10),
                Tuple.Create(new Func<object>(() => adopt), nameof(adopt), 10),
                Tuple.Create(new Func<object>(() => tmid), nameof(tmid), 10),
                Tuple.Create(new Func<object>(() => xc), nameof(xc), 10),
                Tuple.Create(new Func<object>(() => yc), nameof(yc), 10),
                Tuple.Create(new Func<object>(() => zc), nameof(zc), 10),
                Tuple.Create(new Func<object>(() => tm), nameof(tm), 10),
                Tuple.Create(new Func<object>(() => ircs), nameof(ircs), 10),
                Tuple.Create(new Func<object>(() => nodeid), nameof(nodeid), 10),
                Tuple.Create(new Func<object>(() => unused1), nameof(unused1), 20),
                Tuple.Create(new Func<object>(() => ixx), nameof(ixx), 10),
                Tuple.Create(new Func<object>(() => ixy), nameof(ixy), 10),
                Tuple.Create(new Func<object>(() => ixz), nameof(ixz), 10),
                Tuple.Create(new Func<object>(() => iyy), nameof(iyy), 10),
                Tuple.Create(new Func<object>(() => iyz), nameof(iyz), 10),
                Tuple.Create(new Func<object>(() => izz), nameof(izz), 10),
                Tuple.Create(new Func<object>(() => unused2), nameof(unused2), 20),
                Tuple.Create(new Func<object>(() => vtx), nameof(vtx), 10),
                Tuple.Create(new Func<object>(() => vty), nameof(vty), 10),
                Tuple.Create(new Func<object>(() => vtz), nameof(vtz), 10),
                Tuple.Create(new Func<object>(() => vrx), nameof(vrx), 10),
                Tuple.Create(new Func<object>(() => vry), nameof(vry), 10),
                Tuple.Create(new Func<object>(() => vrz), nameof(vrz), 10),
                Tuple.Create(new Func<object>(() => unused3), nameof(unused3), 20),
            };

    }
}
