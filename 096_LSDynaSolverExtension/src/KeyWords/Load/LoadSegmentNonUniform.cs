using System;
namespace LSDynaSolverExtension.KeyWords.Load
{
    using System;
    using global::LSDynaSolverExtension.FEM;
    using System.Linq;
    using System.Collections.Generic;
    using System.Xml.Schema;
    using System.Text;
    using System.IO;

    /*
            Load segment set variation to allow for non-uniform distribution of loads over a segment set. All fields except
            SID have defaults. In particular, if V1, V2, V3 are omitted the loads are normal to the segments. Nodal variable
             N1-N8 can be used to specify a load curve ID for a nodal point of a linear type segment, P1-P8. The load curve
              ID can scaled with SF.
    */

    public class LoadSegmentNonUniform: FemLoad, IKeyWord, IKeyWordSubset
    {
        // If the loads defined in this card are normal to the segment, define P1=0. and P2-P8 will have no effect and
        //need not be defined.

        public long lcid { get; set; }  // Load curve ID to define pressue as a function of time.

        /// <summary>
        /// sf has no initializer, so an unset scale factor is written as 0 on the card.
        /// </summary>
        public double sf { get; set; }
        public double at { get; set; } = 0; // end time of load definition.
        public double dt { get; set; } = 0; // time increment between two output load fields over the surface.

        public long cid { get; set; } = 0; // Coordinate system ID, see *DEFINE_COORDINATE_.... in the manual.
        //        =0: global (default)
        //        >0: CID is a user defined local system whose ID number is CID, defined via *DEFINE_COORDINATE_SYSTEM.
        //        <0 : absolute value of CID points to a *DEFINE_CURVE in which the curve defines a unit vector that points in the resultant direction, which is the sum of the three direction vectors.
        //        LSDYNA extracts the unit vector by reading the first three numbers immediately downstream the curve ID number in the *DEFINE_CURVE input.
        //        The unit vector will translate with any attached node, and it will rotate according to the rotating node.The unit vector is updated at the end of each time step.
        //        The beginning of the vector is on the shell edge segment defined with N1 – N4, so the unit vector is defined only through the vector’s direction and not through its magnitude.

        public double V1 { get; set; } = 0; // global x - component of vector v that defines the direction cosines in local system CID.
        public double V2 { get; set; } = 0; // global y - component of vector v that defines the direction cosines in local system CID.
        public double V3 { get; set; } = 0; // global z - component of vector v that defines the direction cosines in local system CID.

        public long n1 { get; set; }
        public long n2 { get; set; }
        public long n3 { get; set; } // nodes defining a 4-noded linear type shell segement or a three noded triangular shell segment.
        public long n4 { get; set; } 
        
        public long n5 { get; set; } 
        public long n6 { get; set; } 
        public long n7 { get; set; } 
        public long n8 { get; set; } // node using a node ID in applying load globally or locally as defined by the local vector.

        public double p1 { get; set; } // Node and load curve ID’s for linear type segments.
        public double p2 { get; set; }
        public double p3 { get; set; }
        public double p4 { get; set; }
        public double p5 { get; set; }
        public double p6 { get; set; }
        public double p7 { get; set; }
        public double p8 { get; set; }

        /// <summary>
        /// Field schema in card order: 8 fields on the first line, nodes n1-n8 on the second, p1-p8
        /// on the third, each 10 wide, so each line fills 80 columns.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long), "lcid",10),
            Tuple.Create(typeof(double), "sf",10),
            Tuple.Create(typeof(double), "at",10),
            Tuple.Create(typeof(double), "dt",10),
            Tuple.Create(typeof(long), "cid",10),

            Tuple.Create(typeof(double), "V1",10),
            Tuple.Create(typeof(double), "V2",10),
            Tuple.Create(typeof(double), "V3",10),

            Tuple.Create(typeof(long), "n1",10),
            Tuple.Create(typeof(long), "n2",10),
            Tuple.Create(typeof(long), "n3",10),
            Tuple.Create(typeof(long), "n4",10),
            Tuple.Create(typeof(long), "n5",10),
            Tuple.Create(typeof(long), "n6",10),
            Tuple.Create(typeof(long), "n7",10),
            Tuple.Create(typeof(long), "n8",10),

            Tuple.Create(typeof(double), "p1",10),
            Tuple.Create(typeof(double), "p2",10),
            Tuple.Create(typeof(double), "p3",10),
            Tuple.Create(typeof(double), "p4",10),
            Tuple.Create(typeof(double), "p5",10),
            Tuple.Create(typeof(double), "p6",10),
            Tuple.Create(typeof(double), "p7",10),
            Tuple.Create(typeof(double), "p8",10)
        };

