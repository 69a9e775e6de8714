/*
 * Represents the *EOS_GRUNEISEN keyword as numeric fields that can be filled from a material
 * record and printed as solver input. Create reads the Gruneisen coefficient and the C1, S1 and
 * quadratic S2 parameters from an IMaterial into a fresh instance, leaving s3, a, e0 and v0 at
 * zero. ToString puts the keyword header in front of the text
 * KeyWordExtensionMethodClass.writeDyna produces for the instance. GetDefinition and
 * GetDefinition2 describe the same ten columns, one by declared type and one by getters that read
 * live values.
 */
using Melmedex.EngineeringData.Material;
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Eos
{
#pragma warning disable 1591
    /// <summary>
    /// EOS EOS_GRUNEISEN
    /// This pressure model is applied to model a solid material like metals as analytical EOS
    /// </summary>
    public class EosGruneisen : FEM.EquationOfState, IEosKeyWord
    {
        /// <summary>
        /// Column layout shared by every instance, giving type, name and character width per field
        /// in output order. The widths add up to 160 (nine fields of 10 plus 70), which fills two
        /// 80-character input lines.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), nameof(ID), 10),
            Tuple.Create(typeof (double), nameof(c), 10),
            Tuple.Create(typeof (double), nameof(s1), 10),
            Tuple.Create(typeof (double), nameof(s2), 10),
            Tuple.Create(typeof (double), nameof(s3), 10),
            Tuple.Create(typeof (double), nameof(gamao), 10),
            Tuple.Create(typeof (double), nameof(a), 10),
            Tuple.Create(typeof (double), nameof(e0), 10),
            Tuple.Create(typeof (double), nameof(v0), 10),
            Tuple.Create(typeof (string),  nameof(unused1), 70)
        };

        #region Implementation of IKeyWordDefinition

        /// <inheritdoc/>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the static list itself rather than a copy, so a caller that edits it changes
            // the layout for all instances.
            return Mydef;
        }
        #endregion

        public long id { get; set; }
        public double c { get; set; }
        public double s1 { get; set; }
        public double s2 { get; set; }
        public double s3 { get; set; }
        public double gamao { get; set; }
        public double a { get; set; }
        public double e0 { get; set; }
        public double v0 { get; set; }
        public string unused1 { get; set; }
        #region Implementation of IKeyWord
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*EOS_GRUNEISEN" };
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
            return "*EOS_GRUNEISEN\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// describes the behaviour of the keyword in 2 Words
        /// </summary>
        public string Behavior
        {
            get { return "Shock EOS"; }
        }
        /// <summary>
        /// Creates an EqOfState object from the material
        /// </summary>
        public IEosKeyWord Create(IMaterial material)
        {
            // The result is a new object; Create works as a factory and reads nothing from the
            // fields of the instance it is called on.
            var eos = new EosGruneisen();
            // Each property is fetched twice, once to test for at least one value and once to take
            // element 0. An empty array leaves the field at its default of 0, and any further
            // elements are ignored.
            if (material.GetEosProperty(EosPropertiesEnum.GruneisenCoefficient).Length > 0) eos.gamao = material.GetEosProperty(EosPropertiesEnum.GruneisenCoefficient)[0];
            if (material.GetEosProperty(EosPropertiesEnum.ParameterC1).Length > 0) eos.c = material.GetEosProperty(EosPropertiesEnum.ParameterC1)[0];
            if (material.GetEosProperty(EosPropertiesEnum.ParameterS1).Length > 0) eos.s1 = material.GetEosProperty(EosPropertiesEnum.ParameterS1)[0];
            if (material.GetEosProperty(EosPropertiesEnum.ParameterQuadraticS2).Length > 0) eos.s2 = material.GetEosProperty(EosPropertiesEnum.ParameterQuadraticS2)[0];
            return eos;

        }
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Builds a new list on each call. Each lambda captures this instance and reads the
            // property when invoked, so a caller holding the list sees values written after it was
            // built. Names and widths mirror Mydef entry for entry.
            return new List<Tuple<Func<object>, string, int>>
        {
            Tuple.Create(new Func<object>(() => ID) , "ID", 10),
            Tuple.Create(new Func<object>(() => c) , "c", 10),
            Tuple.Create(new Func<object>(() => s1) , "s1", 10),
            Tuple.Create(new Func<object>(() => s2) , "s2", 10),
            Tuple.Create(new Func<object>(() => s3) , "s3", 10),
            Tuple.Create(new Func<object>(() => gamao) , "gamao", 10),
            Tuple.Create(new Func<object>(() => a) , "a", 10),
            Tuple.Create(new Func<object>(() => e0) , "e0", 10),
            Tuple.Create(new Func<object>(() => v0) , "v0", 10),
            Tuple.Create(new Func<object>(() => unused1) , "unused1", 70)
        };
        }
    }
#pragma warning restore 1591
}
