using System;
using System.Linq;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Deformable
{
    /// <summary>
    /// Card that switches a part from deformable to rigid: pid, mrb and ptype at 10 columns each,
    /// then 50 unused columns to fill 80.
    /// </summary>
    public class DeformableToRigid : IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// 10 + 10 + 10 + 50 = 80 columns; the unused field only pads the row.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof (Int64), "pid",10),
            Tuple.Create<Type, string, int>(typeof (Int64), "mrb",10),
            Tuple.Create<Type, string, int>(typeof (string), "ptype",10),
            Tuple.Create<Type, string, int>(typeof(string), "unused",50)
        };
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        /*************** Keyword Container ***************/
        /// <summary>
        /// Part id of the deformable part that is to be converted from deformable to rigid. Please note that the part ID has to be a known part ID defined within another *PART definition and cannot be taken from the array of available part IDs like for other cards.
        /// </summary>
        public Int64 pid { get; set; }
        /// <summary>
        /// Written as a plain integer in the second 10-wide column.
        /// </summary>
        public Int64 mrb { get; set; }
        public String ptype { get; set; }
        public String unused { get; set; }

        readonly private List<string> _names = new List<string> {"*DEFORMABLE_TO_RIGID"};

        public List<string> Names { get { return _names; } }
        private List<string> _options = new List<string>();
        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// Header line, then the single field row.
        /// </summary>
        public override string ToString()
        {
            return "*DEFORMABLE_TO_RIGID\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, String, int>>
            {
                Tuple.Create<Func<object>, String, int>(()=>pid ,"pid", 10),
                Tuple.Create<Func<object>, String, int>(()=>mrb ,"mrb", 10),
                Tuple.Create<Func<object>, String, int>(()=> ptype ,"ptype", 10),
                Tuple.Create<Func<object>, String, int>(()=> unused ,"unused", 50)
            };
        }

    }
}
