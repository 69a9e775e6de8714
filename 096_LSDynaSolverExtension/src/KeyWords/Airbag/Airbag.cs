using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Airbag
{

    /// <summary>
    /// Writes an *AIRBAG_ card from the main option, the option suffixes, the shared first card and
    /// any subclass card.
    /// </summary>
    public class Airbag : FemAirbag, IComplexKeyWord
    {
        private List<string> _options = new List<string>();

        /// <summary>
        /// Options are:
        /// WANG_NEFSKE
        /// WANG_NEFSKE_JETTING
        /// WANG_NEFSKE_MULTIPLE_JETTING
        /// LOAD_CURVE
        /// LINEAR_FLUID
        /// HYBRID
        /// HYBRID_JETTING
        /// HYBRID_CHEMKIN
        /// REFERENCE_GEOMETRY
        /// </summary>
        protected string Mainoption = "";
        /// <summary>
        /// Keywords are:
        /// "*AIRBAG_WANG_NEFSKE"
        /// "*AIRBAG_WANG_NEFSKE_JETTING"
        /// "*AIRBAG_WANG_NEFSKE_MULTIPLE_JETTING"
        /// "*AIRBAG_LOAD_CURVE"
        /// "*AIRBAG_LINEAR_FLUID"
        /// "*AIRBAG_HYBRID"
        /// "*AIRBAG_HYBRID_JETTING"
        /// "*AIRBAG_HYBRID_CHEMKIN"
        /// "*AIRBAG_REFERENCE_GEOMETRY"
        /// </summary>
        private readonly List<string> _names = new List<string>()
            {
                "WANG_NEFSKE",
                "WANG_NEFSKE_JETTING",
                "WANG_NEFSKE_MULTIPLE_JETTING",
                "LOAD_CURVE",
                "LINEAR_FLUID",
                "HYBRID",
                "HYBRID_JETTING",
                "HYBRID_CHEMKIN",
                "REFERENCE_GEOMETRY"
            };

        /// <summary>
        /// Field layout for the shared first card: eight fields, each 10 characters wide, in card
        /// order.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        /// <summary>
        /// The static constructor fills the layout once, before any instance uses GetDefinition.
        /// </summary>
        static Airbag()
        {
            Mydef = new List<Tuple<Type, string, int>>
                {
                    Tuple.Create(typeof(long), "sid", 10),
                    Tuple.Create(typeof(long), "sidtyp", 10),
                    Tuple.Create(typeof(long), "rbid", 10),
                    Tuple.Create(typeof(double), "vsca", 10),
                    Tuple.Create(typeof(double), "psca", 10),
                    Tuple.Create(typeof(double), "vini", 10),
                    Tuple.Create(typeof(double), "mwd", 10),
                    Tuple.Create(typeof(double), "spsf", 10)
                };
        }

        /// <summary>
        /// ID of a GAS_MIXTURE, GAS_PARTIAL_PRESSURE, AIRBAG_SHELL, PART or PART SET entry.
        /// </summary>
        public long sid { get; set; }

        /// <summary>
        /// Type of ID (EQ.0: AIRBAG_SHELL_SET, or EQ.1: SET_PART, or EQ.2: PART).
        /// </summary>
        public long sidtyp { get; set; }

        /// <summary>
        /// Rigid body part ID that is created and contains the geometrical description of the airbag, cf., Figure 25.5.
        /// </summary>
        public long rbid { get; set; }

        /// <summary>
        /// Volume scale factor for geometrical volume (scale factor input to account 70% fold, for example, EQ.0.0: default and no scaling).
        /// </summary>
        public double vsca { get; set; }

        /// <summary>
        /// Pressure scale factor (may be used to adjust initial pressure, for example, EQ.0.0: default and no scaling).
        /// </summary>
        public double psca { get; set; }

        /// <summary>
        /// Environment temperature (increase of temperature due to increase of pressure if not provided).
        /// </summary>
        public double vini { get; set; }

        /// <summary>
        /// Molecular weight of the gas (EQ.0.0: no calculation of change of temperature).
        /// </summary>
        public double mwd { get; set; }

        /// <summary>
        /// Shell thickness scale factor effecting TST in results calculation (for shells it is recommended to input only psca).
        /// </summary>
        public double spsf { get; set; }

        /// <inheritdoc />
        /// <returns></returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // The returned list is the shared static instance, so changing it changes the layout
            // for every Airbag.
            return Mydef;
        }

        /// <inheritdoc />
        /// <returns></returns>
        public virtual List<string> Names => _names;

        /// <summary>
        /// Options for the set baseclass!
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// Main option for the set
        /// </summary>
        public string MainOption
        {
            get { return Mainoption; }
            set { Mainoption = value; }
        }

        /// <summary>
        /// Copy the airbag fields from another airbag
        /// </summary>
        /// <param name="copy"></param>
        internal void DeepCloneFields(Airbag copy)
        {
            // Copies the ID and the eight shared card fields only; options and main option are not
            // copied.
            ID = copy.ID;
            sid = copy.sid;
            sidtyp = copy.sidtyp;
            rbid = copy.rbid;
            vsca = copy.vsca;
            psca = copy.psca;
            vini = copy.vini;
            mwd = copy.mwd;
            spsf = copy.spsf;
        }

        /// <summary>
        /// General method to write a subsection to an AIRBAG-FLUID_INJECTION card. (subcards)
        /// </summary>
        /// <returns></returns>
        protected virtual string writeSubOption()
        {
            return "";
        }

        /// <summary>
        /// Method to testwrite a card
        /// </summary>
        /// <returns></returns>
        protected string writeCard()
        {
            var result = "*AIRBAG_" + Mainoption;
            if (_options != null && _options.Count > 0)
            {
                foreach (string o in _options)
                {
                    // Options are appended directly with no separator, so each one needs its own
                    // leading underscore, e.g. "_ID".
                    result += o;
                }
            }

            result += "\n";

            {
                // Writing through a fresh base Airbag copy makes the first card use the Airbag
                // definition, even when this object is a subclass with its own fields.
                var x = new Airbag();
                x.DeepCloneFields(this);
                result += x.writeDyna();
            }
            // Subclasses return their own card here, so it follows the shared card.
            result += writeSubOption();
            return result;
        }

        /// <summary>
        /// We call the writeCard method here
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return writeCard();
        }

        /// <inheritdoc />
        /// <returns></returns>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Getters are evaluated when called, so the current property values are written, not
            // those at the time the list was built.
            return new List<Tuple<Func<object>, string, int>>()
                {
                    Tuple.Create<Func<object>, string, int>(()=>sid, "sid", 10),
                    Tuple.Create<Func<object>, string, int>(()=>sidtyp, "sidtyp", 10),
                    Tuple.Create<Func<object>, string, int>(()=>rbid, "rbid", 10),
                    Tuple.Create<Func<object>, string, int>(()=>vsca, "vsca", 10),
                    Tuple.Create<Func<object>, string, int>(()=>psca, "psca", 10),
                    Tuple.Create<Func<object>, string, int>(()=>vini, "vini", 10),
                    Tuple.Create<Func<object>, string, int>(()=>mwd, "mwd", 10),
                    Tuple.Create<Func<object>, string, int>(()=>spsf, "spsf", 10)
                };
        }
    }

    /// <summary>
    /// Writes *AIRBAG_SIMPLE_AIRBAG_MODEL: the shared card written by the base class, then this
    /// class's fifteen fields as the sub-option.
    /// </summary>
    public class AirbagSimpleModel : Airbag, IKeyWord

    {
        /// <summary>
        /// *AIRBAG_SIMPLE_AIRBAG_MODEL
        /// </summary>
        private readonly List<string> _names = new List<string>()
            {
                "*AIRBAG_SIMPLE_AIRBAG_MODEL"
            };

        public AirbagSimpleModel()
        {
            MainOption = "SIMPLE_AIRBAG_MODEL";
        }

        /// <summary>
        /// Heat capacity at constant volume
        /// </summary>
        public double cv { get; set; }

        /// <summary>
        /// Heat capacity at constant pressure
        /// </summary>
        public double cp { get; set; }

        /// <summary>
        /// Gas temperature.
        /// </summary>
        public double T { get; set; }

        /// <summary>
        /// Load curve ID defining on abscissa, the pressure in the airbag and on the ordinate, the normalized vent area.
        /// </summary>
        public long lcid { get; set; }

        /// <summary>
        /// Gas viscosity coefficient.
        /// </summary>
        public double mu { get; set; }

        /// <summary>
        /// Fixed cross-sectional area of vent hole(s).
        /// </summary>
        public double ExitArea { get; set; }

        /// <summary>
        /// Environmental pressure.
        /// </summary>
        public double Pe { get; set; }

        /// <summary>
        /// Gas density.
        /// </summary>
        public double ro { get; set; }

        /// <summary>
        /// Gas loss option(EQ.2 : Load curve defines the mass that is lost as a function of over pressure, psi).
        /// </summary>
        public long lou { get; set; }

        /// <summary>
        /// Gas temperature.
        /// </summary>
        public double text { get; set; }

        /// <summary>
        /// Function coefficients of h depending on vent area fractions and airbag pressure
        /// </summary>
        public double A { get; set; }

        /// <summary>
        /// Function coefficients of h depending on vent area fractions and airbag pressure
        /// </summary>
        public double B { get; set; }

        /// <summary>
        /// Molecular weight for venting masses (EQ.0.0 : molecular weight from gas mixture must be used; see *AIRBAG_GAS_MIXTURE, EQ.0.0 : not recommended due to inaccuracy in potential calculation).
        /// </summary>
        public double mw { get; set; }

        /// <summary>
        /// Gas constant.
        /// </summary>
        public double gasc { get; set; }

        /// <summary>
        /// Unused.
        /// </summary>
        public string unused1 { get; set; }


        private static readonly List<Tuple<Type, string, int>> Mydef;

        /// <inheritdoc />
        /// <returns></returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        static AirbagSimpleModel()
        {
            // Fourteen 10-wide fields plus a 20-wide unused field; the total width is 14 × 10 + 20
            // = 160.
            Mydef = new List<Tuple<Type, string, int>>
                {
                    Tuple.Create(typeof(double), "cv", 10),
                    Tuple.Create(typeof(double), "cp", 10),
                    Tuple.Create(typeof(double), "T", 10),
                    Tuple.Create(typeof(long), "lcid", 10),
                    Tuple.Create(typeof(double), "mu", 10),
                    Tuple.Create(typeof(double), "ExitArea", 10),
                    Tuple.Create(typeof(double), "Pe", 10),
                    Tuple.Create(typeof(double), "ro", 10),
                    Tuple.Create(typeof(long), "lou", 10),
                    Tuple.Create(typeof(double), "text", 10),
                    Tuple.Create(typeof(double), "A", 10),
                    Tuple.Create(typeof(double), "B", 10),
                    Tuple.Create(typeof(double), "mw", 10),
                    Tuple.Create(typeof(double), "gasc", 10),
                    Tuple.Create(typeof(string), "unused1", 20)
                };
        }

        /// <inheritdoc />
        /// <returns></returns>
        public override List<string> Names => _names;

        /// <inheritdoc />
        /// <returns></returns>
        protected override string writeSubOption()
        {
            // writeDyna on this instance writes this class's fields, while the base class writes
            // the shared card from a plain Airbag copy.
            return this.writeDyna();
        }

        /// <inheritdoc />
        /// <returns></returns>
        public new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
                {
                    Tuple.Create<Func<object>, string, int>(()=>cv, "cv", 10),
                    Tuple.Create<Func<object>, string, int>(()=>cp, "cp", 10),
                    Tuple.Create<Func<object>, string, int>(()=>T, "T", 10),
                    Tuple.Create<Func<object>, string, int>(()=>lcid, "lcid", 10),
                    Tuple.Create<Func<object>, string, int>(()=>mu, "mu", 10),
                    Tuple.Create<Func<object>, string, int>(()=>ExitArea, "ExitArea", 10),
                    Tuple.Create<Func<object>, string, int>(()=>Pe, "Pe", 10),
                    Tuple.Create<Func<object>, string, int>(()=>ro, "ro", 10),
                    Tuple.Create<Func<object>, string, int>(()=>lou, "lou", 10),
                    Tuple.Create<Func<object>, string, int>(()=>text, "text", 10),
                    Tuple.Create<Func<object>, string, int>(()=>A, "A", 10),
                    Tuple.Create<Func<object>, string, int>(()=>B, "B", 10),
                    Tuple.Create<Func<object>, string, int>(()=>mw, "mw", 10),
                    Tuple.Create<Func<object>, string, int>(()=>gasc, "gasc", 10),
                    Tuple.Create<Func<object>, string, int>(()=>unused1, "unused1", 20)
                };
        }

    }
    
    /// <summary>
    /// Writes *AIRBAG_SIMPLE_PRESSURE_VOLUME: the shared card, then this class's five fields.
    /// </summary>
    public class AirbagSimplePressureVolume : Airbag, IKeyWord

    {
        /// <summary>
        /// *AIRBAG_SIMPLE_PRESSURE_VOLUME
        /// </summary>
        private readonly List<string> _names = new List<string>()
            {
                "*AIRBAG_SIMPLE_PRESSURE_VOLUME"
            };

        public AirbagSimplePressureVolume()
        {
            MainOption = "SIMPLE_PRESSURE_VOLUME";
        }

        /// <summary>
        /// Vent coefficient.
        /// </summary>
        public double cn { get; set; }

        /// <summary>
        /// Vent exponent.
        /// </summary>
        public double beta { get; set; }

        /// <summary>
        /// Load curve ID defining pressure versus volume.
        /// </summary>
        public long lcid { get; set; }

        /// <summary>
        /// Load curve ID defining time step versus volume.
        /// </summary>
        public long lciddr { get; set; }

        /// <summary>
        /// Unused.
        /// </summary>
        public string unused { get; set; }


        private static readonly List<Tuple<Type, string, int>> Mydef;

        /// <inheritdoc />
        /// <returns></returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        static AirbagSimplePressureVolume()
        {
            // Four 10-wide fields and a 40-wide unused field fill 80 characters, one standard card
            // line.
            Mydef = new List<Tuple<Type, string, int>>
                {
                    Tuple.Create(typeof(double), "cn", 10),
                    Tuple.Create(typeof(double), "beta", 10),
                    Tuple.Create(typeof(long), "lcid", 10),
                    Tuple.Create(typeof(long), "lciddr", 10),
                    Tuple.Create(typeof(string), "unused", 40)
                };
        }

        /// <inheritdoc />
        /// <returns></returns>
        public override List<string> Names => _names;

        /// <inheritdoc />
        /// <returns></returns>
        protected override string writeSubOption()
        {
            return this.writeDyna();
        }

        /// <inheritdoc />
        /// <returns></returns>
        public new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
                {
                    Tuple.Create<Func<object>, string, int>(()=>cn, "cn", 10),
                    Tuple.Create<Func<object>, string, int>(()=>beta, "beta", 10),
                    Tuple.Create<Func<object>, string, int>(()=>lcid, "lcid", 10),
                    Tuple.Create<Func<object>, string, int>(()=>lciddr, "lciddr", 10),
                    Tuple.Create<Func<object>, string, int>(()=>unused, "unused", 40)
                };
        }

    }
}
