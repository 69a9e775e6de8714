/*
 * Describes one *MAT_3-PARAMETER_BARLAT material card as typed properties and builds it from an
 * engineering-data material. IsCompletelyDefinedBy checks that the needed values exist, and Create
 * copies them into a fresh instance. setCoordinateSystemId can then point the material axes at a
 * coordinate system, and ToString writes the keyword header followed by the text writeDyna
 * returns. The field layout is declared twice: once as types and widths in Mydef, and once as live
 * getters in GetDefinition2. Both lists must keep the same names, order and widths.
 */
namespace LSDynaSolverExtension.KeyWords.Mat
{
    using Melmedex.ACT.Interfaces.Geometry;
    using Melmedex.ACT.Interfaces.Mechanical;
    using global::LSDynaSolverExtension.FEM;
    using System;
    using System.Collections.Generic;

    public class Mat3ParameterBarlat : Material, IOrientedMaterialKeyWord
    {
        /// <summary>
        /// Each property holds one field of the card under the name used in Mydef and
        /// GetDefinition2. Create fills only density, elasticity and the yield, Lankford and
        /// strain-rate values, and sets hr and beta to 1. Every other field keeps its default of
        /// zero, or null for the strings, unless it is set elsewhere.
        /// </summary>
        public double ro { get; set; }
        public double E { get; set; }
        public double pr { get; set; }
        public Int64 hr { get; set; }
        public double Etan { get; set; }
        public double sigy { get; set; }
        public Int64 iter { get; set; }
        public double m { get; set; }
        public double r00 { get; set; }
        public double r45 { get; set; }
        public double r90 { get; set; }
        public Int64 lcid { get; set; }
        public double e0 { get; set; }
        public double spi { get; set; }
        public double p3 { get; set; }
        /// <summary>
        /// Create leaves aopt at zero; only setCoordinateSystemId writes it here, as a negated
        /// coordinate-system id.
        /// </summary>
        public Int64 aopt { get; set; }
        public double c { get; set; }
        public double p { get; set; }
        public Int64 vlcid { get; set; }
        /// <summary>
        /// unused1 and unused2 only take up blank columns, 10 and 30 characters wide in Mydef.
        /// Nothing in this class assigns them, so they stay null.
        /// </summary>
        public string unused1 { get; set; }
        public double pb { get; set; }
        public double nlp { get; set; }
        public double htb { get; set; }
        public string unused2 { get; set; }
        public double a1 { get; set; }
        public double a2 { get; set; }
        public double a3 { get; set; }
        public double htc { get; set; }
        public double htd { get; set; }
        public double v1 { get; set; }
        public double v2 { get; set; }
        public double v3 { get; set; }
        public double d1 { get; set; }
        public double d2 { get; set; }
        public double d3 { get; set; }
        public double beta { get; set; }
        public double htflag { get; set; }

        /// <summary>
        /// Static layout of the card, shared by all instances: each entry gives the field's type,
        /// its name and its width in characters. Taken in order, the widths fall into five runs of
        /// 80 each: ID to iter (8 × 10), m to p3, aopt to htb, unused2 (30) plus a1 to htd (5 ×
        /// 10), and v1 to htflag. Inserting or moving an entry shifts every later field, so
        /// GetDefinition2 must be changed the same way.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>() {
            new Tuple<Type, string, int> ( typeof ( Int64 ), "ID", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "ro", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "E", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "pr", 10 ),
            new Tuple<Type, string, int> ( typeof ( Int64 ), "hr", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "Etan", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "sigy", 10 ),
            new Tuple<Type, string, int> ( typeof ( Int64 ), "iter", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "m", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "r00", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "r45", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "r90", 10 ),
            new Tuple<Type, string, int> ( typeof ( Int64 ), "lcid", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "e0", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "spi", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "p3", 10 ),
            new Tuple<Type, string, int> ( typeof ( Int64 ), "aopt", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "c", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "p", 10 ),
            new Tuple<Type, string, int> ( typeof ( Int64 ), "vlcid", 10 ),
            new Tuple<Type, string, int> ( typeof ( string ), "unused1", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "pb", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "nlp", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "htb", 10 ),
            new Tuple<Type, string, int> ( typeof ( string ), "unused2", 30 ),
            new Tuple<Type, string, int> ( typeof ( double ), "a1", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "a2", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "a3", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "htc", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "htd", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "v1", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "v2", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "v3", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "d1", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "d2", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "d3", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "beta", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "htflag", 10 )
        };
        /// <summary>
        /// Returns the static list itself, not a copy, so a caller that edits it changes the layout
        /// for every instance.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;

