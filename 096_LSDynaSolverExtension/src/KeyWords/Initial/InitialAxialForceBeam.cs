using System.Collections.Generic;
using System.Linq;
using System;

namespace LSDynaSolverExtension.KeyWords.Initial
{
    /// <summary>
    /// A class to represent the *INITIAL_AXIAL_FORCE_BEAM keyword from ls-dyna
    /// </summary>  
    public class InitialAxialForceBeam : IKeyWord, IKeyWordSubset
    {
        #region members

        /// <summary>
        /// Match up of the keyword fields to the data structure and their lengths
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Static constructor to set the keyword fields and lengths
        /// </summary>
        static InitialAxialForceBeam()
        {
            // bsid, lcid and scale are 10 characters each, and the 50-character filler completes
            // an 80-column card.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(long), "bsid", 10),   Tuple.Create(typeof(long), "lcid", 10),
                 Tuple.Create(typeof(double), "scale", 10),   Tuple.Create(typeof(string), "unused1", 50)
                        };
        }
        /// <summary>
        /// Function to retrive the keyword fields, lengths and order
        /// </summary>
        /// <returns>A list of tuples type valueName Length</returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list, which is common to all instances.
            return Mydef;
        }

        /// <summary>
        /// Element set ID. A *SET_BEAM must be defined.
        /// </summary>
        public long bsid { get; set; } // (I8)

        /// <summary>
        /// Load curve defining beam axial force versus time.Axial force is positive for tension and negative for compression. It is recommended that the curve begin at time zero, where the axial force can be specified. A log-log scale is used for interpolation rather than the usual linear
        /// interpolation. The minimum axial force is 0.001.
        /// </summary>
        public long lcid { get; set; } // (I8)
        /// <summary>
        /// Scale factor for axial force load curve. Default =1.0.
        /// </summary>
        public double scale { get; set; }

        /// <summary>
        /// Unused
        /// </summary>
        public string unused1 { get; set; } // (A50)
        /// <summary>
        /// List of the name of options supported
        /// </summary>
        private readonly List<string> _names = new List<string> { "*INITIAL_AXIAL_FORCE_BEAM" };
        /// <summary>
        /// Holds only the keyword name; this class has no suffix options.
        /// </summary>
        public List<string> Names => _names;
        /// <summary>
        /// The actual options
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// List of the name of options supported
        /// </summary>
        public List<string> Options { // List of the name of options supported
            get => _options;
            // Stores the caller's list reference as it is.
            set => _options = value;
        }
        #endregion
        /// <summary>
        /// Converts evrything to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The header is fixed; Options does not change it.
            return "*INITIAL_AXIAL_FORCE_BEAM\n" + this.writeDyna();
        }

        /// <summary>
        /// Keep the widths and order equal to Mydef. The getter for scale is read when the card is
        /// written.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
  return new List<Tuple<Func<object>, string,int>>{
  Tuple.Create(new Func<object>(()=>this.bsid), "bsid",10),			 
Tuple.Create(new Func<object>(()=>this.lcid), "lcid",10),			 
Tuple.Create(new Func<object>(()=>this.scale), "scale",10),			 
	Tuple.Create(new Func<object>(()=>this.unused1), "unused1",50),
    };
        }
    }
}
