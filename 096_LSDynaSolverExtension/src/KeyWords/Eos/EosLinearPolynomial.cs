/*
 * Builds the *EOS_LINEAR_POLYNOMIAL keyword record, either filled by hand through its properties
 * or created from a material's EOS parameters through Create. The layout has ID and seven c
 * coefficients at 10 columns each, then E0, V0 and a 60-column filler. GetDefinition2 gives live
 * getters in that same order. ToString writes the header line and then writeDyna's output.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Eos
{
    public class EosLinearPolynomial : EquationOfState, IEosKeyWord, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// The first eight 10-column fields total 80 columns. E0 and V0 (20 columns) plus the
        /// 60-column unused1 add another 80.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(long), "ID", 10),
            Tuple.Create(typeof(double), "c0", 10),
            Tuple.Create(typeof(double), "c1", 10),
            Tuple.Create(typeof(double), "c2", 10),
            Tuple.Create(typeof(double), "c3", 10),
            Tuple.Create(typeof(double), "c4", 10),
            Tuple.Create(typeof(double), "c5", 10),
            Tuple.Create(typeof(double), "c6", 10),
            Tuple.Create(typeof(double), "E0", 10),
            Tuple.Create(typeof(double), "V0", 10),
            Tuple.Create(typeof(string), "unused1", 60)
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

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

        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*EOS_LINEAR_POLYNOMIAL" };

        public List<string> Names
        {
            get { return _names; }
        }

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
            return "*EOS_LINEAR_POLYNOMIAL\n" + this.writeDyna();
        }

        /// <summary>
        /// Declared with new, so it hides the base member. Code that holds this object as
        /// EquationOfState gets the base Behavior, not "Polynomial EOS".
        /// </summary>
        public new string Behavior
        {
            get { return "Polynomial EOS"; }
        }

        /// <summary>
        /// Ignores the current instance and returns a fresh one. A1 maps to c1, A2 to c2, A3 to c3,
        /// B0 to c4 and B1 to c5; c0, c6, E0, V0 and id stay 0. Each parameter is read only from
        /// element [0], and only when its array is non-empty, so an empty array leaves the
        /// coefficient at 0. For example, an A1 of [2.5, 7.0] gives c1 = 2.5.
        /// </summary>
        public IEosKeyWord Create(IMaterial material)
        {
            var c = new EosLinearPolynomial();
            // GetEosProperty is called twice per parameter, once for the length check and once for
            // the value.
            if (material.GetEosProperty(EosPropertiesEnum.ParameterA1).Length > 0)
            {
                c.c1 = (material.GetEosProperty(EosPropertiesEnum.ParameterA1)[0]);
            }
            if (material.GetEosProperty(EosPropertiesEnum.ParameterA2).Length > 0)
            {
                c.c2 = (material.GetEosProperty(EosPropertiesEnum.ParameterA2)[0]);
            }
            if (material.GetEosProperty(EosPropertiesEnum.ParameterA3).Length > 0)
            {
                c.c3 = (material.GetEosProperty(EosPropertiesEnum.ParameterA3)[0]);
            }
            if (material.GetEosProperty(EosPropertiesEnum.ParameterB0).Length > 0)
            {
                c.c4 = (material.GetEosProperty(EosPropertiesEnum.ParameterB0)[0]);
            }
            if (material.GetEosProperty(EosPropertiesEnum.ParameterB1).Length > 0)
            {
                c.c5 = (material.GetEosProperty(EosPropertiesEnum.ParameterB1)[0]);
            }
            return c;
        }


        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Must stay aligned with Mydef in order and width. Each lambda reads its property when
            // the writer calls it.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=> ID, "ID", 10),
                Tuple.Create<Func<object>, string, int>(()=> c0, "c0", 10),
                Tuple.Create<Func<object>, string, int>(()=> c1, "c1", 10),
                Tuple.Create<Func<object>, string, int>(()=> c2, "c2", 10),
                Tuple.Create<Func<object>, string, int>(()=> c3, "c3", 10),
                Tuple.Create<Func<object>, string, int>(()=> c4, "c4", 10),
                Tuple.Create<Func<object>, string, int>(()=> c5, "c5", 10),
                Tuple.Create<Func<object>, string, int>(()=> c6, "c6", 10),
                Tuple.Create<Func<object>, string, int>(()=> E0, "E0", 10),
                Tuple.Create<Func<object>, string, int>(()=> V0, "V0", 10),
                Tuple.Create<Func<object>, string, int>(()=> unused1, "unused1", 60)
            };
        }
    }
}
