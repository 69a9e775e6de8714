/*
 * Models the *MAT_LOW_DENSITY_FOAM keyword and builds it from an engineering-data material.
 * IsCompletelyDefinedBy confirms that density, elasticity and five foam properties are present.
 * Create then returns a new instance holding those values plus a DefineCurve copied from the
 * material's Nominal Stress foam curve. SetCurveId fills in the load-curve id later: it numbers
 * the first attached curve and copies that number into lcid, so it only has an effect after Create
 * has attached a curve. GetDefinition2 supplies names, widths and live getters, and ToString puts
 * the keyword line before writeDyna's output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LSDynaSolverExtension;
using LSDynaSolverExtension.FEM;
using Melmedex.EngineeringData.Material;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using LSDynaSolverExtension.KeyWords.Define;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatLowDensityFoam : Material, IMaterialKeyWord
    {
        private readonly List<string> _names = new List<string> { "*MAT_LOW_DENSITY_FOAM" };
        private List<string> _options = new List<string>();
        private static readonly List<Tuple<Type, string, int>> Mydef;
        
        public double ro { get; set; }
        public double E { get; set; }
        /// <summary>
        /// lcid is still 0 after Create. SetCurveId sets it to the id given to the first curve.
        /// </summary>
        public long lcid { get; set; }
        public double tc { get; set; }
        public double hu { get; set; }
        public double beta { get; set; }
        public double damp { get; set; }
        public double shape { get; set; }
        public double fail { get; set; }
        public double bvflag { get; set; }
        public double ed { get; set; }
        public double beta1 { get; set; }
        public double kcon { get; set; }
        public double ref1 { get; set; }
        public string unused1 { get; set; }
 
        public override string ToString()
        {
            return "*MAT_LOW_DENSITY_FOAM\n" + this.writeDyna();
        }

        public List<string> Names
        {
            get { return _names; }
        }


        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
 
        /// <summary>
        /// Sixteen 10-wide entries form two 80-character runs, with unused1 filling the final slot.
        /// Each lambda reads the current property value when invoked, not when the list is built.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=>ID, "ID", 10),
                Tuple.Create<Func<object>, string, int>(()=>ro, "ro", 10),
                Tuple.Create<Func<object>, string, int>(()=>E, "E", 10),
                Tuple.Create<Func<object>, string, int>(()=>lcid, "lcid", 10),
                Tuple.Create<Func<object>, string, int>(()=>tc, "tc", 10),
                Tuple.Create<Func<object>, string, int>(()=>hu, "hu", 10),
                Tuple.Create<Func<object>, string, int>(()=>beta, "beta", 10),
                Tuple.Create<Func<object>, string, int>(()=>damp, "damp", 10),
                Tuple.Create<Func<object>, string, int>(()=>shape, "shape", 10),
                Tuple.Create<Func<object>, string, int>(()=>fail, "fail", 10),
                Tuple.Create<Func<object>, string, int>(()=>bvflag, "bvflag", 10),
                Tuple.Create<Func<object>, string, int>(()=>ed, "ed", 10),
                Tuple.Create<Func<object>, string, int>(()=>beta1, "beta1", 10),
                Tuple.Create<Func<object>, string, int>(()=>kcon, "kcon", 10),
                Tuple.Create<Func<object>, string, int>(()=>ref1, "ref1", 10),
                Tuple.Create<Func<object>, string, int>(()=>unused1, "unused1", 10),

            };
        }
        #region IKeyWordMaterial

        public string DeviatoriqueBehavior
        {
            get { return "Low Density Foam"; }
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
        #region IMaterialDefinitionChecker

        /// <summary>
        /// Density, elasticity and the five foam properties that Create reads are required.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            // Each foam property must have at least one value, because Create reads element [0] of
            // each without checking.
            return material.HasDensityAndElasticity()
                && material.GetpropertyForFoam(FoamPropertiesEnum.MaximumTensileStress).Any()
                && material.GetpropertyForFoam(FoamPropertiesEnum.CreepDecayConstant).Any()
                && material.GetpropertyForFoam(FoamPropertiesEnum.HystereticUnloadingFactor).Any()
                && material.GetpropertyForFoam(FoamPropertiesEnum.ShapeFactor).Any()
                && material.GetpropertyForFoam(FoamPropertiesEnum.StiffnessCoefficient).Any();
        }

        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        #endregion
        /// <summary>
        /// Acts only when Curves holds at least one entry. The first curve takes id, and lcid is
        /// then read back from it, so the two always agree. For example, id 7 sets both
        /// Curves[0].ID and lcid to 7. Later curves are not touched, and with no curves lcid keeps
        /// its previous value.
        /// </summary>
        public void SetCurveId(int id, int curveid)
        {
            if (Curves != null && Curves.Count > 0)
            {

                Curves[0].ID = id;
                lcid = Curves[0].ID;
            }
        }
        #region IMaterialBuilder



        public IMaterialKeyWord Create(IMaterial material)
        {
            // Density and Young's modulus come from the material's general properties. The foam
            // values map as MaximumTensileStress to tc, CreepDecayConstant to beta,
            // HystereticUnloadingFactor to hu, ShapeFactor to shape and StiffnessCoefficient to
            // kcon. damp, fail, bvflag, ed, beta1, kcon's neighbour ref1 and unused1 stay at their
            // defaults.
            MatLowDensityFoam r = new MatLowDensityFoam { ro = material.GetDensity(), E = material.E(), tc = material.GetpropertyForFoam(FoamPropertiesEnum.MaximumTensileStress)[0], beta = material.GetpropertyForFoam(FoamPropertiesEnum.CreepDecayConstant)[0], hu = material.GetpropertyForFoam(FoamPropertiesEnum.HystereticUnloadingFactor)[0], shape = material.GetpropertyForFoam(FoamPropertiesEnum.ShapeFactor)[0], kcon = material.GetpropertyForFoam(FoamPropertiesEnum.StiffnessCoefficient)[0] };
            // Points are added in the order the material returns them, with Item1 and Item2 passed
            // to AddPoint in that order. An empty point set still yields a curve, with no points,
            // that is attached to the result.
            var pts = material.GetFoamCurve("Nominal Stress");
            DefineCurve curve = new DefineCurve();
            foreach (var item in pts)
            {
                curve.AddPoint(item.Item1, item.Item2);
            }
            // The curve is attached here but not numbered, so lcid stays 0 until SetCurveId runs
            // on the returned instance.
            r.Curves.Add(curve);
            return r;
        }
        #endregion
    }
}
