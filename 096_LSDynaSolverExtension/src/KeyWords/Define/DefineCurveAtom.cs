/*
 * Represents a single curve point as two Double values, a1 and o1, each 20 columns wide, followed
 * by a 40-column unused string, for 80 columns in all. Unlike the keyword classes, its ToString
 * emits no header line, only the writeDyna output for this row.
 */
namespace LSDynaSolverExtension.KeyWords.Define
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class that represents one point of a curve.
    /// </summary>
    public class DefineCurveAtom : IKeyWordSubset
    {

        /// <summary>
        /// Definition of the cams
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(Double), "a1", 20),
            Tuple.Create(typeof(Double), "o1", 20),
            Tuple.Create(typeof(String), "unused1", 40)
        };

        /// <summary>
        /// This is an explicit interface implementation, so GetDefinition can be called only
        /// through an IKeyWordSubset reference.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }

        public Double a1 { get; set; }

        public Double o1 { get; set; }

        public String unused1 { get; set; }

        public override string ToString()
        {
            return KeyWordExtensionMethodClass.writeDyna(this);
        }
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, String, int>>
			{
			    Tuple.Create(new Func<object> (() => this.a1),"a1",20),
			    Tuple.Create(new Func<object> (() => this.o1),"o1",20),
			    Tuple.Create(new Func<object> (() => this.unused1),"unused1",40)
			};
        }
    }

}
