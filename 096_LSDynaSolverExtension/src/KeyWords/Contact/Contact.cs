/*
 * Models a contact keyword card and renders it as text. The header is built from MainOption, then
 * each Options entry, then a trailing _ID. After it come the base card, any subclass card from
 * writeSubOption and, when IsThermal is set, the ThermalOption card, in that order. ToString
 * drives the writing and then appends ContactA, ContactB and ContactC when set. Subclasses set
 * their own default MainOption and supply a second field table through re-implemented
 * IKeyWordSubset members, which is why the base card is written from a plain Contact copy.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    /// <summary>
    /// Contact card is a special keyword, handwritten example :
    /// 1.   *CONTACT_AIRBAG_SINGLE_SURFACE_ID
    /// 2.	*CONTACT_AUTOMATIC_GENERAL_INTERIOR_ID
    /// </summary>
    public class Contact : FemContact, IComplexKeyWord, IKeyWord, IKeyWordSubset, ICloneable
    {
        /// <summary>
        /// Suffixes joined after the main option in the header, in list order. writeCard adds or
        /// removes THERMAL here, so writing a card changes this list.
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// Returns the shared static table itself, not a copy, so a change made through it would
        /// affect every Contact.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Field table giving type, name and column width for each value, in output order. The
        /// widths sum to 80 in each of four runs: ID with heading, ssid to mpr, fs to dt, and sfs
        /// to vsf. Entries must match GetDefinition2 one for one in name, order and width.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
        Tuple.Create(typeof(long),"ID",10),
        Tuple.Create(typeof(string),"heading",70),
        Tuple.Create(typeof(long),"ssid",10),
        Tuple.Create(typeof(long),"msid",10),
        Tuple.Create(typeof(long),"sstyp",10),
        Tuple.Create(typeof(long),"mstyp",10),
        Tuple.Create(typeof(long),"sboxid",10),
        Tuple.Create(typeof(long),"mboxid",10),
        Tuple.Create(typeof(long),"spr",10),
        Tuple.Create(typeof(long),"mpr",10),
        Tuple.Create(typeof(double),"fs",10),
        Tuple.Create(typeof(double),"fd",10),
        Tuple.Create(typeof(double),"dc",10),
        Tuple.Create(typeof(double),"vc",10),
        Tuple.Create(typeof(double),"vdc",10),
        Tuple.Create(typeof(double),"penchk",10),
        Tuple.Create(typeof(double),"bt",10),
        Tuple.Create(typeof(double),"dt",10),
        Tuple.Create(typeof(double),"sfs",10),
        Tuple.Create(typeof(double),"sfm",10),
        Tuple.Create(typeof(double),"sst",10),
        Tuple.Create(typeof(double),"mst",10),
        Tuple.Create(typeof(double),"sfst",10),
        Tuple.Create(typeof(double),"sfmt",10),
        Tuple.Create(typeof(double),"fsf",10),
        Tuple.Create(typeof(double),"vsf",10)
        };

        public string heading { get; set; }

        public long ssid { set; get; }

        public long msid { set; get; }

        public long sstyp { set; get; }

        public long mstyp { set; get; }

        public long sboxid { set; get; }

        public long mboxid { set; get; }

        public long spr { set; get; }

        public long mpr { set; get; }

        public double fs { set; get; }

        public double fd { set; get; }

        public double dc { set; get; }

        public double vc { set; get; }

        public double vdc { set; get; }

        public double penchk { set; get; }

        public double bt { set; get; }

        public double dt { set; get; }

        public double sfs { set; get; }

        public double sfm { set; get; }

        public double sst { set; get; }

        public double mst { set; get; }

        public double sfst { set; get; }

        public double sfmt { set; get; }

        public double fsf { set; get; }

        public double vsf { set; get; }

        /// <summary>
        /// Main-option strings for this class. Subclasses override Names with their own lists
        /// rather than extending this one.
        /// </summary>
        private readonly List<string> _names = new List<string>()
        {
            "AIRBAG_SINGLE_SURFACE",
            "AUTOMATIC_GENERAL",
            "AUTOMATIC_GENERAL_INTERIOR",
            "AUTOMATIC_NODES_TO_SURFACE",
            "AUTOMATIC_ONE_WAY_SURFACE_TO_SURFACE",
            "AUTOMATIC_SINGLE_SURFACE",
            "AUTOMATIC_SURFACE_TO_SURFACE",
            "FORCE_TRANSDUCER_CONSTRAINT",
            "FORCE_TRANSDUCER_PENALTY",
            "FORMING_NODES_TO_SURFACE",
            "FORMING_ONE_WAY_SURFACE_TO_SURFACE",
            "FORMING_SURFACE_TO_SURFACE",
            "NODES_TO_SURFACE",
            "ONE_WAY_SURFACE_TO_SURFACE",
            "SINGLE_EDGE",
            "SINGLE_SURFACE",
            "SLIDING_ONLY",
            "SLIDING_ONLY_PENALTY",
            "SPOTWELD",
            "SPOTWELD_WITH_TORSION",
            "SURFACE_TO_SURFACE",
            "TIED_NODES_TO_SURFACE",
            "TIED_SHELL_EDGE_TO_SURFACE",
            "TIED_SURFACE_TO_SURFACE",
            "TIED_SURFACE_TO_SURFACE_FAILURE"
        };

        public virtual List<string> Names
        {
            get { return _names; }
        }


        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the Options and Curves lists with the
        /// original. Writing either object can therefore add or remove THERMAL in the other's
        /// Options.
        /// </summary>
        public Contact Clone()
        {
            return (Contact)this.MemberwiseClone();
        }

        /// <summary>
        /// Explicit ICloneable implementation that returns the same shallow copy as the typed
        /// Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// The argument is the source and this instance is the target. Copies the card fields, the
        /// three sub-cards and the thermal settings; Options, MainOption and Curves stay as they
        /// are.
        /// </summary>
        internal void DeepCloneFields(Contact copy)
        {

            this.ID = copy.ID;
            this.heading = copy.heading;
            this.ssid = copy.ssid;
            this.msid = copy.msid;
            this.sstyp = copy.sstyp;
            this.mstyp = copy.mstyp;
            this.sboxid = copy.sboxid;
            this.mboxid = copy.mboxid;
            this.spr = copy.spr;
            this.mpr = copy.mpr;
            this.fs = copy.fs;
            this.fd = copy.fd;
            this.dc = copy.dc;
            this.vc = copy.vc;
            this.vdc = copy.vdc;
            this.penchk = copy.penchk;
            this.bt = copy.bt;
            this.dt = copy.dt;
            this.sfs = copy.sfs;
            this.sfm = copy.sfm;
            this.sst = copy.sst;
            this.mst = copy.mst;
            this.sfst = copy.sfst;
            this.sfmt = copy.sfmt;
            this.fsf = copy.fsf;
            this.vsf = copy.vsf;

            this.ContactA = copy.ContactA;
            this.ContactB = copy.ContactB;
            this.ContactC = copy.ContactC;
            this.ThermalOption = copy.ThermalOption;
            this.IsThermal = copy.IsThermal;
        }

        public ContactA ContactA { set; get; }
        public ContactB ContactB { set; get; }
        public ContactC ContactC { set; get; }

        public ContactThermalOption ThermalOption { set; get; }

        /// <summary>
        /// Controls both the THERMAL header suffix and whether the ThermalOption card is written;
        /// false by default.
        /// </summary>
        public bool IsThermal { set; get; } = false;

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// Default main option for a plain Contact; each subclass constructor replaces it. Neither
        /// this field nor the MainOption setter checks the value against Names.
        /// </summary>
        protected string Mainoption = "AUTOMATIC_GENERAL";

        /// <summary>
        /// Get main option string.
        /// </summary>
        public string MainOption
        {
            get { return Mainoption; }
            set { Mainoption = value; }
        }


        /// <summary>
        /// Hook for an extra card written after the base card; a plain Contact adds nothing.
        /// </summary>
        protected virtual string writeSubOption()
        {
            return "";
        }

        /// <summary>
        /// Example: MainOption AUTOMATIC_GENERAL, Options [INTERIOR] and IsThermal true give the
        /// header *CONTACT_AUTOMATIC_GENERAL_INTERIOR_THERMAL_ID followed by a newline.
        /// </summary>
        protected string writeCard()
        {

            string Line1 = "*CONTACT_" + Mainoption;
            // The Contains check keeps repeated writes from adding THERMAL twice. The option is
            // removed from the list once IsThermal is cleared, so a later write does not name it.
            if (IsThermal && !_options.Contains("THERMAL"))
            {
                _options.Add("THERMAL");
            }
            else if (!IsThermal)
            {
                _options.Remove("THERMAL");
            }
            // With an empty list the header is *CONTACT_, the main option and _ID. Options must
            // already be non-null here, because the THERMAL step above uses the list first.
            if (_options != null && _options.Count > 0)
            {
                foreach (var i in _options)
                {
                    Line1 += "_" + i;
                }
            }

            Line1 += "_ID";
            Line1 += "\n";
            {
                // Each subclass re-implements IKeyWordSubset, so passing this would expose the
                // subclass's table. A plain Contact filled by DeepCloneFields makes interface
                // calls resolve to Contact's own members, so the base card is what gets written.
                var copy = new Contact();
                copy.DeepCloneFields(this);
                Line1 += KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)copy);
                var line2 = "";
                // The thermal card comes last, after the subclass card from writeSubOption.
                if (IsThermal)
                {
                    line2 = KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)ThermalOption);
                }
                return Line1 + writeSubOption() + line2;
            }

        }

        /// <summary>
        /// Because writeCard runs here, calling ToString can change Options by adding or removing
        /// THERMAL. ContactA, ContactB and ContactC follow the card in that order, and null ones
        /// are skipped.
        /// </summary>
        public override string ToString()
        {
            string output = "";
            if (ContactA != null)
            {
                output += ContactA;
            }
            if (ContactB != null)
            {
                output += ContactB;
            }
            if (ContactC != null)
            {
                output += ContactC;
            }
            return this.writeCard() + output;
        }


        /// <summary>
        /// Builds a new list on each call. The lambdas read the properties when invoked, so values
        /// set after this call are still picked up. Order and widths repeat Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
            Tuple.Create((Func<object>)(()=>ID), "ID",10),
            Tuple.Create((Func<object>)(()=>heading),"heading",70),
            Tuple.Create((Func<object>)(()=>ssid),"ssid",10),
            Tuple.Create((Func<object>)(()=>msid),"msid",10),
            Tuple.Create((Func<object>)(()=>sstyp),"sstyp",10),
            Tuple.Create((Func<object>)(()=>mstyp),"mstyp",10),
            Tuple.Create((Func<object>)(()=>sboxid),"sboxid",10),
            Tuple.Create((Func<object>)(()=>mboxid),"mboxid",10),
            Tuple.Create((Func<object>)(()=>spr),"spr",10),
            Tuple.Create((Func<object>)(()=>mpr),"mpr",10),
            Tuple.Create((Func<object>)(()=>fs),"fs",10),
            Tuple.Create((Func<object>)(()=>fd),"fd",10),
            Tuple.Create((Func<object>)(()=>dc),"dc",10),
            Tuple.Create((Func<object>)(()=>vc),"vc",10),
            Tuple.Create((Func<object>)(()=>vdc),"vdc",10),
            Tuple.Create((Func<object>)(()=>penchk),"penchk",10),
            Tuple.Create((Func<object>)(()=>bt),"bt",10),
            Tuple.Create((Func<object>)(()=>dt),"dt",10),
            Tuple.Create((Func<object>)(()=>sfs),"sfs",10),
            Tuple.Create((Func<object>)(()=>sfm),"sfm",10),
            Tuple.Create((Func<object>)(()=>sst),"sst",10),
            Tuple.Create((Func<object>)(()=>mst),"mst",10),
            Tuple.Create((Func<object>)(()=>sfst),"sfst",10),
            Tuple.Create((Func<object>)(()=>sfmt),"sfmt",10),
            Tuple.Create((Func<object>)(()=>fsf),"fsf",10),
            Tuple.Create((Func<object>)(()=>vsf),"vsf",10),
            };
        }

        /// <summary>
        /// Gets curves related to this Contact
        /// </summary>
        public List<Curve> Curves { get { return _curves; } }

        /// <summary>
        /// Backing list for Curves. The getter returns this same instance, so callers add curves to
        /// it directly.
        /// </summary>
        private List<Curve> _curves = new List<Curve>();
    }
}