        /// <summary>
        /// Starts empty for every instance, including those made by Create. The setter replaces the
        /// list reference rather than copying its contents.
        /// </summary>
        private List<string> _options = new List<string>();
        /// <summary>
        /// The keyword name reported through Names. ToString writes the same text as its header, so
        /// the two strings have to be changed together.
        /// </summary>
        private readonly List<string> _names = new List<string>() { "*MAT_3-PARAMETER_BARLAT" };

        public List<string> Names => _names;

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        public string DeviatoriqueBehavior => "Isotropic";

        /// <summary>
        /// Virtual, so a derived keyword can report a different strength model while reusing the
        /// rest of this card.
        /// </summary>
        public virtual string StrengthModel => "3 Parameter Barlat Hardening";

        public string PlasticityMethod => "Bilinear";

        public string FailureModel => "";

        public bool HasTemperatureDependency => false;

        public bool NeedEos => false;

        public bool HasOwnFailureModel => false;

        /// <summary>
        /// Density and elasticity are checked, and so are the yield, Lankford and strain-rate values
        /// read in Create.
        /// </summary>
        public bool IsCompletelyDefinedBy(Melmedex.EngineeringData.Material.IMaterial material, IMechanicalExtAPI api)
        {
            return material.HasDensityAndElasticity()
                && material.HasPlasticityValues(PlasticityProperties.YieldStrength,
                    PlasticityProperties.TangentModulus, PlasticityProperties.BarlatExponent,
                    PlasticityProperties.LankfordParameter0, PlasticityProperties.LankfordParameter45,
                    PlasticityProperties.LankfordParameter90, PlasticityProperties.StrainRateConstantC,
                    PlasticityProperties.StrainRateConstantP);
        }

        /// <summary>
        /// Every body type is accepted; none of the arguments is read.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, Melmedex.EngineeringData.Material.IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        public void SetCurveId(int id, int curveid) { }

        /// <summary>
        /// Builds a new instance rather than filling this one, so this object only acts as a
        /// factory. Its own field values, ID and Options are not carried over. Each plasticity
        /// value is element 0 of the list GetpropertyForPlasticity returns, indexed without a
        /// check. The call therefore relies on IsCompletelyDefinedBy having returned true for the
        /// same material.
        /// </summary>
        public IMaterialKeyWord Create(Melmedex.EngineeringData.Material.IMaterial material)
        {
            // hr and beta are fixed at 1 for every created card instead of being read from the
            // material. iter, lcid, aopt, the direction vectors and the other unlisted fields keep
            // their defaults.
            Mat3ParameterBarlat newMat = new Mat3ParameterBarlat()
            {
                ro = material.GetDensity(),
                E = material.E(),
                pr = material.pr(),

                sigy = material.GetpropertyForPlasticity(PlasticityProperties.YieldStrength)[0],
                Etan = material.GetpropertyForPlasticity(PlasticityProperties.TangentModulus)[0],
                hr = 1,
                beta = 1,
                m = material.GetpropertyForPlasticity(PlasticityProperties.BarlatExponent)[0],
                r00 = material.GetpropertyForPlasticity(PlasticityProperties.LankfordParameter0)[0],
                r45 = material.GetpropertyForPlasticity(PlasticityProperties.LankfordParameter45)[0],
                r90 = material.GetpropertyForPlasticity(PlasticityProperties.LankfordParameter90)[0],
                c = material.GetpropertyForPlasticity(PlasticityProperties.StrainRateConstantC)[0],
                p = material.GetpropertyForPlasticity(PlasticityProperties.StrainRateConstantP)[0]
            };
            return newMat;
        }

