/*
 * Maps an engineering-data material onto the same keyword card as its sibling, but with the yield
 * behaviour given as a curve. Create copies density, elasticity and the first anisotropic
 * hardening value, then turns the material's "Effective Yield Strength" points into a DefineCurve
 * appended to Curves. SetCurveId then numbers that curve and copies the number into hlcid, so it
 * has to run after Create for hlcid to refer to the curve. The field layout comes from the static
 * Mydef and from GetDefinition2, which match in order and width.
 */
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.KeyWords.Define;
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatTransverselyAnisotropicElasticPlastic2 : global::LSDynaSolverExtension.FEM.Material, IMaterialKeyWord
    {
        readonly List<string> _names = new List<string>()
        {
            "*MAT_TRANSVERSELY_ANISOTROPIC_ELASTIC_PLASTIC2",
        };

        private static readonly List<Tuple<Type, string, int>> Mydef;

        static MatTransverselyAnisotropicElasticPlastic2()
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
        /// <summary>
        /// sigy and Etan are never assigned in this class and stay 0; the yield data go into the
        /// curve instead.
        /// </summary>
        public double sigy { get; set; }
        public double Etan { get; set; }
        public double r { get; set; }
        public long hlcid { get; set; }

        public virtual List<string> Names
        {
            get { return _names; }
        }

        private List<string> _options = new List<string>();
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
            get { return "Multilinear"; }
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

        public bool IsCompletelyDefinedBy(IMaterial material, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api)
        {
            // Checks for the anisotropic hardening value that Create reads at index 0; the yield
            // curve Create reads is not part of this test.
            return material.HasDensityAndElasticity()
                && material.HasPlasticityValues(PlasticityProperties.AnisotropicHardeningParameter);
        }

        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// Returns a new instance; its curve id is then set by calling SetCurveId on that instance.
        /// </summary>
        public virtual IMaterialKeyWord Create(IMaterial material)
        {
            var mm = new MatTransverselyAnisotropicElasticPlastic2()
            {
                ro = material.GetDensity(),
                E = material.E(),
                pr = material.pr(),
                r = material.GetpropertyForPlasticity(PlasticityProperties.AnisotropicHardeningParameter)[0]
            };

            // Each (Item1, Item2) pair becomes one curve point, in the order given. An empty point
            // set still yields a curve with no points, which is added all the same.
            var points = material.GetCurve("Effective Yield Strength");
            var curve = new DefineCurve();
            foreach (var pt in points)
            {
                curve.AddPoint(pt.Item1, pt.Item2);
            }
            // Curves comes from the base class and must already exist on the new instance for this
            // Add to work.
            mm.Curves.Add(curve);
            return mm;
        }

        /// <summary>
        /// Only the first curve is renumbered and only myid is read, e.g. SetCurveId(12, 5) sets
        /// both Curves[0].ID and hlcid to 12. With Curves null or empty, nothing changes and hlcid
        /// stays 0.
        /// </summary>
        public void SetCurveId(int myid, int curveid)
        {
            if (Curves != null && Curves.Count > 0)
            {
                Curves[0].ID = myid;
                hlcid = Curves[0].ID;
            }
        }

        /// <summary>
        /// The getters read values at call time, so hlcid shows the id set by SetCurveId if that
        /// ran first.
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
