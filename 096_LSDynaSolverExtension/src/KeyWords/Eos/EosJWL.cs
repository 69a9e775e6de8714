/*
 * Represents the *EOS_JWL keyword, whose eight fields fit one 80-character line. Create copies the
 * A, B, R1, R2 and omega parameters of an IMaterial into a new instance, each only when the
 * material supplies at least one value, and does not assign Eo or Vo. ToString prints the keyword
 * name line and then the writeDyna text for the instance. GetDefinition and GetDefinition2 list
 * the same columns by type and by value getter.
 */
using Melmedex.EngineeringData.Material;
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Eos
{
#pragma warning disable 1591
    /// <summary>
    /// EOS_EOS_JWL
    /// This pressure model is applied to model a Jones-Wilkins-Lee EOS for typical explosives
    /// </summary>
    public class EosJwl : FEM.EquationOfState, IEosKeyWord
    {
        /// <summary>
        /// Eight columns of width 10 total exactly 80 characters, so unlike the other EOS records
        /// here there is no padding string entry.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), nameof(ID), 10),
            Tuple.Create(typeof (double), nameof(A), 10),
            Tuple.Create(typeof (double), nameof(B), 10),
            Tuple.Create(typeof (double), nameof(R1), 10),
            Tuple.Create(typeof (double), nameof(R2), 10),
            Tuple.Create(typeof (double), nameof(omeg), 10),
            Tuple.Create(typeof (double), nameof(Eo), 10),
            Tuple.Create(typeof (double), nameof(Vo), 10),
        };

        #region Implementation of IKeyWordDefinition

        /// <inheritdoc/>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Shared static list; edits made by a caller reach every instance.
            return Mydef;
        }
        #endregion

        public double A { get; set; }
        public double B { get; set; }
        public double R1 { get; set; }
        public double R2 { get; set; }
        public double omeg { get; set; }
        public double Eo { get; set; }
        public double Vo { get; set; }

        #region Implementation of IKeyWord
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*EOS_JWL" };
        public List<string> Names {
            get { return _names; }
        }

        public List<string> Options {
            get { return _options; }
            set { _options = value; }
        }
        #endregion
        public override string ToString()
        {
            return "*EOS_JWL\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// describes the behaviour of the keyword in 2 Words
        /// </summary>
        public string Behavior
        {
            get { return "Explosive JWL"; }
        }
        /// <summary>
        /// Creates an EqOfState object from the material
        /// </summary>
        public IEosKeyWord Create(IMaterial material)
        {
            // Built fresh rather than copied from this object, so the values this instance holds
            // play no part in the result.
            var eos = new EosJwl();
            // A material whose parameter array is empty leaves the matching field at 0; when
            // several values exist only the first is taken.
            if (material.GetEosProperty(EosPropertiesEnum.ParameterA).Length > 0) eos.A = material.GetEosProperty(EosPropertiesEnum.ParameterA)[0];
            if (material.GetEosProperty(EosPropertiesEnum.ParameterB).Length > 0) eos.B = material.GetEosProperty(EosPropertiesEnum.ParameterB)[0];
            if (material.GetEosProperty(EosPropertiesEnum.ParameterR1).Length > 0) eos.R1 = material.GetEosProperty(EosPropertiesEnum.ParameterR1)[0];
            if (material.GetEosProperty(EosPropertiesEnum.ParameterR2).Length > 0) eos.R2 = material.GetEosProperty(EosPropertiesEnum.ParameterR2)[0];
            if (material.GetEosProperty(EosPropertiesEnum.ParameterW).Length > 0) eos.omeg = material.GetEosProperty(EosPropertiesEnum.ParameterW)[0];
            return eos;

        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Each call makes a new list of closures over this instance, so the getters return
            // current values rather than those at creation. The sequence and widths follow Mydef.
            return new List<Tuple<Func<object>, string, int>>
        {
            Tuple.Create(new Func<object>(() => ID) , "ID", 10),
            Tuple.Create(new Func<object>(() => A) , "A", 10),
            Tuple.Create(new Func<object>(() => B) , "B", 10),
            Tuple.Create(new Func<object>(() => R1) , "R1", 10),
            Tuple.Create(new Func<object>(() => R2) , "R2", 10),
            Tuple.Create(new Func<object>(() => omeg) , "omeg", 10),
            Tuple.Create(new Func<object>(() => Eo) , "Eo", 10),
            Tuple.Create(new Func<object>(() => Vo) , "Vo", 10)
        };
        }
    }
#pragma warning restore 1591
}
