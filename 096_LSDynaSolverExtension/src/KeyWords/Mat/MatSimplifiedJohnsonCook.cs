/*
 * Maps an engineering-data material with Johnson–Cook plasticity onto the
 * *MAT_SIMPLIFIED_JOHNSON_COOK keyword. Create copies the five plasticity constants at index 0. It
 * takes elastic constants either from Young's modulus and Poisson's ratio or from shear and bulk
 * moduli, and throws when neither is available. It copies a maximum plastic strain failure value
 * only when that failure property exists. Mydef and GetDefinition2 describe the same fourteen
 * columns in one order, the first by value type and the second by live getter.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatSimplifiedJohnsonCook: Material, IMaterialKeyWord
    {
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*MAT_SIMPLIFIED_JOHNSON_COOK" };
        /// <summary>
        /// Shared by all instances; every column is 10 wide except the text column, which is 30
        /// wide.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        static MatSimplifiedJohnsonCook()
        {
            Mydef = new List<Tuple<Type, string, int>>{
new Tuple<Type, string, int>(typeof(Int64) , "ID" ,  10),
new Tuple<Type, string, int>(typeof(Double) , "ro" ,  10),
new Tuple<Type, string, int>(typeof(Double) , "E" , 10),
new Tuple<Type, string, int>(typeof(Double) , "pr" , 10),
new Tuple<Type, string, int>(typeof(Double) , "vp" , 10),
new Tuple<Type, string, int>(typeof(String) , "unused" , 30),
new Tuple<Type, string, int>(typeof(Double) , "A" , 10),
new Tuple<Type, string, int>(typeof(Double) , "B" , 10),
new Tuple<Type, string, int>(typeof(Double) , "N" , 10),
new Tuple<Type, string, int>(typeof(Double) , "C" , 10),
new Tuple<Type, string, int>(typeof(Double) , "psfail" , 10),
new Tuple<Type, string, int>(typeof(Double) , "sigmax" , 10),
new Tuple<Type, string, int>(typeof(Double) , "sigsat" , 10),
new Tuple<Type, string, int>(typeof(Double) , "epso" , 10)
};
        }
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
        public double ro      { get; set; }
        public double E       { get; set; }
        public double pr      { get; set; }
        public double vp      { get; set; }
        public string unused   { get;set; }
        public double A       { get; set; }
        public double B       { get; set; }
        public double N       { get; set; }
        public double C       { get; set; }
        public double psfail  { get; set; }
        public double sigmax  { get; set; }
        public double sigsat  { get; set; }
        public double epso    { get; set; }

        public List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// The setter stores the given list reference without copying.
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// Prefixes the keyword name and a newline to the text from writeDyna.
        /// </summary>
        public override string ToString()
        {
            return "*MAT_SIMPLIFIED_JOHNSON_COOK\n" + this.writeDyna();
        }

        // Information abour what must be filled according to MATS inputs
        public string DeviatoriqueBehavior { get { return "Isotropic"; } }

        /// <summary>
        /// Johnson–Cook strength and plastic strain failure are expected, with no equation of state
        /// and no temperature dependence.
        /// </summary>
        public string StrengthModel { get { return "Johnson Cook Strength"; } }

        public string PlasticityMethod { get { return ""; } }

        public string FailureModel { get { return "Plastic Strain Failure"; } }

        public bool HasTemperatureDependency { get { return false; } }

        public bool NeedEos { get { return false; } }

        /// <summary>
        /// True because Create itself maps a plastic strain failure property into psfail.
        /// </summary>
        public bool HasOwnFailureModel { get { return true; } }

        /// <summary>
        /// Accepts any body type without looking at the arguments.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        public void SetCurveId(int myid, int curveid)
        {
        }

        /// <summary>
        /// Density, elasticity and the plasticity constants that Create reads unconditionally are
        /// checked.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            return material.HasDensityAndElasticity()
                && material.HasPlasticityValues(PlasticityProperties.InitialYieldStress,
                    PlasticityProperties.HardeningConstant, PlasticityProperties.HardeningExponent,
                    PlasticityProperties.StrainRateConstant, PlasticityProperties.ReferenceStrainRate);
        }

        /// <summary>
        /// Returns a new instance, relying on IsCompletelyDefinedBy having confirmed that the
        /// plasticity lists are non-empty. vp, sigmax, sigsat and unused are not set here and keep
        /// their defaults.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            var mat       = new MatSimplifiedJohnsonCook { ro = material.GetDensity() };
            mat.A         = material.GetpropertyForPlasticity(PlasticityProperties.InitialYieldStress)[0];
            mat.B         = material.GetpropertyForPlasticity(PlasticityProperties.HardeningConstant)[0];
            mat.N         = material.GetpropertyForPlasticity(PlasticityProperties.HardeningExponent)[0];
            mat.C         = material.GetpropertyForPlasticity(PlasticityProperties.StrainRateConstant)[0];
            mat.epso      = material.GetpropertyForPlasticity(PlasticityProperties.ReferenceStrainRate)[0];
            
            if (material.IsElastic())
            {
                mat.E     = material.GetPropertyForElasticity(ElasticityProperties.YoungModulus)[0];
                mat.pr    = material.GetPropertyForElasticity(ElasticityProperties.PoissonCoefficient)[0];
            }
            // Checked after the Young/Poisson branch, so when both forms are present the values
            // from shear and bulk moduli replace E and pr.
            if (material.IsDeviatoricElastic())
            {
                var G     = material.GetDeviatoriqueProperty(ShearBulkProperties.ShearModulus)[0];
                var bulk  = material.GetDeviatoriqueProperty(ShearBulkProperties.BulkModulus)[0];
                // Converts shear G and bulk K with pr = (3K - 2G) / (6K + 2G), then E = 2G(1 +
                // pr). Example: G = 80 and K = 160 give pr = 320 / 1120 ≈ 0.2857 and E ≈ 205.7.
                var pr    = (3 * bulk - 2 * G) / (6 * bulk + 2 * G);
                mat.pr    = pr;
                mat.E     = 2 * G * (1 + pr);
            }

            // With neither elastic form, E and pr cannot be set, so the conversion stops with a
            // MaterialException that carries the material and the error identifier.
            if (!material.IsElastic() && !material.IsDeviatoricElastic())
            {
                var err = LSDynaSolverExtension.ID_YoungPoissonError;
                throw new MaterialException(material, err);
            }

            // psfail stays 0 when no "Plastic Strain Failure" property exists; otherwise the
            // maximum equivalent plastic strain at index 0 is copied.
            if (material.GetPropertyByType("Plastic Strain Failure") != null)
            {
                var failure  = material.GetFailureProperty(FailurePropertiesEnum.MaximumEquivalentPlasticStrain)[0];
                mat.psfail   = failure;
            }

            return mat;
        }

        /// <summary>
        /// Builds a new list on each call, whose lambdas read this instance's properties when
        /// invoked; order and widths match Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>{
                    new Tuple<Func<object>, string, int>(() => ID, "ID" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => ro, "ro" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => E, "E" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => pr, "pr" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => vp, "vp" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => unused, "unused" ,  30) ,
                    new Tuple<Func<object>, string, int>(() => A, "A" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => B, "B" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => N, "N" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => C, "C" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => psfail, "psfail" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => sigmax, "sigmax" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => sigsat, "sigsat" ,  10) ,
                    new Tuple<Func<object>, string, int>(() => epso, "epso" ,  10)  
            };}

    }
}
