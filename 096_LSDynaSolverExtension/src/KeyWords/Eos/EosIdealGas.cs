/*
 * Holds the eleven fields of an ideal-gas EOS record and derives linear-polynomial EOS
 * coefficients from a material. Create reads the adiabatic exponent and the specific internal
 * energy from an IMaterial and returns a new EosLinearPolynomial with c4, c5 and E0 set from them.
 * ToString writes a keyword header line followed by writeDyna output. GetDefinition and
 * GetDefinition2 give the column layout by type and by live getter.
 */
using Melmedex.EngineeringData.Material;
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Eos
{
#pragma warning disable 1591
    /// <summary>
    /// Defines an Ideal Gas EOS
    /// </summary>
    public class EosIdealGas : FEM.EquationOfState, IEosKeyWord
    {
        public long id { get; set; }
        public double c0 { get; set; }
        public double c1 { get; set; }
        public double c2 { get; set; }
        public double c3 { get; set; }
        public double c4 { get; set; }
        public double c5 { get; set; }
        public double c6 { get; set; }
        public double E0 { get; set; }
        public double V0 { get; set; }
        public string unused1 { get; set; }

        /// <summary>
        /// Ten fields of width 10 plus a 60-wide string pad make 160 characters, two 80-character
        /// input lines. Although declared after the properties, each nameof entry is bound to a
        /// member name at compile time.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), nameof(ID), 10),
            Tuple.Create(typeof (double), nameof(c0), 10),
            Tuple.Create(typeof (double), nameof(c1), 10),
            Tuple.Create(typeof (double), nameof(c2), 10),
            Tuple.Create(typeof (double), nameof(c3), 10),
            Tuple.Create(typeof (double), nameof(c4), 10),
            Tuple.Create(typeof (double), nameof(c5), 10),
            Tuple.Create(typeof (double), nameof(c6), 10),
            Tuple.Create(typeof (double), nameof(E0), 10),
            Tuple.Create(typeof (double), nameof(V0), 10),
            Tuple.Create(typeof (string),  nameof(unused1), 60)
        };

        #region Implementation of IKeyWordDefinition
        /// <summary>
        /// GetDefinition
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // The same static list is returned on every call and is shared across instances.
            return Mydef;
        }
        #endregion

        #region Implementation of IKeyWord
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*EOS_IDEAL_GAS" };
        public List<string> Names {
            get { return _names; }
        }
        public List<string> Options {
            get { return _options; }
            set { _options = value; }
        }
        public string Behavior
        {
            get { return "Ideal Gas EOS"; }
        }
        #endregion
        /// <summary>
        /// Creates an EqOfState object from the material
        /// </summary>
        public IEosKeyWord Create(IMaterial material)
        {
            var eos = new EosLinearPolynomial();
            if (material.GetEosProperty(EosPropertiesEnum.AdiabaticExponent).Length > 0)
            {
                // Sets c4 to gamma minus 1; for a gas with gamma 1.4 this gives 0.4. Only element
                // 0 of the property array is used.
                eos.c4 = material.GetEosProperty(EosPropertiesEnum.AdiabaticExponent)[0] - 1;
                // With c5 equal to c4, both energy coefficients carry the same gamma minus 1
                // value.
                eos.c5 = eos.c4;
            }

            if (material.GetEosProperty(EosPropertiesEnum.SpecificInternalEnergy).Length > 0)
            {
                // Density is read only when an energy value exists; multiplying by it turns energy
                // per unit mass into energy per unit volume.
                var rho = material.GetDensity();
                // Example: a specific internal energy of 2.5e5 times a density of 1.2 gives E0 =
                // 3.0e5. Without an energy value E0 is not assigned here.
                eos.E0 = material.GetEosProperty(EosPropertiesEnum.SpecificInternalEnergy)[0] * rho;
            }
            return eos;

        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return "*EOS_LINEAR_POLYNOMIAL\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A fresh list on each call, whose lambdas read this instance's properties at the
            // moment they run; order and widths match Mydef.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => ID) , "ID", 10),
                Tuple.Create(new Func<object>(() => c0) , "c0", 10),
                Tuple.Create(new Func<object>(() => c1) , "c1", 10),
                Tuple.Create(new Func<object>(() => c2) , "c2", 10),
                Tuple.Create(new Func<object>(() => c3) , "c3", 10),
                Tuple.Create(new Func<object>(() => c4) , "c4", 10),
                Tuple.Create(new Func<object>(() => c5) , "c5", 10),
                Tuple.Create(new Func<object>(() => c6) , "c6", 10),
                Tuple.Create(new Func<object>(() => E0) , "E0", 10),
                Tuple.Create(new Func<object>(() => V0) , "V0", 10),
                Tuple.Create(new Func<object>(() => unused1) , "unused1", 60)
            };
        }
    }
#pragma warning restore 1591
}
