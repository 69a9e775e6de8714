/*
 * Describes the isotropic thermal material card over two fixed-width lines and can build one from
 * an engineering-data material. The static table and GetDefinition2 list the same ten fields. ID,
 * tro, tgrlc, tgmult, tlat, hlat and a 20-wide filler make up the first 80 columns (6 × 10 + 20).
 * hc, tc and a 60-wide filler make up the next 80 (10 + 10 + 60). Create fills only density,
 * specific heat and conductivity, and every other field keeps its default.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;
using Material = LSDynaSolverExtension.FEM.Material;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Isotropic thermal material card (*MAT_THERMAL_ISOTROPIC): TMID, TRO, TGRLC, TGMULT, TLAT, HLAT, then HC (specific heat) and TC (thermal conductivity).
    /// </summary>
    public class MatThermalIsotropic : Material, IKeyWord, IThermalMaterialKeyWord
    {
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double tro { get; set; }
        public double tgrlc { get; set; }
        public double tgmult { get; set; }
        public double tlat { get; set; }
        public double hlat { get; set; }
        public string unused1 { get; set; }
        public double hc { get; set; }
        public double tc { get; set; }
        public string unused2 { get; set; }

        private List<string> _options = new List<string>();
        /// <summary>
        /// Shared by every instance; unused1 pads the first 80 columns, so hc and tc begin the
        /// second line only while that filler stays 20 wide.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef;

        static MatThermalIsotropic()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Double), "tro", 10),
                Tuple.Create(typeof (Double), "tgrlc", 10),
                Tuple.Create(typeof (Double), "tgmult", 10),
                Tuple.Create(typeof (Double), "tlat", 10),
                Tuple.Create(typeof (Double), "hlat", 10),
                Tuple.Create(typeof (string), "unused1", 20),
                Tuple.Create(typeof (Double), "hc", 10),
                Tuple.Create(typeof (Double), "tc", 10),
                Tuple.Create(typeof (string), "unused2", 60)
            };
        }

        private readonly List<string> _names = new List<string> { "*MAT_THERMAL_ISOTROPIC" };
        public List<string> Names
        {
            get { return _names; }
        }

        public override string ToString()
        {
            return "*MAT_THERMAL_ISOTROPIC" + "\n" + this.writeDyna();
        }

        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// Fixed answers for IThermalMaterialKeyWord: the card is isotropic and carries no
        /// temperature-dependent data.
        /// </summary>
        public string DeviatoriqueBehavior => "Isotropic";

        public bool HasTemperatureDependency => false;

        /// <summary>
        /// No curve is referenced by this card.
        /// </summary>
        public void SetCurveId(int id)
        {
        }

        /// <summary>
        /// Density, specific heat and thermal conductivity from the material.
        /// </summary>
        public IThermalMaterialKeyWord Create(IMaterial material)
        {
            // Returns a new instance rather than filling this one, and ID is not assigned here.
            // Only element [0] of each thermal property is taken, so for a material with several
            // entries the first one is used; for example, a heat capacity list of [0.5, 0.6] gives
            // hc = 0.5.
            return new MatThermalIsotropic()
            {
                tro = material.GetDensity(),
                hc = material.GetThermalProperty(ThermalProperties.HeatCapacity)[0],
                tc = material.GetThermalProperty(ThermalProperties.ThermalConductivity)[0]
            };
        }

        /// <summary>
        /// Same field order and widths as Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Each delegate reads its property when invoked, so values set after this call still
            // appear through the returned list.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(  ()=> ID), "ID", 10),
                Tuple.Create(new Func<object>(  ()=> tro), "tro", 10),
                Tuple.Create(new Func<object>(  ()=> tgrlc), "tgrlc", 10),
                Tuple.Create(new Func<object>(  ()=> tgmult), "tgmult", 10),
                Tuple.Create(new Func<object>(  ()=> tlat), "tlat", 10),
                Tuple.Create(new Func<object>(  ()=> hlat), "hlat", 10),
                Tuple.Create(new Func<object>(  ()=> unused1), "unused1", 20),
                Tuple.Create(new Func<object>(  ()=> hc), "hc", 10),
                Tuple.Create(new Func<object>(  ()=> tc), "tc", 10),
                Tuple.Create(new Func<object>(  ()=> unused2), "unused2", 60)
            };
        }
    }
}
