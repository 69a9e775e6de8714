using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Initial
{
    /// <summary>
    /// A class to represent the *INITIAL_VELOCITY_NODE keyword from ls-dyna
    /// </summary>  
    public class InitialVelocityNode : FEM.Velocity, IKeyWord, IKeyWordSubset
    {
        #region members
        /// <summary>
        /// Match up of the keyword fields to the data structure and their lengths
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Static constructor to set the keyword fields and lengths
        /// </summary>
        static InitialVelocityNode()
        {
            // One card of eight 10-character fields, 80 columns in all. The order here is the
            // column order in the deck, so it must match GetDefinition2 entry for entry.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(long), "nid", 10),   Tuple.Create(typeof(double), "vx", 10),
                 Tuple.Create(typeof(double), "vy", 10),   Tuple.Create(typeof(double), "vz", 10),
                 Tuple.Create(typeof(double), "vxr", 10),   Tuple.Create(typeof(double), "vyr", 10),
                 Tuple.Create(typeof(double), "vzr", 10),   Tuple.Create(typeof(string), "unused1", 10)
                        };
        }
        /// <summary>
        /// Function to retrive the keyword fields, lengths and order
        /// </summary>
        /// <returns>A list of tuples type valueName Length</returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list, so a caller that edits it changes the layout for
            // every instance.
            return Mydef;
        }
    

        /// <summary>
        /// Node ID.
        /// </summary>
        public long nid { get; set; } // (I8)


        /// <summary>
        /// x-velocity
        /// </summary>
        public double vx { get; set; } // (F10.0)

        /// <summary>
        /// y-velocity
        /// </summary>
        public double vy { get; set; } // (F10.0)

        /// <summary>
        /// z-velocity
        /// </summary>
        public double vz { get; set; } // (F10.0)

        /// <summary>
        /// x-rotational velocity
        /// </summary>
        public double vxr { get; set; } // (F10.0)

        /// <summary>
        /// y-rotational velocity
        /// </summary>
        public double vyr { get; set; } // (F10.0)

        /// <summary>
        ///  z-rotational velocity
        /// </summary>
        public double vzr { get; set; } // (F10.0)

        /// <summary>
        ///   unused
        /// </summary>
        public string unused1 { get; set; } // (10A)

        /// <summary>
        /// names of the options
        /// </summary>
        private readonly List<string> _names = new List<string> { "*INITIAL_VELOCITY_NODE" };
        /// <summary>
        /// List of the name of options supported
        /// </summary>
        public List<string> Names => _names;
        /// <summary>
        /// The actual options
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// List of the name of options supported
        /// </summary>
        public List<string> Options {
            // List of the name of options supported
            get => _options;
            // Replaces the list reference rather than copying it, so the caller and this instance
            // share one list afterwards.
            set => _options = value;
        }
        #endregion
        /// <summary>
        /// Converts evrything to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The keyword header goes on its own line, ahead of the fixed-width card that
            // writeDyna builds.
            return "*INITIAL_VELOCITY_NODE\n" + this.writeDyna();
        }

        /// <summary>
        /// Pairs a live getter with each field name and width. Keep the names, widths and order the
        /// same as in Mydef so the columns line up.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
// Each lambda reads the property when it is called, not when this list is built, so later changes
// to the properties still reach the output.
return new List<Tuple<Func<object>, string,int>>{   
Tuple.Create(new Func<object>(()=>this.nid), "nid",10),			 
Tuple.Create(new Func<object>(()=>this.vx), "vx",10),			 
Tuple.Create(new Func<object>(()=>this.vy), "vy",10),		 
Tuple.Create(new Func<object>(()=>this.vz), "vz",10),			 
Tuple.Create(new Func<object>(()=>this.vxr), "vxr",10),			 
Tuple.Create(new Func<object>(()=>this.vyr), "vyr",10),			 
Tuple.Create(new Func<object>(()=>this.vzr), "vzr",10),
Tuple.Create(new Func<object>(()=>this.unused1), "unused1",10)
};
        }
    }

}
