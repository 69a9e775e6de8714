/*
 * Builds and describes a rigid material card for the mechanical model. Create copies density,
 * Young's modulus and Poisson's ratio from an engineering material into a new card. The
 * IMaterialKeyWord members report that this material is rigid, needs no equation of state, has no
 * temperature dependence and brings no failure model of its own. Mydef and GetDefinition2 give the
 * card layout and live field getters in the same order, and ToString writes the keyword line
 * followed by the writeDyna output.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;
using Material = LSDynaSolverExtension.FEM.Material;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Rigid material card (*MAT_RIGID): MID, RO, E, PR, N, COUPLE, M, ALIAS, then CMO (1 for constraints in the global system), CON1 (translational) and CON2 (rotational constraints), then the axes A1..V3 left blank.
    /// </summary>
    public class MatRigid : Material, IKeyWord, IMaterialKeyWord
    {
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double ro { get; set; }
        public double E { get; set; }
        public double pr { get; set; }
        public double n { get; set; }
        public double couple { get; set; }
        public double m { get; set; }
        public string alias { get; set; }
        public double cmo { get; set; }
        /// <summary>
        /// CON1 and CON2 are written as integer codes, matching the Int64 entries of the layout.
        /// </summary>
        public long con1 { get; set; }
        public long con2 { get; set; }
        /// <summary>
        /// This blank filler after CON2 brings the second line to 80 columns: 10 + 10 + 10 + 50.
        /// </summary>
        public string unused1 { get; set; }

        private List<string> _options = new List<string>();
        static readonly List<Tuple<Type, string, int>> Mydef;

        static MatRigid()
        {
            // Eleven fields of width 10 plus the 50-wide filler give 160 columns. The first line
            // ends after ALIAS (8 × 10 = 80), and CMO, CON1, CON2 and the filler form the second.
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Double), "ro", 10),
                Tuple.Create(typeof (Double), "E", 10),
                Tuple.Create(typeof (Double), "pr", 10),
                Tuple.Create(typeof (Double), "n", 10),
                Tuple.Create(typeof (Double), "couple", 10),
                Tuple.Create(typeof (Double), "m", 10),
                Tuple.Create(typeof (string), "alias", 10),
                Tuple.Create(typeof (Double), "cmo", 10),
                Tuple.Create(typeof (Int64), "con1", 10),
                Tuple.Create(typeof (Int64), "con2", 10),
                Tuple.Create(typeof (string), "unused1", 50)
            };
        }

        private readonly List<string> _names = new List<string> { "*MAT_RIGID" };
        public List<string> Names
        {
            get { return _names; }
        }

        public override string ToString()
        {
            return "*MAT_RIGID" + "\n" + this.writeDyna();
        }

        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// These answers are fixed for this card type and do not depend on any field value of the
        /// instance.
        /// </summary>
        public string DeviatoriqueBehavior => "Rigid";

        public string StrengthModel => "";

        public string PlasticityMethod => "";

        public string FailureModel => "";

        public bool HasTemperatureDependency => false;

        public bool NeedEos => false;

        public bool HasOwnFailureModel => false;

        /// <summary>
        /// The result depends only on material.HasDensityAndElasticity(). Create reads density, E
        /// and pr from the same material.
        /// </summary>
        public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
        {
            return material.HasDensityAndElasticity();
        }

        public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
        {
            // Any body type and material is accepted.
            return true;
        }

        /// <summary>
        /// No curve is referenced by this card.
        /// </summary>
        public void SetCurveId(int id, int curveid)
        {
        }

        /// <summary>
        /// Density, Young's modulus and Poisson's ratio from the material; the constraints (CMO, CON1, CON2) are
        /// set by the caller.
        /// </summary>
        public IMaterialKeyWord Create(IMaterial material)
        {
            // Only these three fields are filled. ID is not assigned here, the other doubles and
            // the long constraint codes keep 0, and ALIAS stays null.
            return new MatRigid()
            {
                ro = material.GetDensity(),
                E = material.E(),
                pr = material.pr()
            };
        }

        /// <summary>
        /// Same field order and widths as Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The getters capture this instance, so values are read at write time. Moving an entry
            // here without the same move in Mydef would pair a value with the wrong field name and
            // width.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(  ()=> ID), "ID", 10),
                Tuple.Create(new Func<object>(  ()=> ro), "ro", 10),
                Tuple.Create(new Func<object>(  ()=> E), "E", 10),
                Tuple.Create(new Func<object>(  ()=> pr), "pr", 10),
                Tuple.Create(new Func<object>(  ()=> n), "n", 10),
                Tuple.Create(new Func<object>(  ()=> couple), "couple", 10),
                Tuple.Create(new Func<object>(  ()=> m), "m", 10),
                Tuple.Create(new Func<object>(  ()=> alias), "alias", 10),
                Tuple.Create(new Func<object>(  ()=> cmo), "cmo", 10),
                Tuple.Create(new Func<object>(  ()=> con1), "con1", 10),
                Tuple.Create(new Func<object>(  ()=> con2), "con2", 10),
                Tuple.Create(new Func<object>(  ()=> unused1), "unused1", 50)
            };
        }
    }
}
