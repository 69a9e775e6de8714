/*
 * Represents one orthotropic composite damage material keyword: it holds the card values as
 * properties, fills them from an engineering-data material, and renders them as keyword text.
 * Create reads density, three Young's moduli, three shear moduli and three Poisson ratios,
 * converts the ratios, and copies stress limits only when compressive limits exist. The field
 * layout is described twice, as types in the static Mydef and as live getters in GetDefinition2,
 * and the two lists must keep the same names, widths and order. ToString writes the header and
 * hands the instance to KeyWordExtensionMethodClass.writeDyna. Call IsCompletelyDefinedBy before
 * Create, because Create indexes the first element of every list it reads.
 */
using System;
using System.Linq;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatEhancedCompositeDamage : Material, IOrientedMaterialKeyWord
    {
        /// <summary>
        /// Shared by all instances and built once in the static constructor. GetDefinition returns
        /// this same list object, so any change a caller makes to it is seen by every instance.
        /// </summary>
        private static readonly System.Collections.Generic.List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Starts empty for each instance. The Options setter swaps in the caller's list by
        /// reference, with no copy and no null check.
        /// </summary>
        private System.Collections.Generic.List<string> _options = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Holds the single header string, which is the same text that ToString writes before the
        /// field values.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _names = new System.Collections.Generic.List<string>
        {
            "*MAT_ENHANCED_COMPOSITE_DAMAGE"
        };
        /// <summary>
        /// Filled from the material's density by Create.
        /// </summary>
        public double ro
        {
            get;
            set;
        }
        /// <summary>
        /// Create fills Ea, Eb and Ec from the X, Y and Z Young's moduli, and uses the same three
        /// values to convert the Poisson ratios.
        /// </summary>
        public double Ea
        {
            get;
            set;
        }
        public double Eb
        {
            get;
            set;
        }
        public double Ec
        {
            get;
            set;
        }
        /// <summary>
        /// Create does not store the source ratio here but the converted one, XY ratio times Eb
        /// divided by Ea.
        /// </summary>
        public double Prba
        {
            get;
            set;
        }
        public double Prca
        {
            get;
            set;
        }
        public double Prcb
        {
            get;
            set;
        }
        /// <summary>
        /// Create fills Gab from the XY shear modulus, Gca from XZ and Gbc from YZ. That differs
        /// from the card order Gab, Gbc, Gca.
        /// </summary>
        public double Gab
        {
            get;
            set;
        }
        public double Gbc
        {
            get;
            set;
        }
        public double Gca
        {
            get;
            set;
        }
        /// <summary>
        /// Create leaves this and the other damage and failure values below at their default of 0
        /// unless a caller sets them.
        /// </summary>
        public double kf
        {
            get;
            set;
        }
        /// <summary>
        /// setCoordinateSystemId writes the negated coordinate-system id here. Create never sets
        /// it.
        /// </summary>
        public double aopt
        {
            get;
            set;
        }
        /// <summary>
        /// Filler column with a width of 30 in both definition lists. It is never assigned here, so
        /// it stays null.
        /// </summary>
        public string unused1
        {
            get;
            set;
        }
        public double xp
        {
            get;
            set;
        }
        public double yp
        {
            get;
            set;
        }
        public double zp
        {
            get;
            set;
        }
        public double A1
        {
            get;
            set;
        }
        public double A2
        {
            get;
            set;
        }
        public double A3
        {
            get;
            set;
        }
        public double mangle
        {
            get;
            set;
        }
        public string unused2
        {
            get;
            set;
        }
        public double V1
        {
            get;
            set;
        }
        public double V2
        {
            get;
            set;
        }
        public double V3
        {
            get;
            set;
        }
        public double D1
        {
            get;
            set;
        }
        public double D2
        {
            get;
            set;
        }
        public double D3
        {
            get;
            set;
        }
        public double dfailm
        {
            get;
            set;
        }
        public double dfails
        {
            get;
            set;
        }
        public double tfail
        {
            get;
            set;
        }
        public double alph
        {
            get;
            set;
        }
        public double soft
        {
            get;
            set;
        }
        public double fbrt
        {
            get;
            set;
        }
        public double ycfac
        {
            get;
            set;
        }
        public double dfailt
        {
            get;
            set;
        }
        public double dfailc
        {
            get;
            set;
        }
        public double efs
        {
            get;
            set;
        }
        /// <summary>
        /// Create sets xc, xt, yc, yt and sc only when the material reports composite compressive
        /// limits. Otherwise all five stay 0.
        /// </summary>
        public double xc
        {
            get;
            set;
        }
        public double xt
        {
            get;
            set;
        }
        public double yc
        {
            get;
            set;
        }
        public double yt
        {
            get;
            set;
        }
        public double sc
        {
            get;
            set;
        }
        public double crit
        {
            get;
            set;
        }
        public double beta
        {
            get;
            set;
        }
        public string unused3
        {
            get;
            set;
        }
        /// <summary>
        /// Runs once before first use of the type. Each entry is a value type, field name and
        /// column width. The widths add up to 480: 45 fields of 10 plus unused1 at 30. Read in
        /// order, they fall into six groups of exactly 80 columns, since ID to Prcb, Gab to
        /// unused1, xp to unused2, V1 to dfails, tfail to efs, and xc to unused3 each total 80.
        /// Changing a width or inserting a field shifts every later group.
        /// </summary>
        static MatEhancedCompositeDamage()
        {
            Mydef = new System.Collections.Generic.List<Tuple<Type, string, int>>
            {
               Tuple.Create(typeof(long), "ID", 10),
               Tuple.Create(typeof(double), "ro",10),
               Tuple.Create(typeof(double), "Ea",10),
               Tuple.Create(typeof(double), "Eb",10),
               Tuple.Create(typeof(double), "Ec",10),
               Tuple.Create(typeof(double), "Prba",10),
               Tuple.Create(typeof(double), "Prca",10),
               Tuple.Create(typeof(double), "Prcb",10),
               Tuple.Create(typeof(double), "Gab",10),
               Tuple.Create(typeof(double), "Gbc",10),
               Tuple.Create(typeof(double), "Gca",10),
               Tuple.Create(typeof(double), "kf",10),
               Tuple.Create(typeof(double), "aopt",10),
               Tuple.Create(typeof(string), "unused1",30),
               Tuple.Create(typeof(double), "xp",10),
               Tuple.Create(typeof(double), "yp",10),
               Tuple.Create(typeof(double), "zp",10),
               Tuple.Create(typeof(double), "A1",10),
               Tuple.Create(typeof(double), "A2",10),
               Tuple.Create(typeof(double), "A3",10),
               Tuple.Create(typeof(double), "mangle",10),
               Tuple.Create(typeof(string), "unused2",10),
               Tuple.Create(typeof(double), "V1",10),
               Tuple.Create(typeof(double), "V2",10),
               Tuple.Create(typeof(double), "V3",10),
               Tuple.Create(typeof(double), "D1",10),
               Tuple.Create(typeof(double), "D2",10),
               Tuple.Create(typeof(double), "D3",10),
               Tuple.Create(typeof(double), "dfailm",10),
               Tuple.Create(typeof(double), "dfails",10),
               Tuple.Create(typeof(double), "tfail",10),
               Tuple.Create(typeof(double), "alph",10),
               Tuple.Create(typeof(double), "soft",10),
               Tuple.Create(typeof(double), "fbrt",10),
               Tuple.Create(typeof(double), "ycfac",10),
               Tuple.Create(typeof(double), "dfailt",10),
               Tuple.Create(typeof(double), "dfailc",10),
               Tuple.Create(typeof(double), "efs",10),
               Tuple.Create(typeof(double), "xc",10),
               Tuple.Create(typeof(double), "xt",10),
               Tuple.Create(typeof(double), "yc",10),
               Tuple.Create(typeof(double), "yt",10),
               Tuple.Create(typeof(double), "sc",10),
               Tuple.Create(typeof(double), "crit",10),
               Tuple.Create(typeof(double), "beta",10),
               Tuple.Create(typeof(string), "unused3",10)
            };
        }

        public System.Collections.Generic.List<string> Names
        {
            get
            {
                // Returns the stored list itself, so a caller that adds to it changes this
                // instance's names.
                return _names;
            }
        }

        public System.Collections.Generic.List<string> Options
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
        /// Stores the id with its sign flipped, so id 12 gives aopt -12. An id of 0 stays 0, and a
        /// negative id becomes positive.
        /// </summary>
        public void setCoordinateSystemId(long id)
        {
            aopt = -id;
        }

        /// <summary>
        /// Returns the shared static list rather than a copy. Its names, widths and order match
        /// GetDefinition2 entry for entry.
        /// </summary>
        public System.Collections.Generic.List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public string DeviatoriqueBehavior
        {
            get
            {
                // The only descriptive property here with a non-empty value. The three string
                // properties below return empty strings, and the three flags return false.
                return "Orthotropic";
            }
        }

        public string StrengthModel
        {
            get
            {
                return "";
            }
        }

        public string PlasticityMethod
        {
            get
            {
                return "";
            }
        }

        public string FailureModel
        {
            get
            {
                return "";
            }
        }

        public bool HasTemperatureDependency
        {
            get
            {
                return false;
            }
        }

        public bool NeedEos
        {
            get
            {
                return false;
            }
        }

        public bool HasOwnFailureModel
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Density is checked, and so are the moduli and Poisson ratios that Create reads through
        /// GetPropertyForElasticity.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            // Because && short-circuits, a material without density is rejected before any
            // elasticity property is queried. The composite stress limits that Create may read are
            // not checked, since Create reads them only behind its own
            // HasCompositeCompressiveLimits test.
            return material.HasDensity()
                && new[]
                {
                    ElasticityProperties.YoungModulusX, ElasticityProperties.YoungModulusY, ElasticityProperties.YoungModulusZ,
                    ElasticityProperties.ShearModulusXy, ElasticityProperties.ShearModulusXz, ElasticityProperties.ShearModulusYz,
                    ElasticityProperties.PoissonRatioXy, ElasticityProperties.PoissonRatioXz, ElasticityProperties.PoissonRatioYz
                }.All(prop => material.GetPropertyForElasticity(prop).Any());
        }

        /// <summary>
        /// Accepts every body type and ignores both the material and the API.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// Builds and returns a new instance and leaves this one unchanged. Values in Options and
        /// the other fields of this object do not carry over.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            MatEhancedCompositeDamage mat = new MatEhancedCompositeDamage();
            mat.ro = material.GetDensity();
            // Takes only the first entry of each property list. An empty list makes the index
            // fail, and IsCompletelyDefinedBy is the check that rules this out.
            mat.Ea = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusX)[0];
            mat.Eb = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusY)[0];
            mat.Ec = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusZ)[0];
            mat.Gab = material.GetPropertyForElasticity(ElasticityProperties.ShearModulusXy)[0];
            mat.Gca = material.GetPropertyForElasticity(ElasticityProperties.ShearModulusXz)[0];
            mat.Gbc = material.GetPropertyForElasticity(ElasticityProperties.ShearModulusYz)[0];
            // The three moduli are read again into locals so the Poisson conversion below can use
            // them.
            double ea = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusX)[0];
            double eb = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusY)[0];
            double ec = material.GetPropertyForElasticity(ElasticityProperties.YoungModulusZ)[0];
            double pra = material.GetPropertyForElasticity(ElasticityProperties.PoissonRatioXy)[0];
            double prb = material.GetPropertyForElasticity(ElasticityProperties.PoissonRatioXz)[0];
            double prc = material.GetPropertyForElasticity(ElasticityProperties.PoissonRatioYz)[0];

            // Converts each source ratio by the ratio of two moduli. For example, Ea 140000, Eb
            // 10000 and an XY ratio of 0.3 give Prba = 0.3 * 10000 / 140000, about 0.0214. A zero
            // Ea or Eb is not guarded, so the double division gives infinity or NaN.
            double prba = (pra * eb / ea);
            double prca = (prb * ec / ea);
            double prcb = (prc * ec / eb);
            mat.Prba = prba;
            mat.Prca = prca;
            mat.Prcb = prcb;

            // Only the compressive-limit test gates this block, yet the block also reads the
            // tensile and shear limits.
            if (material.HasCompositeCompressiveLimits())
            {
                // Math.Abs keeps compressive strengths positive. A stored limit of -1200 becomes
                // xc 1200, while tensile and shear limits are copied with their sign as read.
                mat.xc = Math.Abs(material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumCompressiveStressX)[0]);
                mat.yc = Math.Abs(material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumCompressiveStressY)[0]);
                mat.xt = material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumTensileStressX)[0];
                mat.yt = material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumTensileStressY)[0];
                mat.sc = material.GetCompositeLimitProperty(CompositeStressLimitPropertiesEnum.MaximumShearStressXY)[0];
            }

            return mat;
        }

        /// <summary>
        /// Keeps no curve reference, so the call leaves the instance unchanged.
        /// </summary>
        public void SetCurveId(int myid, int curveid)
        {

        }

        public override string ToString()
        {
            // The char '\n' joins the header to the text that writeDyna builds from this instance,
            // so the header always sits on its own line above the field values.
            return "*MAT_ENHANCED_COMPOSITE_DAMAGE" + '\n' + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Builds a new list on every call. Each lambda captures this, so a value is read when its
        /// Func is invoked, not when the list is built. A field changed after this call but before
        /// writing shows its new value. Entries must stay in the same order, with the same names
        /// and widths, as Mydef. ID comes from the Material base class and is typed long in Mydef.
        /// </summary>
        public System.Collections.Generic.List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new System.Collections.Generic.List<Tuple<Func<object>, string, int>>
            {
               Tuple.Create<Func<object>, string, int> (() =>  this.ID, "ID",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.ro , "ro",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.Ea , "Ea",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.Eb , "Eb",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.Ec , "Ec",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.Prba , "Prba",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.Prca , "Prca",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.Prcb , "Prcb",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.Gab , "Gab",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.Gbc , "Gbc",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.Gca , "Gca",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.kf , "kf",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.aopt , "aopt",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.unused1 , "unused1",30),
               Tuple.Create<Func<object>, string, int> (() =>  this.xp , "xp",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.yp , "yp",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.zp , "zp",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.A1 , "A1",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.A2 , "A2",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.A3 , "A3",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.mangle , "mangle",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.unused2 , "unused2",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.V1 , "V1",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.V2 , "V2",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.V3 , "V3",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.D1 , "D1",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.D2 , "D2",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.D3 , "D3",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.dfailm , "dfailm",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.dfails , "dfails",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.tfail , "tfail",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.alph , "alph",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.soft , "soft",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.fbrt , "fbrt",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.ycfac , "ycfac",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.dfailt , "dfailt",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.dfailc , "dfailc",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.efs , "efs",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.xc , "xc",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.xt , "xt",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.yc , "yc",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.yt , "yt",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.sc , "sc",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.crit , "crit",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.beta , "beta",10),
               Tuple.Create<Func<object>, string, int> (() =>  this.unused3 , "unused3",10)
            };
        }
    }
}
