using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Integration
{
    /// <summary>
    /// One integration point of a beam rule, written as its own 80-column row.
    /// </summary>
    public class IntegrationBeamAtom : IKeyWordSubset
    {
        #region members
        /// <summary>
        /// Match up of the keyword fields to the data structure and their lengths
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Static constructor to set the keyword fields and lengths
        /// </summary>
        static IntegrationBeamAtom()
        {
            // Four 10-character fields and a 40-character filler give 80 columns.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(double),"s", 10),
                            Tuple.Create(typeof(double),"t", 10),
                            Tuple.Create(typeof(double),"wf", 10),
                            Tuple.Create(typeof(long),"pid", 10),
                            Tuple.Create(typeof(string),"unused1", 40)

                        };
        }
        /// <summary>
        /// Function to retrive the keyword fields, lengths and order
        /// </summary>
        /// <returns>A list of tuples type valueName Length</returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static definition.
            return Mydef;
        }


        public double s { get; set; } // (F10.0)
        public double t { get; set; } // (F10.0)
        public double wf { get; set; } // (F10.0)
        public long pid { get; set; } // (I10)
        public string unused1 { get; set; } // (A40)

        #endregion 
        /// <summary>
        /// Converts evrything to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Writes no keyword header, because this row is meant to sit under its parent
            // keyword's card.
            return  this.writeDyna();
        }

        /// <summary>
        /// Keep the five entries in the same order and widths as Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
           return new List<Tuple<Func<object>, string,int>>
                        {
                            Tuple.Create(new Func<object>(()=>this.s), "s",10),
                            Tuple.Create(new Func<object>(()=>this.t), "t",10),
                            Tuple.Create(new Func<object>(()=>this.wf), "wf",10),
                            Tuple.Create(new Func<object>(()=>this.pid), "pid",10),
                            Tuple.Create(new Func<object>(()=>this.unused1), "unused1",40)
                     };
        }
    }
}
