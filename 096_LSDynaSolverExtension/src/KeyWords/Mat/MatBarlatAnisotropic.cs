/*
 * Holds the fields of a *MAT_BARLAT_ANISOTROPIC_PLASTICITY card and fills them from an
 * engineering-data material. IsCompletelyDefinedBy confirms that the elastic, hardening and Barlat
 * values exist, and Create copies them into a new instance. setCoordinateSystemId stores a negated
 * coordinate-system id in aopt, and ToString emits the header plus the text returned by writeDyna.
 * The card layout lives in two parallel lists, the static Mydef of types and widths and the
 * per-instance GetDefinition2 of getters. The two must agree in names, order and widths.
 */
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using LSDynaSolverExtension.FEM;
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatBarlatAnisotropic : Material, IOrientedMaterialKeyWord
    {
        /// <summary>
        /// Properties are named after the card fields listed in Mydef. Create assigns ro, E, pr, k,
        /// e0, n, m and the six coefficients a, b, c, f, g and h. lcid, aopt, offang and the point
        /// and vector fields xp to d3 are left at zero.
        /// </summary>
        public double ro { get; set; }
        public double E { get; set; }
        public double pr { get; set; }
        public double k { get; set; }
        public double e0 { get; set; }
        public double n { get; set; }
        public double m { get; set; }
        public double a { get; set; }
        public double b { get; set; }
        public double c { get; set; }
        public double f { get; set; }
        public double g { get; set; }
        public double h { get; set; }
        public Int64 lcid { get; set; }
        /// <summary>
        /// The unusedN strings only take up blank columns, 10, 60, 20 and 20 characters wide in
        /// Mydef. No code here assigns them, so they stay null.
        /// </summary>
        public string unused1 { get; set; }
        public Int64 aopt { get; set; }
        public double offang { get; set; }
        public string unused2 { get; set; }
        public double xp { get; set; }
        public double yp { get; set; }
        public double zp { get; set; }
        public double a1 { get; set; }
        public double a2 { get; set; }
        public double a3 { get; set; }
        public string unused3 { get; set; }
        public double v1 { get; set; }
        public double v2 { get; set; }
        public double v3 { get; set; }
        public double d1 { get; set; }
        public double d2 { get; set; }
        public double d3 { get; set; }
        public string unused4 { get; set; }


        /// <summary>
        /// Type, name and width of each field in write order, shared by every instance. The widths
        /// group into five runs of 80 each: ID to m (8 × 10), a to unused1, aopt and offang plus
        /// unused2 (10 + 10 + 60), xp to a3 plus unused3 (6 × 10 + 20), and v1 to d3 plus unused4.
        /// Any edit here has to be mirrored in GetDefinition2, entry for entry.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>() {
            new Tuple<Type, string, int> ( typeof ( Int64 ), "ID", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "ro", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "E", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "pr", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "k", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "e0", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "n", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "m", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "a", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "b", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "c", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "f", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "g", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "h", 10 ),
            new Tuple<Type, string, int> ( typeof ( Int64 ), "lcid", 10 ),
            new Tuple<Type, string, int> ( typeof ( string ), "unused1", 10 ),
            new Tuple<Type, string, int> ( typeof ( Int64 ), "aopt", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "offang", 10 ),
            new Tuple<Type, string, int> ( typeof ( string ), "unused2", 60 ),
            new Tuple<Type, string, int> ( typeof ( double ), "xp", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "yp", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "zp", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "a1", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "a2", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "a3", 10 ),
            new Tuple<Type, string, int> ( typeof ( string ), "unused3", 20 ),
            new Tuple<Type, string, int> ( typeof ( double ), "v1", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "v2", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "v3", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "d1", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "d2", 10 ),
            new Tuple<Type, string, int> ( typeof ( double ), "d3", 10 ),
            new Tuple<Type, string, int> ( typeof ( string ), "unused4", 20 )
        };

        /// <summary>
        /// Hands out the shared static list itself, so changes made by a caller reach all
        /// instances.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;

        /// <summary>
        /// Each instance gets its own empty list; the object Create returns starts with a new empty
        /// list, not this one. The setter swaps in the caller's list as is.
        /// </summary>
        private List<string> _options = new List<string>();
        /// <summary>
        /// Must match the header text that ToString writes.
        /// </summary>
        private readonly List<string> _names = new List<string>() { "*MAT_BARLAT_ANISOTROPIC_PLASTICITY" };

        public List<string> Names => _names;

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }



        public string DeviatoriqueBehavior => "Isotropic";

        /// <summary>
        /// The only virtual descriptor here, so a subclass can replace the strength model name and
        /// keep the rest of the card.
        /// </summary>
        public virtual string StrengthModel => "Barlat Anisotropic Hardening";

        /// <summary>
        /// Reports "Exponential" here, where the three-parameter Barlat card reports "Bilinear".
        /// </summary>
        public string PlasticityMethod => "Exponential";

        public string FailureModel => "";


        public bool HasTemperatureDependency => false;

        public bool NeedEos => false;

        public bool HasOwnFailureModel => false;

        /// <summary>
        /// Density and elasticity are checked, and so are the Barlat and hardening values read in
        /// Create.
        /// </summary>
        public bool IsCompletelyDefinedBy(Melmedex.EngineeringData.Material.IMaterial material, IMechanicalExtAPI api)
        {
            return material.HasDensityAndElasticity()
                && material.HasPlasticityValues(PlasticityProperties.BarlatExponent,
                    PlasticityProperties.HardeningConstantK, PlasticityProperties.HardeningExponentn,
                    PlasticityProperties.BarlatAnisotropyCoefficientA,
                    PlasticityProperties.BarlatAnisotropyCoefficientB,
                    PlasticityProperties.BarlatAnisotropyCoefficientC,
                    PlasticityProperties.BarlatAnisotropyCoefficientF,
                    PlasticityProperties.BarlatAnisotropyCoefficientG,
                    PlasticityProperties.BarlatAnisotropyCoefficientH, PlasticityProperties.InitialYieldStrain);
        }

        /// <summary>
        /// Accepts any body type without reading its arguments.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, Melmedex.EngineeringData.Material.IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        public void SetCurveId(int id, int curveid) { }

        /// <summary>
        /// Returns a fresh object and leaves this one untouched; this instance's ID and Options are
        /// not copied. Every value comes from index 0 of the list GetpropertyForPlasticity returns,
        /// with no length check. The caller should first get true from IsCompletelyDefinedBy, which
        /// tests exactly these ten plasticity properties plus density and elasticity. Note that e0
        /// is taken from InitialYieldStrain.
        /// </summary>
        public IMaterialKeyWord Create(Melmedex.EngineeringData.Material.IMaterial material)
        {
            MatBarlatAnisotropic newMat = new MatBarlatAnisotropic()
            {
                ro = material.GetDensity(),
                E = material.E(),
                pr = material.pr(),

                m = material.GetpropertyForPlasticity(PlasticityProperties.BarlatExponent)[0],
                k = material.GetpropertyForPlasticity(PlasticityProperties.HardeningConstantK)[0],
                n = material.GetpropertyForPlasticity(PlasticityProperties.HardeningExponentn)[0],
                a = material.GetpropertyForPlasticity(PlasticityProperties.BarlatAnisotropyCoefficientA)[0],
                b = material.GetpropertyForPlasticity(PlasticityProperties.BarlatAnisotropyCoefficientB)[0],
                c = material.GetpropertyForPlasticity(PlasticityProperties.BarlatAnisotropyCoefficientC)[0],
                f = material.GetpropertyForPlasticity(PlasticityProperties.BarlatAnisotropyCoefficientF)[0],
                g = material.GetpropertyForPlasticity(PlasticityProperties.BarlatAnisotropyCoefficientG)[0],
                h = material.GetpropertyForPlasticity(PlasticityProperties.BarlatAnisotropyCoefficientH)[0],
                e0 = material.GetpropertyForPlasticity(PlasticityProperties.InitialYieldStrain)[0]
            };
            return newMat;
        }

        /// <summary>
        /// The id is stored with its sign flipped, so 12 becomes -12, the form in which a negative
        /// LS-DYNA AOPT names a coordinate system. offang, xp to zp and the vectors are not
        /// touched.
        /// </summary>
        public void setCoordinateSystemId(long id)
        {
            this.aopt = -id;
        }

        /// <summary>
        /// Header line first, then the text that writeDyna returns for this instance.
        /// </summary>
        public override string ToString()
        {
            return "*MAT_BARLAT_ANISOTROPIC_PLASTICITY\n" + this.writeDyna();
        }

        /// <summary>
        /// Each call allocates a new list of closures over this instance, so every getter returns
        /// the value current at the moment it runs. Entries mirror Mydef one for one, including the
        /// 60-character unused2 and the 20-character unused3 and unused4. Any change to a name,
        /// position or width must be made in both lists.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>() {
            new Tuple<Func<object>, string, int> (() => ID, "ID", 10 ),
            new Tuple<Func<object>, string, int> (() => ro, "ro", 10 ),
            new Tuple<Func<object>, string, int> (() => E, "E", 10 ),
            new Tuple<Func<object>, string, int> (() => pr, "pr", 10 ),
            new Tuple<Func<object>, string, int> (() => k, "k", 10 ),
            new Tuple<Func<object>, string, int> (() => e0, "e0", 10 ),
            new Tuple<Func<object>, string, int> (() => n, "n", 10 ),
            new Tuple<Func<object>, string, int> (() => m, "m", 10 ),
            new Tuple<Func<object>, string, int> (() => a, "a", 10 ),
            new Tuple<Func<object>, string, int> (() => b, "b", 10 ),
            new Tuple<Func<object>, string, int> (() => c, "c", 10 ),
            new Tuple<Func<object>, string, int> (() => f, "f", 10 ),
            new Tuple<Func<object>, string, int> (() => g, "g", 10 ),
            new Tuple<Func<object>, string, int> (() => h, "h", 10 ),
            new Tuple<Func<object>, string, int> (() => lcid, "lcid", 10 ),
            new Tuple<Func<object>, string, int> (() => unused1, "unused1", 10 ),
            new Tuple<Func<object>, string, int> (() => aopt, "aopt", 10 ),
            new Tuple<Func<object>, string, int> (() => offang, "offang", 10 ),
            new Tuple<Func<object>, string, int> (() => unused2, "unused2", 60 ),
            new Tuple<Func<object>, string, int> (() => xp, "xp", 10 ),
            new Tuple<Func<object>, string, int> (() => yp, "yp", 10 ),
            new Tuple<Func<object>, string, int> (() => zp, "zp", 10 ),
            new Tuple<Func<object>, string, int> (() => a1, "a1", 10 ),
            new Tuple<Func<object>, string, int> (() => a2, "a2", 10 ),
            new Tuple<Func<object>, string, int> (() => a3, "a3", 10 ),
            new Tuple<Func<object>, string, int> (() => unused3, "unused3", 20 ),
            new Tuple<Func<object>, string, int> (() => v1, "v1", 10 ),
            new Tuple<Func<object>, string, int> (() => v2, "v2", 10 ),
            new Tuple<Func<object>, string, int> (() => v3, "v3", 10 ),
            new Tuple<Func<object>, string, int> (() => d1, "d1", 10 ),
            new Tuple<Func<object>, string, int> (() => d2, "d2", 10 ),
            new Tuple<Func<object>, string, int> (() => d3, "d3", 10 ),
            new Tuple<Func<object>, string, int> (() => unused4, "unused4", 20 )};
        }
    }


}