        /// <summary>
        /// Returns the shared static list, so a caller that changes it changes the schema for every
        /// instance.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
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

        /// <summary>
        /// Builds the three card lines by hand instead of going through the generic writer, so
        /// field order and widths here must be kept in step with Mydef and GetDefinition2 by hand.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ObjectExtensionClass.SetWidth(lcid, 10));
            sb.Append(ObjectExtensionClass.SetWidth(sf, 10));
            sb.Append(ObjectExtensionClass.SetWidth(at, 10));
            sb.Append(ObjectExtensionClass.SetWidth(dt, 10));
            sb.Append(ObjectExtensionClass.SetWidth(cid, 10));
            sb.Append(ObjectExtensionClass.SetWidth(V1, 10));
            sb.Append(ObjectExtensionClass.SetWidth(V2, 10));
            sb.Append(ObjectExtensionClass.SetWidth(V3, 10));
            // Line breaks fall after every 8 fields; 8 x 10 = 80 columns per line.
            sb.Append("\n");
            sb.Append(ObjectExtensionClass.SetWidth(n1, 10));
            sb.Append(ObjectExtensionClass.SetWidth(n2, 10));
            sb.Append(ObjectExtensionClass.SetWidth(n3, 10));
            sb.Append(ObjectExtensionClass.SetWidth(n4, 10));
            sb.Append(ObjectExtensionClass.SetWidth(n5, 10));
            sb.Append(ObjectExtensionClass.SetWidth(n6, 10));
            sb.Append(ObjectExtensionClass.SetWidth(n7, 10));
            sb.Append(ObjectExtensionClass.SetWidth(n8, 10));
            sb.Append("\n");
            sb.Append(ObjectExtensionClass.SetWidth(p1, 10));
            sb.Append(ObjectExtensionClass.SetWidth(p2, 10));
            sb.Append(ObjectExtensionClass.SetWidth(p3, 10));
            sb.Append(ObjectExtensionClass.SetWidth(p4, 10));
            sb.Append(ObjectExtensionClass.SetWidth(p5, 10));
            sb.Append(ObjectExtensionClass.SetWidth(p6, 10));
            sb.Append(ObjectExtensionClass.SetWidth(p7, 10));
            sb.Append(ObjectExtensionClass.SetWidth(p8, 10));
            sb.Append("\n");
            // The keyword line is put before the field lines, and every line, including the last,
            // ends in a newline.
            return "*LOAD_SEGMENT_NONUNIFORM\n" + sb;
        }

        /// <summary>
        /// Each entry reads the property when it is invoked, so values are taken at write time, not
        /// when the list is built.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
            Tuple.Create(new Func<object>(() => lcid), "lcid",10),
            Tuple.Create(new Func<object>(() => sf), "sf",10),
            Tuple.Create(new Func<object>(() => at), "at",10),
            Tuple.Create(new Func<object>(() => dt), "dt",10),
            Tuple.Create(new Func<object>(() => cid), "cid",10),

            Tuple.Create(new Func<object>(() => V1), "V1",10),
            Tuple.Create(new Func<object>(() => V2), "V2",10),
            Tuple.Create(new Func<object>(() => V3), "V3",10),

            Tuple.Create(new Func<object>(() => n1), "n1",10),
            Tuple.Create(new Func<object>(() => n2), "n2",10),
            Tuple.Create(new Func<object>(() => n3), "n3",10),
            Tuple.Create(new Func<object>(() => n4), "n4",10),
            Tuple.Create(new Func<object>(() => n5), "n5",10),
            Tuple.Create(new Func<object>(() => n6), "n6",10),
            Tuple.Create(new Func<object>(() => n7), "n7",10),
            Tuple.Create(new Func<object>(() => n8), "n8",10),

            Tuple.Create(new Func<object>(() => p1), "p1",10),
            Tuple.Create(new Func<object>(() => p2), "p2",10),
            Tuple.Create(new Func<object>(() => p3), "p3",10),
            Tuple.Create(new Func<object>(() => p4), "p4",10),
            Tuple.Create(new Func<object>(() => p5), "p5",10),
            Tuple.Create(new Func<object>(() => p6), "p6",10),
            Tuple.Create(new Func<object>(() => p7), "p7",10),
            Tuple.Create(new Func<object>(() => p8), "p8",10)
            };
        }
        private List<string> _options = new List<string>();
        /// <summary>
        /// Unlike the keyword written by ToString, this name has no leading asterisk and no LOAD_
        /// prefix.
        /// </summary>
        private readonly List<string> _names = new List<string> { @"SEGMENT_NONUNIFORM" };
    }
}
