/*
 * Turns an engineering-data hyperelastic material into the hyperelastic rubber keyword.
 * IsCompletelyDefinedBy checks that density and the C01, C10 and D1 constants exist. Create then
 * copies density and the Mooney-Rivlin constants and derives Poisson's ratio from D1 and C01 +
 * C10. DefinitionMethod decides which higher-order constants are read. Output uses the same layout
 * pair as the other keyword classes: a static type list, a getter list in the same order, and
 * ToString prefixing the keyword name to writeDyna.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatHyperElasticRubber : Material, IMaterialKeyWord
    {
        #region overwrite dans la classe mere
        
        public double ro { get; set; }
        public double pr { get; set; }
        /// <summary>
        /// N, Nv, G, sigf and Ref are never assigned in this class, so they are written with their
        /// default value of 0 unless a caller sets them.
        /// </summary>
        public Int64 N { get; set; }
        public Int64 Nv { get; set; }
        public double G { get; set; }
        public double sigf { get; set; }
        public double Ref { get; set; }
        public double C10 { get; set; }
        public double C01 { get; set; }
        public double C11 { get; set; }
        public double C20 { get; set; }
        public double C02 { get; set; }
        public double C30 { get; set; }
        public string unused1 { get; set; }

        /// <summary>
        /// Virtual, unlike the other descriptive flags below, so a derived keyword can report a
        /// different behaviour name.
        /// </summary>
        public virtual string DeviatoriqueBehavior
        {
            get { return "Mooney-Rivlin"; }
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

        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            return true;
        }

        /// <summary>
        /// Has an empty body, so this keyword never stores a curve id.
        /// </summary>
        public void SetCurveId(int myid, int curveid)
        {
            // N.A.
        }
        public virtual bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            // Density is required, and so are C01, C10 and D1, which Create reads.
            return material.HasDensity()
                && material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC01).Any()
                && material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10).Any()
                && material.GetpropertyForHyperElasticity(HyperElasticityProperties.IncompressibilityParameterD1).Any();
        }

        /// <summary>
        /// Returns a new instance and leaves this one unchanged. Each [0] takes the first value of
        /// a property list; only C01, C10 and D1 are covered by IsCompletelyDefinedBy.
        /// </summary>
        public virtual IMaterialKeyWord Create(IMaterial material)
        {
            var mat = new MatHyperElasticRubber
                               {
                                   ro = material.GetDensity(),
                                   C01 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC01)[0],
                                   C10 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10)[0]
                               };
                
            // C01 and C10 are read again as locals so the Poisson's ratio formula does not depend
            // on the object being built.
            var mitD1 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.IncompressibilityParameterD1)[0];
            var c01 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC01)[0];
            var c10 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC10)[0];
            // a is twice the sum of the two constants; for C01 = 0.1 and C10 = 0.4 it is 1.0.
            var a = 2.0*(c01 + c10);           
            // 0.5 is kept when D1 is zero or negligibly small, which corresponds to a fully
            // incompressible material.
            var pr = 0.5;
            double small = 1e-300;
            // The guard keeps 2.0/mitD1 from dividing by zero or overflowing. A negative D1 also
            // passes, because the absolute value is tested.
            if (Math.Abs(mitD1) > small)
            {
                var k = 2.0/mitD1;
                // k is the bulk term from D1. With D1 = 0.02 we get k = 100, and with a = 1.0, pr
                // = (300 - 2) / (2 * 301) ≈ 0.495.
                pr = (3.0*k - 2.0*a)/(2.0*(3.0*k + a));
            }
            mat.pr = pr;
            // Every method except "2 Parameter" reads C11, including names not tested below; under
            // "2 Parameter" C11 keeps its default of 0.
            if (material.GetHyperElasticity().DefinitionMethod != "2 Parameter")
            {
                mat.C11 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC11)[0];
            }
            // C20 and C02 are only read for the five- and nine-parameter forms; "9 Parameter" also
            // gets C30 in the next step.
            if (material.GetHyperElasticity().DefinitionMethod == "5 Parameter" ||
                material.GetHyperElasticity().DefinitionMethod == "9 Parameter")
            {
                mat.C20 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC20)[0];
                mat.C02 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC02)[0];
            }
            if (material.GetHyperElasticity().DefinitionMethod == "9 Parameter")
            {
                mat.C30 = material.GetpropertyForHyperElasticity(HyperElasticityProperties.MaterialConstantC30)[0];
            }
            return mat;
        }
        #endregion

        #region private property
        /// <summary>
        /// Fifteen entries whose widths total 160, in the same order as GetDefinition2; a field
        /// added to one list has to be added to the other at the same position.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef;
        static MatHyperElasticRubber()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Double), "ro", 10),
                Tuple.Create(typeof (Double), "pr", 10),
                Tuple.Create(typeof (Int64), "N", 10),
                Tuple.Create(typeof (Int64), "Nv", 10),
                Tuple.Create(typeof (Double), "G", 10),
                Tuple.Create(typeof (Double), "sigf", 10),
                Tuple.Create(typeof (Double), "Ref", 10),
                Tuple.Create(typeof (Double), "C10", 10),
                Tuple.Create(typeof (Double), "C01", 10),
                Tuple.Create(typeof (Double), "C11", 10),
                Tuple.Create(typeof (Double), "C20", 10),
                Tuple.Create(typeof (Double), "C02", 10),
                Tuple.Create(typeof (Double), "C30", 10),
                Tuple.Create(typeof (string), "unused1", 20)
            };
        }
        private List<string> _options = new List<string>();
        /// <summary>
        /// Holds the one keyword name; Names returns this list itself, so a caller that edits it
        /// changes it for this instance.
        /// </summary>
        private readonly List<string> _names = new List<string> { "*MAT_HYPERELASTIC_RUBBER" };
        #endregion

        #region methods
        public List<Tuple<Type,string,int>> GetDefinition()
        {
            return Mydef;
        }

        public virtual List<string> Names
        {
            get { return _names; }
        }

        #endregion
        
        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// The keyword name is written literally here rather than taken from Names, so an override
        /// of Names does not change this header.
        /// </summary>
        public override string ToString()
        {
            return "*MAT_HYPERELASTIC_RUBBER" + "\n" + this.writeDyna();
        }
        /// <summary>
        /// The getters capture this instance, so values assigned after Create, such as N or G, are
        /// read at output time.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(()=> ID), "ID", 10),
                Tuple.Create(new Func<object>(()=> ro), "ro", 10),
                Tuple.Create(new Func<object>(()=> pr), "pr", 10),
                Tuple.Create(new Func<object>(()=> N), "N", 10),
                Tuple.Create(new Func<object>(()=> Nv), "Nv", 10),
                Tuple.Create(new Func<object>(()=> G), "G", 10),
                Tuple.Create(new Func<object>(()=> sigf), "sigf", 10),
                Tuple.Create(new Func<object>(()=> Ref), "Ref", 10),
                Tuple.Create(new Func<object>(()=> C10), "C10", 10),
                Tuple.Create(new Func<object>(()=> C01), "C01", 10),
                Tuple.Create(new Func<object>(()=> C11), "C11", 10),
                Tuple.Create(new Func<object>(()=> C20), "C20", 10),
                Tuple.Create(new Func<object>(()=> C02), "C02", 10),
                Tuple.Create(new Func<object>(()=> C30), "C30", 10),
                Tuple.Create(new Func<object>(()=> unused1), "unused1", 20)

            };
        }

    }
}
