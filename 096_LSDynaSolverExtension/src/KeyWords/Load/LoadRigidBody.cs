using System;
namespace LSDynaSolverExtension.KeyWords.Load
{
    using System;
    using global::LSDynaSolverExtension.FEM;
    using System.Linq;
    using System.Collections.Generic;
    using System.Xml.Schema;
    using System.IO;

    /*
        Apply point forces to a rigid body or a collection of rigid bodies if used in conjunction with *SET_PART_LIST.
        Load is specified to the center of gravity of the selected rigid body. A table is used to specify the magnitude
        of the load as a function of time.In this load definition a scale factor is used which scales the values of the
        load curve. R215EN is a required equivalence card.
    */

    public class LoadRigidBody: FemLoad, IKeyWord, IKeyWordSubset
    {
        //Part set identifier. (RB can be a member of the part set id.This card will be ignored ifRB is not a member of the part set id.)

        public long pid { get; set;}

        // Degree of freedom for the load which can be 1.0, 2.0, 3.0, 5.0 or 6.0 or -1.0, -2.0, -3.0, -5.0 or – 6.0.
        //1.0 = load in x direction
        //2.0 = load in y direction
        //3.0 = load in z direction

        //5.0 = moment about x axis
        //6.0 = moment about y axis
        //7.0 = moment about z axis

        //A negative direction will cause a reversed sign of rotational velocity from the right hand rule.
        //In this case the rotational velocity becomes ––TABLE.

        public long dof { get; set;}

        // Load curve number which defines the curve applied to all degrees of freedom.

        public long lcid { get; set; }

        //Scale factor for loading.

        public double sf { get; set; }

        //Define a coordinate system for this load. If DOF=1,2,3 then the load vector applied to the nodes is defined
        //in this system. If defined in a local system the element center is used to transform the load from the local
        //to the global coordinate system.When DOF=5,6,7, the moments are applied in this local coordinate system.

        public long cid { get; set; } = 0;

        // 	A Load in x direction with respect to local system.

        public long m1 { get; set; }

        // A Load in y direction with respect to local system.

        public long m2 { get; set; }

        // A Load in z direction with respect to local system.

        public long m3 { get; set; }



        /// <summary>
        /// All 8 fields sit on one line of 8 x 10 = 80 columns.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long), "pid",10),
            Tuple.Create(typeof(long), "dof",10),
            Tuple.Create(typeof(long), "lcid",10),
            Tuple.Create(typeof(double), "sf",10),
            Tuple.Create(typeof(long), "cid",10),
            Tuple.Create(typeof(long), "m1",10),
            Tuple.Create(typeof(long), "m2",10),
            Tuple.Create(typeof(long), "m3",10)
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list; changes to it affect every instance.
            return Mydef;
        }

        public List<string> Names
        {
            get
            {
                return _names;
            }
        }
        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }

        public override string ToString()
        {
            // The card body comes from writeDyna, so the field order it writes is the one given by
            // the definitions below.
            return "*LOAD_RIGID_BODY\n"  + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Names, order and widths must match Mydef entry for entry, or the schema and the
            // written values no longer line up.
            return new List<Tuple<Func<object>, string, int>>()
            {
            Tuple.Create(new Func<object>(() => pid), "pid",10),
            Tuple.Create(new Func<object>(() => dof), "dof",10),
            Tuple.Create(new Func<object>(() => lcid), "lcid",10),
            Tuple.Create(new Func<object>(() => sf), "sf",10),
            Tuple.Create(new Func<object>(() => cid), "cid",10),
            Tuple.Create(new Func<object>(() => m1), "m1",10),
            Tuple.Create(new Func<object>(() => m2), "m2",10),
            Tuple.Create(new Func<object>(() => m3), "m3",10)
            };
        }
        private List<string> _options = new List<string>();
        /// <summary>
        /// This name keeps the leading asterisk and the full keyword, unlike the names in the other
        /// load classes.
        /// </summary>
        private readonly List<string> _names = new List<string> { @"*LOAD_RIGID_BODY" };
    }
}
