using System;
namespace LSDynaSolverExtension.KeyWords.Load
{
    using System;
    using global::LSDynaSolverExtension.FEM;
    using System.Collections.Generic;
    using System.Xml.Schema;
    using System.IO;


    /*
        Reads in a set of nodes and attaches a specified temperature each node according to a load curve defined over
        time. The temperature load curve (see R215CU) is also offset by each node group by a specified time (optional).
        This card can be repeated until all nodes in the model are defined or as much as needed.

        If this card is applied to a coupled thermal/structural solution, the temperature must also be applied as an
        initial thermal/structural condition, otherwise, a discontinuity will appear in the model at the start of the
        solution when the thermal condition is introduced into the deformable model. Use a *Initial_TEMPERATURE_SET
        Card to apply the temperatures initially.
    */

    public class LoadThermalVariable: FemLoad, IKeyWord, IKeyWordSubset
    {

//        Nodal set ID specified by *SET_NODE_OPTION.
//        EQ.0: applies to all nodes of the deformable solid and shell elements.

        public long nsid { get; set;} = 0;

        /// <summary>
        /// nsidex is still written, taking up its 10 columns, so the fields after it stay in place.
        /// </summary>
        public long nsidex { get; set; } = 0; // Not used

        // When this ID is non-zero, this load curve applies to all nodes which are inside the box
        //define by *DEFINE_BOX. This option abolishes the NSID. This option is applicable only to
        // thermal analysis.

        public long boxid { get; set; }

        /// <summary>
        /// unused1 is a 50-wide blank string that pads the first line: 3 x 10 + 50 = 80 columns.
        /// </summary>
        public string unused1 { get; set; }

        //    Nodal temperatures (TYPE = 1 in R215BT) or temperatures scale factor (TYPE = 2 in R215BT).
        //The loads will be applied to the structural degrees - of -freedom.
        // The loads on fluid nodes depend on the way in which LSDYNA solves the fluid equations
        //(see CFD Theory Manual). By setting TB= -1, zero thermal loads are applied to purely
        //structural nodes which are attached to shell elements that are part of a conjugate heat transfer
        //set.When TS is negative, the scale factor is applied to the initial temperature defined by
        //each node.

        public double ts { get; set; }

        //  Temperature scale factor(TYPE = 2 in R215BT) applied to the scale factor data in the Scale
        //  factor function(LCID).  IF(TS = 0., TB is used.)

        public double tb { get; set; }

        //Load curve ID defining the nodal temperature (TYPE=1 in R215BT) or the temperature scale factor
        //(TYPE=2 in R215BT) verses time.
        //LT.0 : the load function follows the nodal temperature as historied in file specified by URSTR in the SAVE option of *CONTROL_THERMAL_SOLVER in R86xx.

        public long lcid { get; set; }

        //Temperature end scale factor(TYPE = 2 in R215BT), which is used when a temperature shock is applied,
        //i.e., LCUR2 is not defined. IF(TSE = 0., TBE is used.)

        public double tse { get; set; }

        //Temperature end scale factor(TYPE = 2 in R215BT), which is used when a temperature shock is applied,
        //i.e., LCUR2 is not defined. IF(TSE = 0., TBE is used.)

        public double tbe { get; set; }

        // Load curve which defines the nodal temperature(TYPE=1 in R215BT) or the temperature scale factor
        //(TYPE=1 in R215BT) verses time between TOFFE and TEND when the temperature shock is applied.

        public long lcide { get; set; }

        /// <summary>
        /// unused2 is 20 wide and pads the second line: 6 x 10 + 20 = 80 columns.
        /// </summary>
        public string unused2 { get; set; }


        /// <summary>
        /// The widths split into two lines of 80 columns: nsid through unused1, then ts through
        /// unused2.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long), "nsid",10),
            Tuple.Create(typeof(long), "nsidex",10),
            Tuple.Create(typeof(long), "boxid",10),
            Tuple.Create(typeof(string), "unused1",50),
            Tuple.Create(typeof(double), "ts",10),
            Tuple.Create(typeof(double), "tb",10),
            Tuple.Create(typeof(long), "lcid",10),
            Tuple.Create(typeof(double), "tse",10),
            Tuple.Create(typeof(double), "tbe",10),
            Tuple.Create(typeof(long), "lcide",10),
            Tuple.Create(typeof(string), "unused2",20)
        };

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

        public override string ToString()
        {
            // The header is written before the fields, and the fields come from writeDyna in the
            // order given by GetDefinition2.
            return "*LOAD_THERMAL_VARIABLE\n"  + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
            Tuple.Create(new Func<object>(() => nsid), "nsid",10),
            Tuple.Create(new Func<object>(() => nsidex), "nsidex",10),
            Tuple.Create(new Func<object>(() => boxid), "boxid",10),
            Tuple.Create(new Func<object>(() => unused1), "unused1",50),
            Tuple.Create(new Func<object>(() => ts), "ts",10),
            Tuple.Create(new Func<object>(() => tb), "tb",10),
            Tuple.Create(new Func<object>(() => lcid), "lcid",10),
            Tuple.Create(new Func<object>(() => tse), "tse",10),
            Tuple.Create(new Func<object>(() => tbe), "tbe",10),
            Tuple.Create(new Func<object>(() => lcide), "lcide",10),
            Tuple.Create(new Func<object>(() => unused2), "unused2",20)
            };
        }
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { @"THERMAL_VARIABLE" };
    }
}
