/*
 * Maps hyperelastic data from an engineering-data material onto three solver material keywords: an
 * Ogden card, plus Yeoh and polynomial cards that derive from MatHyperElasticRubber. In each
 * class, IsCompletelyDefinedBy checks that the inputs Create reads at index 0 exist. Create then
 * builds a new keyword instance and reads higher-order constants only when DefinitionMethod is
 * "2nd Order" or "3rd Order". Every Create also derives Poisson's ratio from the incompressibility
 * parameter D1 and an initial shear term, and falls back to 0.5 when D1 is effectively zero. For
 * the Ogden card, a static column list and GetDefinition2 describe the same 24 columns in the same
 * order: the first by type, the second by live getter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LSDynaSolverExtension.FEM;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Apart from the shared column list, the properties declared here are per-instance card
    /// values; an instance made with the default constructor keeps 0 for its doubles and null for
    /// its strings until Create sets them.
    /// </summary>
    public class MatOgdenRubber : Material, IMaterialKeyWord
    {
        private List<string> _options = new List<string>();
        /// <summary>
        /// Names hands out this same list instance on every call, so a caller that adds to it
        /// changes the names reported by this object.
        /// </summary>
        private readonly List<string> _names = new List<string> { "*MAT_OGDEN_RUBBER" };

        /// <summary>
        /// Static and shared by all instances; each entry gives a column's value type, its name and
        /// a width of 10. GetDefinition2 must keep the same order and widths.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;

        static MatOgdenRubber()
        {
            Mydef = new List<Tuple<Type, string, int>>{
  new Tuple<Type, string, int>(typeof(Int64) , "ID" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "ro" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "pr" ,  10),
  new Tuple<Type, string, int>(typeof(Int64) , "N" ,  10),
  new Tuple<Type, string, int>(typeof(Int64) , "Nv" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "G" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "sigf" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "Ref" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "MU1" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "MU2" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "MU3" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "MU4" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "MU5" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "MU6" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "MU7" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "MU8" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "ALPHA1" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "ALPHA2" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "ALPHA3" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "ALPHA4" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "ALPHA5" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "ALPHA6" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "ALPHA7" ,  10),
  new Tuple<Type, string, int>(typeof(Double) , "ALPHA8" ,  10)
};}

        public double ro { get; set; }
        public double pr { get; set; }
        public Int64 N { get; set; }
        public Int64 Nv { get; set; }
        public double G { get; set; }
        public double sigf { get; set; }
        public double Ref { get; set; }
        public double MU1 { get; set; }
        public double MU2 { get; set; }
        public double MU3 { get; set; }
        public double MU4 { get; set; }
        public double MU5 { get; set; }
        public double MU6 { get; set; }
        public double MU7 { get; set; }
        public string MU8 { get; set; }
        public double ALPHA1 { get; set; }
        public double ALPHA2 { get; set; }
        public double ALPHA3 { get; set; }
        public double ALPHA4 { get; set; }
        public double ALPHA5 { get; set; }
        public double ALPHA6 { get; set; }
        public double ALPHA7 { get; set; }
        public string ALPHA8 { get; set; }

        public virtual string DeviatoriqueBehavior { get { return "Ogden"; } }

       
        /// <summary>
        /// The empty strings here and the false flags below report that this keyword carries no
        /// strength, plasticity, failure, temperature or equation-of-state data.
        /// </summary>
        public string StrengthModel { get { return ""; } }

        public string PlasticityMethod { get { return "";} }

        public string FailureModel { get { return ""; } }

        public bool HasTemperatureDependency { get { return false;  } }

        public bool NeedEos { get { return false; } }

        /// <summary>
        /// Accepts every body type; none of the arguments are consulted.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// Has an empty body, so any curve id passed in is ignored.
        /// </summary>
        public void SetCurveId(int myid, int curveid)
        {
        }

        public virtual List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// The setter stores the given list reference without copying, so later changes to that
        /// list show through Options.
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// Returns the shared static list itself, not a copy.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Prefixes the keyword name and a newline to the text from writeDyna.
        /// </summary>
        public override string ToString()
        {
            return "*MAT_OGDEN_RUBBER\n" + this.writeDyna();
        }

        public bool HasOwnFailureModel { get { return false; } }

        /// <summary>
        /// Density is required, and so are MU1, ALPHA1 and D1, which Create reads whatever the
        /// definition method.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            return material.HasDensity()
                && material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantMu1).Any()
                && material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantAlpha1).Any()
                && material.GetpropertyForHyperElasticity(HyperElasticityProperties.IncompressibilityParameterD1).Any();
        }

        /// <summary>
        /// Builds and returns a new instance rather than filling this one. Index 0 is taken from
        /// each property list, which relies on IsCompletelyDefinedBy having held. Pairs above the
        /// chosen order stay 0, which keeps their terms out of C10 below.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            var mat= new MatOgdenRubber
            {
                ro = material.GetDensity(),
                MU1 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantMu1)[0],
                ALPHA1 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantAlpha1)[0]
            };
            // D1 is not stored on the card; it only feeds the Poisson's ratio estimate.
            var D1 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.IncompressibilityParameterD1)[0];

            // "2nd Order" and "3rd Order" both need the second Ogden pair; any other
            // DefinitionMethod string leaves MU2 and ALPHA2 at 0.
            if (material.GetHyperElasticity()
                        .DefinitionMethod == "2nd Order"
                || material.GetHyperElasticity()
                           .DefinitionMethod == "3rd Order")
            {
                mat.MU2 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantMu2)[0];
                mat.ALPHA2 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantAlpha2)[0];
            }
            // Only "3rd Order" adds the third pair, so third order ends up reading pairs 2 and 3.
            if (material.GetHyperElasticity()
                    .DefinitionMethod == "3rd Order")
            {
                mat.MU3 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantMu3)[0];
                mat.ALPHA3 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantAlpha3)[0];
            }


            // Half the sum of alpha times mu over the pairs read; unread pairs are 0 and drop out.
            // Example: first order with MU1 = 1 and ALPHA1 = 2 gives C10 = 0.5 * 2 = 1.
            var C10 = 0.5 * (mat.ALPHA1 * mat.MU1 + mat.ALPHA2 * mat.MU2 + mat.ALPHA3 * mat.MU3);
            var pr = 0.5; //perfectly incompressible
            // A D1 at or below this in magnitude counts as zero, which keeps 2.0 / D1 from
            // dividing by zero and leaves pr at 0.5.
            var tolerance = 1E-300;
            var ppbis = 0.0;
            if (Math.Abs(D1) > tolerance)
            {
                ppbis = 2.0 / D1;
                // Uses ppbis = 2 / D1 as the bulk term and C10 as the shear term in (3K - 2G) /
                // (2(3K + G)). Example: D1 = 0.01 gives ppbis = 200; with C10 = 1, pr = (600 - 2)
                // / (2 * 603) = 598 / 1206 ≈ 0.4959.
                pr = (3.0 * ppbis - 2.0 * C10) / (2.0 * (3.0 * ppbis + C10));
            }
            mat.pr = pr;
            return mat;
        }

        /// <summary>
        /// Unlike GetDefinition, this builds a new list on each call. Its lambdas capture this
        /// instance, so each getter returns the property value at the time it is invoked, not when
        /// the list was built.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                new Tuple<Func<object>, string, int>(() => ID, "ID", 10),
                new Tuple<Func<object>, string, int>(() => ro, "ro", 10),
                new Tuple<Func<object>, string, int>(() => pr, "pr", 10),
                new Tuple<Func<object>, string, int>(() => N, "N", 10),
                new Tuple<Func<object>, string, int>(() => Nv, "Nv", 10),
                new Tuple<Func<object>, string, int>(() => G, "G", 10),
                new Tuple<Func<object>, string, int>(() => sigf, "sigf", 10),
                new Tuple<Func<object>, string, int>(() => Ref, "Ref", 10),
                new Tuple<Func<object>, string, int>(() => MU1, "MU1", 10),
                new Tuple<Func<object>, string, int>(() => MU2, "MU2", 10),
                new Tuple<Func<object>, string, int>(() => MU3, "MU3", 10),
                new Tuple<Func<object>, string, int>(() => MU4, "MU4", 10),
                new Tuple<Func<object>, string, int>(() => MU5, "MU5", 10),
                new Tuple<Func<object>, string, int>(() => MU6, "MU6", 10),
                new Tuple<Func<object>, string, int>(() => MU7, "MU7", 10),
                new Tuple<Func<object>, string, int>(() => MU8, "MU8", 10),
                new Tuple<Func<object>, string, int>(() => ALPHA1, "ALPHA1", 10),
                new Tuple<Func<object>, string, int>(() => ALPHA2, "ALPHA2", 10),
                new Tuple<Func<object>, string, int>(() => ALPHA3, "ALPHA3", 10),
                new Tuple<Func<object>, string, int>(() => ALPHA4, "ALPHA4", 10),
                new Tuple<Func<object>, string, int>(() => ALPHA5, "ALPHA5", 10),
                new Tuple<Func<object>, string, int>(() => ALPHA6, "ALPHA6", 10),
                new Tuple<Func<object>, string, int>(() => ALPHA7, "ALPHA7", 10),
                new Tuple<Func<object>, string, int>(() => ALPHA8, "ALPHA8", 10),
            };
        }
    }


    /// <summary>
    /// Reuses everything from MatHyperElasticRubber except the four members it overrides: model
    /// name, completeness check, Create and keyword name.
    /// </summary>
    public class MatHyperElasticRubber2 : MatHyperElasticRubber
    {
        public override string DeviatoriqueBehavior { get { return "Yeoh"; } }

        /// <summary>
        /// Yeoh has no C01, so density, C10 and D1, which Create reads, are required.
        /// </summary>
        public override bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            return material.HasDensity()
                && material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10).Any()
                && material.GetpropertyForHyperElasticity(HyperElasticityProperties.IncompressibilityParameterD1).Any();
        }

        /// <summary>
        /// Returns a MatHyperElasticRubber2, so the Yeoh keyword name travels with the result. C10
        /// is always read, C20 only for 2nd or 3rd order, and C30 only for 3rd order.
        /// </summary>
        public override IMaterialKeyWord Create(IMaterial material)
        {
            var mat = new MatHyperElasticRubber2
            {
                ro = material.GetDensity(),
                C10 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10)[0]
            };

            if (material.GetHyperElasticity()
                        .DefinitionMethod == "2nd Order"
                || material.GetHyperElasticity()
                           .DefinitionMethod == "3rd Order")
            {
                mat.C20 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC20)[0];
            }

            if (material.GetHyperElasticity()
                        .DefinitionMethod == "3rd Order")
            {
                mat.C30 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC30)[0];
            }

            var D1 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.IncompressibilityParameterD1)[0];
            // Read again from the material rather than taken from mat.C10; both come from the same
            // index 0 entry.
            var C10 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10)[0];
            // For Yeoh the shear term is 2 * C10, and C20 and C30 do not enter it. Example: C10 =
            // 0.5 gives lambda = 1, and with D1 = 0.01, pr = (600 - 2) / 1206 ≈ 0.4959.
            var lambda = 2 * C10;
            var pr = 0.5; //perfectly incompressible
            var tolerance = 1E-300;
            var ppbis = 0.0;
            // Same guard and formula as in the Ogden Create: a D1 at or below 1E-300 in magnitude
            // leaves pr at 0.5.
            if (Math.Abs(D1) > tolerance)
            {
                ppbis = 2.0 / D1;
                pr = (3.0 * ppbis - 2.0 * lambda) / (2.0 * (3.0 * ppbis + lambda));
            }
            mat.pr = pr;

            return mat;
        }

        /// <summary>
        /// Builds a new single-entry list on each call, unlike the shared list that MatOgdenRubber
        /// returns.
        /// </summary>
        public override List<string> Names { get { return new List<string> { "*MAT_HYPERELASTIC_RUBBER2" }; } }
    }

    /// <summary>
    /// Does not override IsCompletelyDefinedBy, so its completeness rule is the one inherited from
    /// MatHyperElasticRubber, while Create reads C01, C10 and D1 unconditionally.
    /// </summary>
    public class MatHyperElasticRubber3 : MatHyperElasticRubber
    {
        public override string DeviatoriqueBehavior { get { return "Polynomial"; } }

        /// <summary>
        /// Computes pr before reading the higher-order constants, which does not affect the result
        /// because lambda uses only C01 and C10. C11, C20 and C02 are read for 2nd and 3rd order,
        /// and C30 only for 3rd order.
        /// </summary>
        public override IMaterialKeyWord Create(IMaterial material)
        {
            var mat = new MatHyperElasticRubber
            {
                ro = material.GetDensity()
            };
            mat.C01 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC01)[0];
            mat.C10 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10)[0];
            var D1 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.IncompressibilityParameterD1)[0];
            var C01 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC01)[0];
            var C10 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10)[0];
            // The shear term is 2 * (C01 + C10). Example: C01 = 0.2 and C10 = 0.3 give lambda = 1;
            // with D1 = 0.01, ppbis = 200 and pr = 598 / 1206 ≈ 0.4959.
            var lambda = 2 * (C01 + C10);
            var pr = 0.5; //perfectly incompressible
            var tolerance = 1E-300;
            var ppbis = 0.0;
            if (Math.Abs(D1) > tolerance)
            {
                ppbis = 2.0 / D1;
                pr = (3.0 * ppbis - 2.0 * lambda) / (2.0 * (3.0 * ppbis + lambda));
            }
            mat.pr = pr;
            if (material.GetHyperElasticity()
                        .DefinitionMethod == "2nd Order"
                || material.GetHyperElasticity()
                           .DefinitionMethod == "3rd Order")
            {
                mat.C11 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC11)[0];
                mat.C20 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC20)[0];
                mat.C02 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC02)[0];
            }
            if (material.GetHyperElasticity()
                        .DefinitionMethod == "3rd Order")
            {
                mat.C30 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC30)[0];
            }
            return mat;
        }
        public override List<string> Names { get { return new List<string> { "*MAT_HYPERELASTIC_RUBBER3" };} }
    }
}
