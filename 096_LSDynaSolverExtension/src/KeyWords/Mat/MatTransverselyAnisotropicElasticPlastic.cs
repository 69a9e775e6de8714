/*
 * Maps an engineering-data material onto the transversely anisotropic elastic-plastic keyword.
 * IsCompletelyDefinedBy checks for density, elasticity and at least one value each for yield
 * strength, tangent modulus and the anisotropic hardening parameter. Create then copies the first
 * of each into a new instance. Fields are described both by the static Mydef (type, name, width)
 * and by GetDefinition2 (getter, name, width) in the same order, and ToString writes the keyword
 * header followed by writeDyna's output. No curve is built here, so hlcid stays 0.
 */
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatTransverselyAnisotropicElasticPlastic : global::LSDynaSolverExtension.FEM.Material, IMaterialKeyWord
    {
        readonly List<string> _names = new List<string>()
        {
            "*MAT_TRANSVERSELY_ANISOTROPIC_ELASTIC_PLASTIC",
        };

        /// <summary>
        /// Shared by every instance; GetDefinition returns this same list object rather than a
        /// copy, so a change to it affects all instances.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        static MatTransverselyAnisotropicElasticPlastic()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                 Tuple.Create(typeof(long),"ID",10 ),
                 Tuple.Create(typeof(double),"ro",10 ),
                 Tuple.Create(typeof(double),"E",10 ),
                 Tuple.Create(typeof(double),"pr",10 ),
                 Tuple.Create(typeof(double),"sigy",10 ),
                 Tuple.Create(typeof(double),"Etan",10 ),
                 Tuple.Create(typeof(double),"r",10 ),
                 Tuple.Create(typeof(long),"hlcid",10 )

            };

        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double ro { get; set; }
        public double E { get; set; }
        public double pr { get; set; }
        public double sigy { get; set; }
        public double Etan { get; set; }
        public double r { get; set; }
        /// <summary>
        /// Not set by Create and left alone by SetCurveId, so it keeps its default of 0.
        /// </summary>
        public long hlcid { get; set; }

        /// <summary>
        /// Names and Create are virtual, so a derived keyword can report a different name and build
        /// its own instance type.
        /// </summary>
        public virtual List<string> Names
        {
            get { return _names; }
        }

        private List<string> _options = new List<string>();
        /// <summary>
        /// The setter swaps in the caller's list object itself, and the getter returns the live
        /// list.
        /// </summary>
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
        public override string ToString()
        {
            var s = "*MAT_TRANSVERSELY_ANISOTROPIC_ELASTIC_PLASTIC\n";
            s += this.writeDyna();
            return s;
        }

        public string DeviatoriqueBehavior
        {
            get { return "Isotropic"; }
        }

        public virtual string StrengthModel
        {
            get { return "Transversely Anisotropic Hardening"; }
        }

        public string PlasticityMethod
        {
            get { return "Bilinear"; }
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

        /// <summary>
        /// Density and elasticity are checked, along with the yield, tangent and anisotropy values
        /// that Create reads.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api)
        {
            // Each Any() test guards one of the index-0 lookups in Create, so a true result means
            // all three lists Create reads have at least one entry.
            return material.HasDensityAndElasticity()
                && material.GetpropertyForPlasticity(PlasticityProperties.YieldStrength).Any()
                && material.GetpropertyForPlasticity(PlasticityProperties.TangentModulus).Any()
                && material.GetpropertyForPlasticity(PlasticityProperties.AnisotropicHardeningParameter).Any();
        }

        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
        {
            return true;
        }


        /// <summary>
        /// Returns a new object rather than filling this one; only the first value of each
        /// plasticity list is used.
        /// </summary>
        public virtual IMaterialKeyWord Create(IMaterial material)
        {
            var mm = new MatTransverselyAnisotropicElasticPlastic()
            {
                ro = material.GetDensity(),
                E = material.E(),
                pr = material.pr(),
                sigy = material.GetpropertyForPlasticity(PlasticityProperties.YieldStrength)[0],
                Etan = material.GetpropertyForPlasticity(PlasticityProperties.TangentModulus)[0],
                r = material.GetpropertyForPlasticity(PlasticityProperties.AnisotropicHardeningParameter)[0]
            };
            return mm;
        }

        /// <summary>
        /// Create attaches no curve here, so both ids are ignored.
        /// </summary>
        public void SetCurveId(int myid, int curveid)
        {

        }

        /// <summary>
        /// Built anew on each call. Each getter reads its property when invoked, so later edits to
        /// the returned instance are reflected.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=>ID,"ID",10 ),
                Tuple.Create<Func<object>, string, int>(()=>ro,"ro",10 ),
                Tuple.Create<Func<object>, string, int>(()=>E,"E",10 ),
                Tuple.Create<Func<object>, string, int>(()=>pr,"pr",10 ),
                Tuple.Create<Func<object>, string, int>(()=>sigy,"sigy",10 ),
                Tuple.Create<Func<object>, string, int>(()=>Etan,"Etan",10 ),
                Tuple.Create<Func<object>, string, int>(()=>r,"r",10 ),
                Tuple.Create<Func<object>, string, int>(()=>hlcid,"hlcid",10 )

    };
        }

    }
}
