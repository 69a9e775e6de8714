using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;


namespace LSDynaSolverExtension.KeyWords.Integration
{
    /// <summary>
    /// One through-thickness point of a shell rule. Its row is 40 columns wide, not a full
    /// 80-column card.
    /// </summary>
    public class IntegrationShellAtom : IKeyWordSubset
    {
        #region members
        /// <summary>
        /// Match up of the keyword fields to the data structure and their lengths
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Static constructor to set the keyword fields and lengths
        /// </summary>
        static IntegrationShellAtom()
        {
            // s, wf and pid, then a 10-character filler: four fields of 10 characters each.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(double),"s", 10),
                            Tuple.Create(typeof(double),"wf", 10),
                            Tuple.Create(typeof(long),"pid", 10),
                            Tuple.Create(typeof(string),"unused1", 10),
                            
                        };
        }
        /// <summary>
        /// Function to retrive the keyword fields, lengths and order
        /// </summary>
        /// <returns>A list of tuples type valueName Length</returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list.
            return Mydef;
        }


        public double s { get; set; } // (F10.0)
        public double wf { get; set; } // (F10.0)
        public long pid { get; set; } // (I10)
        public string unused1 { get; set; } // (A10)

        #endregion 

        /// <summary>
        /// Must match Mydef exactly in names, widths and order.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
           return new List<Tuple<Func<object>, string,int>>
                       {
                            Tuple.Create(new Func<object>(()=>this.s), "s",10),
                            Tuple.Create(new Func<object>(()=>this.wf), "wf",10),
                            Tuple.Create(new Func<object>(()=>this.pid), "pid",10),
                            Tuple.Create(new Func<object>(()=>this.unused1), "unused1",10),
                     };
        }
    }
}
