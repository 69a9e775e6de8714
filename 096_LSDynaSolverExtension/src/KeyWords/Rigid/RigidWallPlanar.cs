using System;
using System.Collections.Generic;
using System.Linq;

namespace LSDynaSolverExtension.KeyWords.Rigid
{
    /// <summary>
    /// You can use a planar frictional interface to close holes in, say, a rigid tool.This option does not affect explicit 
    /// time step size.It is also useful to describe the “open”condition that exists between the tools and the die faces in 
    /// the drawing of deep cups.The sheet metal blank is rigidly constrained by the blank holder.The “open”condition describes
    /// a surface on the blank holder where contact is possible and a wall exerts a force on the blank holder only when contact occurs. 
    /// The surface associated with the walls may be described by the segment set that is attached to this wall.
    /// </summary>
    public class RigidWallPLanar : IKeyWord, IKeyWordSubset
    {
        
        /// <summary>
        /// Segment set ID. Segments defining the contact surface must have their normal direction, 
        ///pointing into the region in which penetration is to be checked.If NSIDEX is set for the segments normals pointing 
        ///toward the exterior region.NSID is ignored when an analytic rigid wall description is used instead, i.e., BOXID = 0.
        /// </summary>
        public long nsid { get; set; }

        /// <summary>
        ///If NSIDEX is given as a positive value, penetration of the nodes in this node set 
        ///from the center of the contact segments is checked.The penetration distance is shortest distance between the center of 
        ///the contact segment and the node.If NSID is defined too then a penalty model is used.
        /// </summary>
        public long nsidex { get; set; }

        /// <summary>
        ///If a PBOX defines a rigid volume, BOXID should refer to that PBOX’s ID.
        ///If an analytic rigid wall is defined, set BOXID equal to a non-zero value.A non-zero entry is required 
        ///when defining a rigid wall using load curve data.Refer to *SET_BOX*DEFINE_BOX.
        /// </summary>
        public long boxid { get; set; }

        /// <summary>
        /// Offset and the birth and death times are written as doubles in 10-character fields.
        /// </summary>
        public double offset { get; set; }

        /// <summary>
        /// Birth time.The wall will not be activated until time reaches the birth time
        /// </summary>
        public double birth { get; set; }

        /// <summary>
        /// Death time.The wall is removed as a candidate for contact ar the death time
        /// </summary>
        public double death { get; set; }
        /// <summary>
        /// Pads the first card to 80 characters: 6 fields of 10 plus 20.
        /// </summary>
        public string unused1 { get; set; }

        /// <summary>
        /// Global Coordinates for a point on a plane that defines the position of the wall
        /// </summary>  
        public double xt { get; set; }       
        /// <summary>
        /// Tail coordinates; this point on the plane sets the wall position.
        /// </summary>
        public double yt { get; set; }
        public double zt { get; set; }
        /// <summary>
        /// Global Coordinates for a point on a plane that defines the position of the wall.
        /// These coordinates define the normal vector of the wall
        /// </summary>  
        public double xh {  get; set; }      
        /// <summary>
        /// Head coordinates; the vector from the tail point to this point gives the wall normal.
        /// </summary>
        public double yh {  get; set; }
        public double zh { get; set; }
        
        /// <summary>
        /// Coefficient of friction. Only for option: -VISC_SLID, -VISC_XY, -VISC_ROT
        /// </summary>
        public double fric { get; set; }

        /// <summary>
        /// Wall velocity, positive away from material. Not yet available for general wall movement
        /// </summary>
        public double wvel { get; set; }

        /// <summary>
        /// The layout is built once per type. The first card is 80 wide, while the second holds
        /// only 8 fields of 10, i.e. 80.
        /// </summary>
        static RigidWallPLanar()
        {
            // Order and widths must match GetDefinition2 entry for entry.
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(long), nameof(nsid),10),
                Tuple.Create(typeof(long), nameof(nsidex),10),
                Tuple.Create(typeof(long), nameof(boxid),10),
                Tuple.Create(typeof(double),nameof(offset), 10),
                Tuple.Create(typeof(double), nameof(birth),10),
                Tuple.Create(typeof(double), nameof(death),10),
                Tuple.Create(typeof(string), nameof(unused1),20),
                Tuple.Create(typeof(double), nameof(xt),10),
                Tuple.Create(typeof(double), nameof(yt),10),
                Tuple.Create(typeof(double), nameof(zt),10),
                Tuple.Create(typeof(double), nameof(xh),10),
                Tuple.Create(typeof(double), nameof(yh),10),
                Tuple.Create(typeof(double), nameof(zh),10),
                Tuple.Create(typeof(double), nameof(fric),10),
                Tuple.Create(typeof(double), nameof(wvel),10)

            };
        }

        /// <summary>
        /// Must hold the same keyword text as the header written by ToString.
        /// </summary>
        private readonly List<string> _names = new List<string>
        {
            "*RIGIDWALL_PLANAR"
        };


        /// <summary>
        /// Gives all the keyword names associated with this object.
        /// </summary>
        public List<string> Names => _names;

        /// <summary>
        /// Starts empty, so no options are written unless a caller adds them.
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// List of Any possible options for this keyword and its associated 'cards' (Lines)
        /// </summary>
        public List<string> Options
        {
            // The setter replaces the whole list, and null is not rejected.
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// Provides a custom definition for this object
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list, so a caller that edits it changes the layout for
            // every wall.
            return Mydef;
        }

        /// <summary>
        /// Assigned only in the static constructor.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;


        public override string ToString()
        {
            // The keyword header is written on its own line, followed by the formatted cards.
            return "*RIGIDWALL_PLANAR\n" + this.writeDyna();
        }


        /// <summary>
        /// Creates a new line for the current class.
        /// </summary>
        /// <returns></returns>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => nsid), nameof(nsid), 10),
                Tuple.Create(new Func<object>(() => nsidex), nameof(nsidex), 10),
                Tuple.Create(new Func<object>(() => boxid), nameof(boxid), 10),
                Tuple.Create(new Func<object>(() => offset), nameof(offset), 10),
                Tuple.Create(new Func<object>(() => birth), nameof(birth), 10),
                Tuple.Create(new Func<object>(() => death), nameof(death), 10),
                Tuple.Create(new Func<object>(() => unused1), nameof(unused1), 20),
                Tuple.Create(new Func<object>(() => xt), nameof(xt), 10),
                Tuple.Create(new Func<object>(() => yt), nameof(yt), 10),
                Tuple.Create(new Func<object>(() => zt), nameof(zt), 10),
                Tuple.Create(new Func<object>(() => xh), nameof(xh), 10),
                Tuple.Create(new Func<object>(() => yh), nameof(yh), 10),
                Tuple.Create(new Func<object>(() => zh), nameof(zh), 10),
                Tuple.Create(new Func<object>(() => fric), nameof(fric), 10),
                Tuple.Create(new Func<object>(() => wvel), nameof(wvel), 10),
            };



    }
}
