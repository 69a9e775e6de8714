using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Initial
{
    /// <summary>
    /// A class to represent the *INITIAL_VELOCITY_GENERATION keyword from ls-dyna
    /// </summary>  
    public class InitialVelocityGeneration : FEM.Velocity, IKeyWord, IKeyWordSubset
    {
        #region members
        /// <summary>
        /// Match up of the keyword fields to the data structure and their lengths
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Static constructor to set the keyword fields and lengths
        /// </summary>
        static InitialVelocityGeneration()
        {
            // Sixteen 10-character fields make two 80-column cards: sid to icid on the first, xc
            // to unused2 on the second. Moving any entry shifts every later field onto the wrong
            // column or card.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(long), "sid", 10),   Tuple.Create(typeof(long), "styp", 10),
                 Tuple.Create(typeof(double), "omega", 10),   Tuple.Create(typeof(double), "vx", 10),
                 Tuple.Create(typeof(double), "vy", 10),   Tuple.Create(typeof(double), "vz", 10),
                 Tuple.Create(typeof(long), "ivatn", 10),   Tuple.Create(typeof(long), "icid", 10),
                 Tuple.Create(typeof(double), "xc", 10),   Tuple.Create(typeof(double), "yc", 10),
                 Tuple.Create(typeof(double), "zc", 10),   Tuple.Create(typeof(double), "nx", 10),
                 Tuple.Create(typeof(double), "ny", 10),   Tuple.Create(typeof(double), "nz", 10),
                 Tuple.Create(typeof(long), "phase", 10),   Tuple.Create(typeof(string), "unused2", 10)
                        };
        }
        /// <summary>
        /// Function to retrive the keyword fields, lengths and order
        /// </summary>
        /// <returns>A list of tuples type valueName Length</returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list, so edits to it affect every instance of this class.
            return Mydef;
        }

        /// <summary>
        /// Node or part set ID, depending on STYP. If SID is zero, then all nodes in the model receive initial velocities.
        /// </summary>
        public long sid { get; set; } // (I8)

        /// <summary>
        /// Set type:EQ.0: node set (default)EQ.1: part set
        /// </summary>
        public long styp { get; set; } // (I8)

        /// <summary>
        /// Angular velocity about the rotational axis which passes through point (XC,YC,ZC) and has components (NX, NY,NZ) with respect to the global coordinate system.
        /// </summary>
        public double omega { get; set; } // (F10.0)

        /// <summary>
        /// x - velocity
        /// </summary>
        public double vx { get; set; } // (F10.0)

        /// <summary>
        /// y - velocity
        /// </summary>
        public double vy { get; set; } // (F10.0)

        /// <summary>
        /// z - velocity
        /// </summary>
        public double vz { get; set; } // (F10.0)


        /// <summary>
        /// Curve ID for nodal vector defining initial velocities, see *DEFINE_VECTOR.EQ.0: All velocities are fully defined above with VX=VX,VY=VY, and VZ=VZ
        /// </summary>
        public long ivatn { get; set; } // (I8)


        /// <summary>
        /// Define cylindrical coordinate system ID, see *DEFINE_COORDINATE_SYSTEM. This coordinate system may either be translating or rotating. If it is translating only then VID, XC, YC, and ZC are needed which define the x-axis. The cylindrical system is not influenced by VID, see below, but the angular velocity, OMEGA,given above is. If ICID = - 1 then everything else must be defined.
        /// </summary>
        public long icid { get; set; } // (I8)

        /// <summary>
        /// x - coordinate of tail of the rotational axis
        /// </summary>
        public double xc { get; set; } // (F10.0)

        /// <summary>
        /// y - coordinate of tail of the rotational axis
        /// </summary>
        public double yc { get; set; } // (F10.0)

        /// <summary>
        /// z - coordinate of tail of the rotational axis
        /// </summary>
        public double zc { get; set; } // (F10.0)
        /// <summary>
        /// x - component of the vector from head to tail of the rotational axis
        /// </summary>
        public double nx { get; set; } // (F10.0)

        /// <summary>
        /// y - component of the vector from head to tail of the rotational axis
        /// </summary>
        public double ny { get; set; } // (F10.0)

        /// <summary>
        /// z - component of the vector from head to tail of the rotational axis
        /// </summary>
        public double nz { get; set; } // (F10.0)

        /// <summary>
        /// Phase flag
        /// </summary>
        public long phase { get; set; } // (I8)

        /// <summary>
        /// unused
        /// </summary>
        public string unused2 { get; set; } // (10A)

        /// <summary>
        /// names of the options
        /// </summary>
        private readonly List<string> _names = new List<string> { "*INITIAL_VELOCITY_GENERATION" };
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
            // Stores the caller's list itself, not a copy.
            set => _options = value;
        }
        #endregion
        /// <summary>
        /// Converts evrything to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Writes the header line first, then the two cards built from the field definitions.
            return "*INITIAL_VELOCITY_GENERATION\n" + this.writeDyna();
        }

        /// <summary>
        /// Must list the same fields, with the same widths and order, as Mydef. A field missing
        /// here or out of place moves every following value into the neighbouring column.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
           // The getters are evaluated when the card is written, so the current property values
           // are used.
           return new List<Tuple<Func<object>, string,int>>{
  Tuple.Create(new Func<object>(()=>this.sid), "sid",10),			 
Tuple.Create(new Func<object>(()=>this.styp), "styp",10),		 
Tuple.Create(new Func<object>(()=>this.omega), "omega",10),		 
Tuple.Create(new Func<object>(()=>this.vx), "vx",10),			 
Tuple.Create(new Func<object>(()=>this.vy), "vy",10),			 
Tuple.Create(new Func<object>(()=>this.vz), "vz",10),			 
Tuple.Create(new Func<object>(()=>this.ivatn), "ivatn",10),		 
Tuple.Create(new Func<object>(()=>this.icid), "icid",10),		 
Tuple.Create(new Func<object>(()=>this.xc), "xc",10),			 
Tuple.Create(new Func<object>(()=>this.yc), "yc",10),			 
Tuple.Create(new Func<object>(()=>this.zc), "zc",10),			 
Tuple.Create(new Func<object>(()=>this.nx), "nx",10),			 
Tuple.Create(new Func<object>(()=>this.ny), "ny",10),			 
Tuple.Create(new Func<object>(()=>this.nz), "nz",10),			 
Tuple.Create(new Func<object>(()=>this.phase), "phase",10),		 
Tuple.Create(new Func<object>(()=>this.unused2), "unused2",10)
};
        }
    }
}
