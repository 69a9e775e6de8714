using System;
using System.Linq;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Deformable
{
    /// <summary>
    /// Card for a deformable-to-rigid switch: pid and mrb at 10 columns, then 60 unused columns.
    /// </summary>
    public class RigidToDeformableD2R : IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// 10 + 10 + 60 = 80 columns, so the unused field pads the row to full width.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof (Int64), "pid",10),
            Tuple.Create<Type, string, int>(typeof (Int64), "mrb",10),
            Tuple.Create<Type, string, int>(typeof (String), "unused",60)
        };
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        /*************** Keyword Container ***************/
        /// <summary>
        /// Part id of the deformable part that is to be converted to rigid. Please note that the part ID has to be a known part ID defined within another *PART definition and cannot be taken from the array of available part IDs like for other cards.
        /// </summary>
        public Int64 pid { get; set; }
        public Int64 mrb { get; set; }
        public String unused { get; set; }

        readonly private List<string> _names = new List<string> { "*RIGID_DEFORMABLE_D2R" };
        public List<string> Names { get { return _names; } }
        private List<string> _options = new List<string>();
        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// The keyword text here must stay the same as the entry in Names.
        /// </summary>
        public override string ToString()
        {
            return "*RIGID_DEFORMABLE_D2R\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, String, int>>
            {
                Tuple.Create<Func<object>, String, int>(()=>pid ,"pid", 10),
                Tuple.Create<Func<object>, String, int>(()=>mrb ,"mrb", 10),
                Tuple.Create<Func<object>, String, int>(()=> unused ,"unused", 60)
            };
        }

    }
}
