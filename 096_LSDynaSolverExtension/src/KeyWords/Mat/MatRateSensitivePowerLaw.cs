/*
 * Maps an engineering-data material with rate-sensitive power-law plasticity onto the matching
 * material keyword. IsCompletelyDefinedBy confirms density, elasticity and four plasticity
 * constants are present. Create then copies them together with density, modulus and Poisson's
 * ratio, and sets vp from a strain-rate qualifier. Output follows the shared layout pattern: a
 * static type/name/width list, a per-instance getter list in the same order, and ToString
 * prefixing the keyword name to writeDyna.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords.Define;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatRateSensitivePowerLaw : Material, IMaterialKeyWord
    {
        #region overwrite dans la classe mere

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double ro { get; set; }
        public double E { get; set; }
        public double pr { get; set; }
        public double k { get; set; }
        public double m { get; set; }
        public double n { get; set; }
        public double e0 { get; set; }
        public double vp { get; set; }
        /// <summary>
        /// eps0 is not set by Create, so it is written as 0 unless assigned elsewhere.
        /// </summary>
        public double eps0 { get; set; }
        public string unused1 { get; set; }
        #endregion

        private List<string> _options = new List<string>();
        static readonly List<Tuple<Type, string, int>> Mydef;

        static MatRateSensitivePowerLaw()
        {
            // Eleven entries whose widths total 160; order and widths must match GetDefinition2
            // entry for entry.
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Double), "ro", 10),
                Tuple.Create(typeof (Double), "E", 10),
                Tuple.Create(typeof (Double), "pr", 10),
                Tuple.Create(typeof (Double), "k", 10),
                Tuple.Create(typeof (Double), "m", 10),
                Tuple.Create(typeof (Double), "n", 10),
                Tuple.Create(typeof (Double), "e0", 10),
                Tuple.Create(typeof (Double), "vp", 10),
                Tuple.Create(typeof (Double), "eps0", 10),
                Tuple.Create(typeof (string), "unused1", 60)
            };
        }
        private readonly List<string> _names = new List<string> { "*MAT_RATE_SENSITIVE_POWERLAW_PLASTICITY" };
        public List<string> Names
        {
            get { return _names; }
        }
        /// <summary>
        /// Each instance starts with its own DefineCurve; nothing in this class assigns it another
        /// value.
        /// </summary>
        private Curve _strainRateCurve = new DefineCurve();
        public Curve StrainRateCurve { get { return _strainRateCurve; } set { } }
        public List<string> Options { get { return _options; } set { _options = value; } }

        public override string ToString()
        {
            return "*MAT_RATE_SENSITIVE_POWERLAW_PLASTICITY" + "\n" + this.writeDyna();

        }

        /// <summary>
        /// The four descriptive strings are fixed constants for this keyword, not read from the
        /// material.
        /// </summary>
        public string DeviatoriqueBehavior
        {
            get { return "Isotropic"; }
        }

        public string StrengthModel
        {
            get { return "Power Law Hardening"; }
        }

        public string PlasticityMethod
        {
            get { return "Rate Sensitive"; }
        }

        public string FailureModel
        {
            get { return ""; }
        }

        /// <summary>
        /// These three flags are constant false for this keyword and do not depend on the material.
        /// </summary>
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

        public bool IsCompletelyDefinedBy(IMaterial material, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api)
        {
            // The four plasticity properties that Create reads are checked too.
            return material.HasDensityAndElasticity()
                && material.HasPlasticityValues(PlasticityProperties.HardeningConstantK,
                    PlasticityProperties.ReferenceStrainRate, PlasticityProperties.StrainRateConstantN,
                    PlasticityProperties.HardeningExponentM);
        }

        /// <summary>
        /// Returns true for every body type without inspecting the arguments.
        /// </summary>
        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// Returns a new instance. Each [0] takes the first value of a plasticity property list,
        /// and IsCompletelyDefinedBy checks that the four lists are present.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            var mat = new MatRateSensitivePowerLaw
            {
                ro = material.GetDensity(),
                E = material.E(),
                pr = material.pr(),
                k = material.GetpropertyForPlasticity(PlasticityProperties.HardeningConstantK)[0],
                e0 = material.GetpropertyForPlasticity(PlasticityProperties.ReferenceStrainRate)[0],
                n = material.GetpropertyForPlasticity(PlasticityProperties.StrainRateConstantN)[0],
                m = material.GetpropertyForPlasticity(PlasticityProperties.HardeningExponentM)[0]
            };
            // Only the exact qualifier text "Viscoplastic" sets vp to 1.0. Any other result,
            // including a null one, leaves vp at 0.
            var qual = material.GetqualifierForPlasticity("Strain Rate Correction");
            if (qual == "Viscoplastic")
                mat.vp = 1.0;
            return mat;
        }

        /// <summary>
        /// Has an empty body, so the curve id is not stored and StrainRateCurve is left unchanged.
        /// </summary>
        public void SetCurveId(int myid, int curveid)
        {}

        /// <summary>
        /// The getters read the current properties at output time, so a vp or eps0 set after Create
        /// is what gets written.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => ID), "ID", 10),
                Tuple.Create(new Func<object>(() => ro), "ro", 10),
                Tuple.Create(new Func<object>(() => E), "E", 10),
                Tuple.Create(new Func<object>(() => pr), "pr", 10),
                Tuple.Create(new Func<object>(() => k), "k", 10),
                Tuple.Create(new Func<object>(() => m), "m", 10),
                Tuple.Create(new Func<object>(() => n), "n", 10),
                Tuple.Create(new Func<object>(() => e0), "e0", 10),
                Tuple.Create(new Func<object>(() => vp), "vp", 10),
                Tuple.Create(new Func<object>(() => eps0), "eps0", 10),
                Tuple.Create(new Func<object>(() => unused1), "unused1", 60)
            };
        }
    }
}