        /// <summary>
        /// Stores the id negated, so id 5 gives aopt -5. In LS-DYNA a negative AOPT is read as the
        /// id of a coordinate system that defines the material axes.
        /// </summary>
        public void setCoordinateSystemId(long id)
        {
            this.aopt = -id;
        }

        /// <summary>
        /// Produces the full keyword text: the header line from the literal, then whatever
        /// writeDyna returns for this instance.
        /// </summary>
        public override string ToString()
        {
            return "*MAT_3-PARAMETER_BARLAT\n" + this.writeDyna();
        }

        /// <summary>
        /// Builds a new list on each call. Its getters read this instance's values when they are
        /// invoked, not when the list is built, so a value changed after the call still shows up.
        /// Names and widths must match Mydef entry for entry; for example, unused2 is 30 wide in
        /// both.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>() {
            new Tuple<Func<object>, string, int> (() => ID, "ID", 10 ),
            new Tuple<Func<object>, string, int> (() => ro, "ro", 10 ),
            new Tuple<Func<object>, string, int> (() => E, "E", 10 ),
            new Tuple<Func<object>, string, int> (() => pr, "pr", 10 ),
            new Tuple<Func<object>, string, int> (() => hr, "hr", 10 ),
            new Tuple<Func<object>, string, int> (() => Etan, "Etan", 10 ),
            new Tuple<Func<object>, string, int> (() => sigy, "sigy", 10 ),
            new Tuple<Func<object>, string, int> (() => iter, "iter", 10 ),
            new Tuple<Func<object>, string, int> (() => m, "m", 10 ),
            new Tuple<Func<object>, string, int> (() => r00, "r00", 10 ),
            new Tuple<Func<object>, string, int> (() => r45, "r45", 10 ),
            new Tuple<Func<object>, string, int> (() => r90, "r90", 10 ),
            new Tuple<Func<object>, string, int> (() => lcid, "lcid", 10 ),
            new Tuple<Func<object>, string, int> (() => e0, "e0", 10 ),
            new Tuple<Func<object>, string, int> (() => spi, "spi", 10 ),
            new Tuple<Func<object>, string, int> (() => p3, "p3", 10 ),
            new Tuple<Func<object>, string, int> (() => aopt, "aopt", 10 ),
            new Tuple<Func<object>, string, int> (() => c, "c", 10 ),
            new Tuple<Func<object>, string, int> (() => p, "p", 10 ),
            new Tuple<Func<object>, string, int> (() => vlcid, "vlcid", 10 ),
            new Tuple<Func<object>, string, int> (() => unused1, "unused1", 10 ),
            new Tuple<Func<object>, string, int> (() => pb, "pb", 10 ),
            new Tuple<Func<object>, string, int> (() => nlp, "nlp", 10 ),
            new Tuple<Func<object>, string, int> (() => htb, "htb", 10 ),
            new Tuple<Func<object>, string, int> (() => unused2, "unused2", 30 ),
            new Tuple<Func<object>, string, int> (() => a1, "a1", 10 ),
            new Tuple<Func<object>, string, int> (() => a2, "a2", 10 ),
            new Tuple<Func<object>, string, int> (() => a3, "a3", 10 ),
            new Tuple<Func<object>, string, int> (() => htc, "htc", 10 ),
            new Tuple<Func<object>, string, int> (() => htd, "htd", 10 ),
            new Tuple<Func<object>, string, int> (() => v1, "v1", 10 ),
            new Tuple<Func<object>, string, int> (() => v2, "v2", 10 ),
            new Tuple<Func<object>, string, int> (() => v3, "v3", 10 ),
            new Tuple<Func<object>, string, int> (() => d1, "d1", 10 ),
            new Tuple<Func<object>, string, int> (() => d2, "d2", 10 ),
            new Tuple<Func<object>, string, int> (() => d3, "d3", 10 ),
            new Tuple<Func<object>, string, int> (() => beta, "beta", 10 ),
            new Tuple<Func<object>, string, int> (() => htflag, "htflag", 10 )};
        }
    }
}
