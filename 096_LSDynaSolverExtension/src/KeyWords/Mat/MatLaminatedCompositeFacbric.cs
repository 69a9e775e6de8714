/*
 * Models the *MAT_LAMINATED_COMPOSITE_FABRIC keyword and builds it from an engineering-data
 * material. IsCompletelyDefinedBy confirms that the material carries every value Create reads
 * without a guard. Create then returns a new instance holding the density, the orthotropic moduli,
 * a derived Poisson ratio and, when present, composite stress limits and fabric constants.
 * setCoordinateSystemId later stores an orientation system id as a negative aopt. The field layout
 * appears twice, in the static Mydef schema and in GetDefinition2's getters. ToString passes the
 * object to writeDyna after the keyword line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LSDynaSolverExtension;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords.Define;
using Melmedex.EngineeringData.Material;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatLaminatedCompositeFacbric : Material, IOrientedMaterialKeyWord 
    {
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*MAT_LAMINATED_COMPOSITE_FABRIC" };
        /// <summary>
        /// This is the type, name and width of each field in output order. The widths add up to 80
        /// in consecutive runs: eight 10s, eight 10s, five 10s plus a 30, six 10s plus a 20, eight
        /// 10s, five 10s plus a 30, and five 10s plus a 30. Each unusedN string takes up the rest
        /// of its run. Any change here must be repeated in GetDefinition2, which lists the same
        /// names and widths.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
                Tuple.Create(typeof (long), "ID", 10),
                Tuple.Create(typeof (double), "ro", 10),
                Tuple.Create(typeof (double), "Ea", 10),
                Tuple.Create(typeof (double), "Eb", 10),
                Tuple.Create(typeof (double), "Ec", 10),
                Tuple.Create(typeof (double), "Prba", 10),
                Tuple.Create(typeof (double), "tau1", 10),
                Tuple.Create(typeof (double), "gamma1", 10),
                Tuple.Create(typeof (double), "Gab", 10),
                Tuple.Create(typeof (double), "Gbc", 10),
                Tuple.Create(typeof (double), "Gca", 10),
                Tuple.Create(typeof (double), "slimt1", 10),
                Tuple.Create(typeof (double), "slimc1", 10),
                Tuple.Create(typeof (double), "slimt2", 10),
                Tuple.Create(typeof (double), "slimc2", 10),
                Tuple.Create(typeof (double), "slims", 10),
                Tuple.Create(typeof (double), "aopt", 10),
                Tuple.Create(typeof (double), "tsize", 10),
                Tuple.Create(typeof (double), "erods", 10),
                Tuple.Create(typeof (double), "soft", 10),
                Tuple.Create(typeof (double), "fs", 10),
                Tuple.Create(typeof (string), "unused1", 30),
                Tuple.Create(typeof (double), "xp", 10),
                Tuple.Create(typeof (double), "yp", 10),
                Tuple.Create(typeof (double), "zp", 10),
                Tuple.Create(typeof (double), "A1", 10),
                Tuple.Create(typeof (double), "A2", 10),
                Tuple.Create(typeof (double), "A3", 10),
                Tuple.Create(typeof (string), "unused2", 20),
                Tuple.Create(typeof (double), "V1", 10),
                Tuple.Create(typeof (double), "V2", 10),
                Tuple.Create(typeof (double), "V3", 10),
                Tuple.Create(typeof (double), "D1", 10),
                Tuple.Create(typeof (double), "D2", 10),
                Tuple.Create(typeof (double), "D3", 10),
                Tuple.Create(typeof (double), "beta", 10),
                Tuple.Create(typeof (string), "unused3", 10),
                Tuple.Create(typeof (double), "e11c", 10),
                Tuple.Create(typeof (double), "e11t", 10),
                Tuple.Create(typeof (double), "e22c", 10),
                Tuple.Create(typeof (double), "e22t", 10),
                Tuple.Create(typeof (double), "gms", 10),
                Tuple.Create(typeof (string), "unused4", 30),
                Tuple.Create(typeof (double), "xc", 10),
                Tuple.Create(typeof (double), "xt", 10),
                Tuple.Create(typeof (double), "yc", 10),
                Tuple.Create(typeof (double), "yt", 10),
                Tuple.Create(typeof (double), "sc", 10),
                Tuple.Create(typeof (string), "unused5", 30)
        };

            #region IOrientedMaterial
        /// <summary>
        /// Some properties are not set by Create or setCoordinateSystemId: tau1, gamma1, erods, the
        /// xp to A3 and V1 to D3 components, beta, the e11c to gms strain values and the unusedN
        /// strings. These keep their defaults of 0 or null unless a caller assigns them.
        /// </summary>
        public double ro { get; set; }
        public double Ea { get; set; }
        public double Eb { get; set; }
        public double Ec { get; set; }
        public double Prba { get; set; }
        public double tau1 { get; set; }
        public double gamma1 { get; set; }
        public double Gab { get; set; }
        public double Gbc { get; set; }
        public double Gca { get; set; }
        public double slimt1 { get; set; }
        public double slimc1 { get; set; }
        public double slimt2 { get; set; }
        public double slimc2 { get; set; }
        public double slims { get; set; }
        /// <summary>
        /// Within this class only setCoordinateSystemId writes aopt, and always as a negated id.
        /// Create leaves it at 0.
        /// </summary>
        public double aopt { get; set; }
        public double tsize { get; set; }
        public double erods { get; set; }
        public double soft { get; set; }
        /// <summary>
        /// Create sets fs from the fabric's failure-type qualifier to 1.0, 0.0 or -1.0.
        /// </summary>
        public double fs { get; set; }
        public string unused1 { get; set; }
        public double xp { get; set; }
        public double yp { get; set; }
        public double zp { get; set; }
        public double A1 { get; set; }
        public double A2 { get; set; }
        public double A3 { get; set; }
        public string unused2 { get; set; }
        public double V1 { get; set; }
        public double V2 { get; set; }
        public double V3 { get; set; }
        public double D1 { get; set; }
        public double D2 { get; set; }
        public double D3 { get; set; }
        public double beta { get; set; }
        public string unused3 { get; set; }
        public double e11c { get; set; }
        public double e11t { get; set; }
        public double e22c { get; set; }
        public double e22t { get; set; }
        public double gms { get; set; }
        public string unused4 { get; set; }
        public double xc { get; set; }
        public double xt { get; set; }
        public double yc { get; set; }
        public double yt { get; set; }
        public double sc { get; set; }
        public string unused5 { get; set; }

        /// <summary>
        /// Names is the same list instance for the object's whole lifetime. Options can be replaced
        /// wholesale through its setter.
        /// </summary>
        public List<string> Names
        {
            get { return _names; }
        }

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// Stores the id negated. For example, id 5 gives aopt = -5.0, and id 0 gives 0.
        /// </summary>
        public void setCoordinateSystemId(long id)
        {
            aopt = -id;
        }

        #endregion
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        #region IMaterialKeyWord

        /// <summary>
        /// These IMaterialKeyWord descriptors are constants and do not depend on any property value
        /// of the instance.
        /// </summary>
        public string DeviatoriqueBehavior
        {
            get { return "Orthotropic"; }
        }

        public string StrengthModel
        {
            get { return ""; }
        }

        public string PlasticityMethod
        {
            get { return ""; }
        }

        public string FailureModel
        {
            get { return ""; }
        }

        public bool HasTemperatureDependency
        {
            get { return false; }
        }

        public bool NeedEos
        {
            get { return false; }
        }

        public bool HasOwnFailureModel
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Density is checked, and so are all three Young's moduli, all three shear moduli and the
        /// Poisson ratios, which Create reads unconditionally.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            // The check short-circuits: a missing density stops it before any elasticity lookup.
            // All then stops at the first property whose list is empty. Composite limits and
            // fabric constants are not required here, because Create guards them with its own Has
            // checks.
            return material.HasDensity()
                && new[]
                {
                    ElasticityProperties.YoungModulusX, ElasticityProperties.YoungModulusY, ElasticityProperties.YoungModulusZ,
                    ElasticityProperties.ShearModulusXy, ElasticityProperties.ShearModulusXz, ElasticityProperties.ShearModulusYz,
                    ElasticityProperties.PoissonRatioXy, ElasticityProperties.PoissonRatioXz, ElasticityProperties.PoissonRatioYz
                }.All(prop => material.GetPropertyForElasticity(prop).Any());
        }

        /// <summary>
        /// Returns true whatever body type, material or api is passed.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// Returns a new instance and leaves this one unchanged, so the receiver acts only as a
        /// factory. Create takes element [0] of each elasticity list without checking its length,
        /// so it expects IsCompletelyDefinedBy to have passed. When the composite-limit or
        /// fabric-constant checks fail, those fields stay 0 on the result.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            // Axes X, Y and Z map to a, b and c. XY shear goes to Gab, XZ shear to Gca and YZ
            // shear to Gbc.
            MatLaminatedCompositeFacbric o = new MatLaminatedCompositeFacbric
            {
                ro = material.GetDensity(),
                Ea = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusX)[0],
                Eb = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusY)[0],
                Ec = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusZ)[0],
                Gab = material.GetPropertyForElasticity(ElasticityProperties.ShearModulusXy)[0],
                Gca = material.GetPropertyForElasticity(ElasticityProperties.ShearModulusXz)[0],
                Gbc = material.GetPropertyForElasticity(ElasticityProperties.ShearModulusYz)[0]
            };
            double Ex = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusX)[0];
            double Ey = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusY)[0];
            double Ez = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusZ)[0];
            double nuxy = material.GetPropertyForElasticity(ElasticityProperties.PoissonRatioXy)[0];
            double nuxz = material.GetPropertyForElasticity(ElasticityProperties.PoissonRatioXz)[0];
            double nuyz = material.GetPropertyForElasticity(ElasticityProperties.PoissonRatioYz)[0];
            // Converts the major Poisson ratio to the minor one by reciprocity, nu_ba = nu_ab * Eb
            // / Ea. For example, nuxy 0.3 with Ey 10000 and Ex 150000 gives 0.3 * 10000 / 150000 =
            // 0.02. Because these are doubles, an Ex of 0 gives infinity or NaN rather than an
            // exception.
            double PRBA = nuxy * Ey / Ex;

            o.Prba = PRBA;
            // Compressive limits pass through Math.Abs and are stored as magnitudes, so -500 and
            // 500 both become 500. Tensile and shear limits are copied with their sign.
            if (material.HasCompositeCompressiveLimits())
            {
                o.xc = Math.Abs(material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumCompressiveStressX)[0]);
                o.yc = Math.Abs(material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumCompressiveStressY)[0]);
                o.xt = material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumTensileStressX)[0];
                o.yt = material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumTensileStressY)[0];
                o.sc = material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumShearStressXY)[0];
            }
            // Only slimt1 and slimc1 pass through Math.Abs; slimt2, slimc2, slims, soft and tsize
            // keep their sign.
            if (material.HasLaminatedFabricConstants())
            {
                o.slimt1 = Math.Abs(material.GetLaminatedFabricConstant(LaminatedFabricConstantsEnum.SLIMT1)[0]);
                o.slimc1 = Math.Abs(material.GetLaminatedFabricConstant(LaminatedFabricConstantsEnum.SLIMC1)[0]);
                o.slimt2 = material.GetLaminatedFabricConstant(LaminatedFabricConstantsEnum.SLIMT2)[0];
                o.slimc2 = material.GetLaminatedFabricConstant(LaminatedFabricConstantsEnum.SLIMC2)[0];
                o.slims = material.GetLaminatedFabricConstant(LaminatedFabricConstantsEnum.SLIMS)[0];
                o.soft = material.GetLaminatedFabricConstant(LaminatedFabricConstantsEnum.SOFT)[0];
                o.tsize = material.GetLaminatedFabricConstant(LaminatedFabricConstantsEnum.TSIZE)[0];
                // Matches the qualifier by exact, case-sensitive comparison. Any other text, or
                // null, leaves fs at the 0 it had on construction, which is the same value the
                // unidirectional case sets explicitly.
                string qual = material.GetLaminateFabricQualifier("Failure Type");
                if (qual == "Smooth failure surface with Quadratic Criterion")
                {
                    o.fs = 1.0;
                }
                else if (qual == "Smooth failure surface for unidirectional (UD) layered composites only")
                {
                    o.fs = 0.0;
                }
                else if (qual == "Faceted failure surface")
                {
                    o.fs = -1.0;
                }
            }

            return o;
        }

        public void SetCurveId(int myid, int curveid)
        {
            
        }

        /// <summary>
        /// The keyword line comes first, and writeDyna's output for this object follows the
        /// newline.
        /// </summary>
        public override string ToString()
        {
            return "*MAT_LAMINATED_COMPOSITE_FABRIC\n" + this.writeDyna();
        }

        /// <summary>
        /// Rebuilt on every call. Each lambda reads its property only when invoked, so values
        /// assigned after the list is made are still picked up. Names and widths match Mydef entry
        /// for entry, including the 30- and 20-wide unusedN strings.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=>ID, "ID", 10),
                Tuple.Create<Func<object>, string, int>(()=>ro, "ro", 10),
                Tuple.Create<Func<object>, string, int>(()=>Ea, "Ea", 10),
                Tuple.Create<Func<object>, string, int>(()=>Eb, "Eb", 10),
                Tuple.Create<Func<object>, string, int>(()=>Ec, "Ec", 10),
                Tuple.Create<Func<object>, string, int>(()=>Prba, "Prba", 10),
                Tuple.Create<Func<object>, string, int>(()=>tau1, "tau1", 10),
                Tuple.Create<Func<object>, string, int>(()=>gamma1, "gamma1", 10),
                Tuple.Create<Func<object>, string, int>(()=>Gab, "Gab", 10),
                Tuple.Create<Func<object>, string, int>(()=>Gbc, "Gbc", 10),
                Tuple.Create<Func<object>, string, int>(()=>Gca, "Gca", 10),
                Tuple.Create<Func<object>, string, int>(()=>slimt1, "slimt1", 10),
                Tuple.Create<Func<object>, string, int>(()=>slimc1, "slimc1", 10),
                Tuple.Create<Func<object>, string, int>(()=>slimt2, "slimt2", 10),
                Tuple.Create<Func<object>, string, int>(()=>slimc2, "slimc2", 10),
                Tuple.Create<Func<object>, string, int>(()=>slims, "slims", 10),
                Tuple.Create<Func<object>, string, int>(()=>aopt, "aopt", 10),
                Tuple.Create<Func<object>, string, int>(()=>tsize, "tsize", 10),
                Tuple.Create<Func<object>, string, int>(()=>erods, "erods", 10),
                Tuple.Create<Func<object>, string, int>(()=>soft, "soft", 10),
                Tuple.Create<Func<object>, string, int>(()=>fs, "fs", 10),
                Tuple.Create<Func<object>, string, int>(()=>unused1, "unused1", 30),
                Tuple.Create<Func<object>, string, int>(()=>xp, "xp", 10),
                Tuple.Create<Func<object>, string, int>(()=>yp, "yp", 10),
                Tuple.Create<Func<object>, string, int>(()=>zp, "zp", 10),
                Tuple.Create<Func<object>, string, int>(()=>A1, "A1", 10),
                Tuple.Create<Func<object>, string, int>(()=>A2, "A2", 10),
                Tuple.Create<Func<object>, string, int>(()=>A3, "A3", 10),
                Tuple.Create<Func<object>, string, int>(()=>unused2, "unused2", 20),
                Tuple.Create<Func<object>, string, int>(()=>V1, "V1", 10),
                Tuple.Create<Func<object>, string, int>(()=>V2, "V2", 10),
                Tuple.Create<Func<object>, string, int>(()=>V3, "V3", 10),
                Tuple.Create<Func<object>, string, int>(()=>D1, "D1", 10),
                Tuple.Create<Func<object>, string, int>(()=>D2, "D2", 10),
                Tuple.Create<Func<object>, string, int>(()=>D3, "D3", 10),
                Tuple.Create<Func<object>, string, int>(()=>beta, "beta", 10),
                Tuple.Create<Func<object>, string, int>(()=>unused3, "unused3", 10),
                Tuple.Create<Func<object>, string, int>(()=>e11c, "e11c", 10),
                Tuple.Create<Func<object>, string, int>(()=>e11t, "e11t", 10),
                Tuple.Create<Func<object>, string, int>(()=>e22c, "e22c", 10),
                Tuple.Create<Func<object>, string, int>(()=>e22t, "e22t", 10),
                Tuple.Create<Func<object>, string, int>(()=>gms, "gms", 10),     
                Tuple.Create<Func<object>, string, int>(()=>unused4, "unused4", 30),
                Tuple.Create<Func<object>, string, int>(()=>xc, "xc", 10),
                Tuple.Create<Func<object>, string, int>(()=>xt, "xt", 10),
                Tuple.Create<Func<object>, string, int>(()=>yc, "yc", 10),
                Tuple.Create<Func<object>, string, int>(()=>yt, "yt", 10),
                Tuple.Create<Func<object>, string, int>(()=>sc, "sc", 10),    
                Tuple.Create<Func<object>, string, int>(()=>unused5, "unused5", 30),
            };
        }
    }
}
