using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Initial
{
    /// <summary>
    /// A class to represent the *INITIAL_VELOCITY_RIGID_BODY keyword from ls-dyna
    /// </summary>  
    public class InitialVelocityRigidBody : FEM.Velocity, IKeyWord, IKeyWordSubset
    {
        #region members
        /// <summary>
        /// Match up of the keyword fields to the data structure and their lengths
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Static constructor to set the keyword fields and lengths
        /// </summary>
        static InitialVelocityRigidBody()
        {
            // One 80-column card of eight 10-character fields. pid comes first and icid last,
            // matching GetDefinition2.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(long), "pid", 10),   Tuple.Create(typeof(double), "vx", 10),
                 Tuple.Create(typeof(double), "vy", 10),   Tuple.Create(typeof(double), "vz", 10),
                 Tuple.Create(typeof(double), "vxr", 10),   Tuple.Create(typeof(double), "vyr", 10),
                 Tuple.Create(typeof(double), "vzr", 10),   Tuple.Create(typeof(long), "icid", 10)
                        };
        }
        /// <summary>
        /// Function to retrive the keyword fields, lengths and order
        /// </summary>
        /// <returns>A list of tuples type valueName Length</returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static definition and not a per-instance copy.
            return Mydef;
        }

        /// <summary>
        /// Part ID of rigid body if positive and part set ID if negative.
        /// </summary>
        public long pid { get; set; } // (I8)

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
        /// x-rotational velocity
        /// </summary>
        public double vxr { get; set; } // (F10.0)

        /// <summary>
        /// y-rotational velocity
        /// </summary>
        public double vyr { get; set; } // (F10.0)

        /// <summary>
        /// z-rotational velocity
        /// </summary>
        public double vzr { get; set; } // (F10.0)

        /// <summary>
        /// Define cylindrical coordinate system ID, see *DEFINE_COORDINATE_SYSTEM. If ICID = - 1 then vx, vy, and vz,are ignored and a cylindrical coordinate system is used.
        /// </summary>
        public long icid { get; set; } // (I8)

        /// <summary>
        /// names of the options
        /// </summary>
        private readonly List<string> _names = new List<string> { "*INITIAL_VELOCITY_RIGID_BODY" };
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
            // Assigning shares the caller's list; it is not copied.
            set => _options = value;
        }
        #endregion
        /// <summary>
        /// Converts evrything to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The header line is followed by the single card of this keyword.
            return "*INITIAL_VELOCITY_RIGID_BODY\n" + this.writeDyna();
        }

        /// <summary>
        /// Keep in step with Mydef: the same eight names, widths of 10 and the same order.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
           return new List<Tuple<Func<object>, string,int>>{
          Tuple.Create(new Func<object>(()=>this.pid), "pid",10),			 
Tuple.Create(new Func<object>(()=>this.vx), "vx",10),			 
Tuple.Create(new Func<object>(()=>this.vy), "vy",10),			 
Tuple.Create(new Func<object>(()=>this.vz), "vz",10),			 
Tuple.Create(new Func<object>(()=>this.vxr), "vxr",10),		 
Tuple.Create(new Func<object>(()=>this.vyr), "vyr",10),		 
Tuple.Create(new Func<object>(()=>this.vzr), "vzr",10),		 
Tuple.Create(new Func<object>(()=>this.icid), "icid",10)
};
        }
    }
}
