using System;
using System.Linq;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Deformable
{
    /// <summary>
    /// Card for a rigid-to-deformable switch: a 10-wide pid, then 70 unused columns.
    /// </summary>
    public class RigidToDeformableR2D : IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// 10 + 70 = 80 columns, one row.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof (Int64), "pid",10),
            Tuple.Create<Type, string, int>(typeof(String), "unused",70)
        };
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        /*************** Keyword Container ***************/
        /// <summary>
        /// Part id of the rigid part that is to be converted to deformable. Please note that the part ID has to be a known part ID defined within another *PART definition and cannot be taken from the array of available part IDs like for other cards.
        /// </summary>
        public Int64 pid { get; set; }
        public String unused { get; set; }

        readonly private List<string> _names = new List<string> { "*RIGID_DEFORMABLE_R2D" };
        public List<string> Names { get { return _names; } }
        private List<string> _options = new List<string>();
        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// The header string is repeated from _names; keep the two equal.
        /// </summary>
        public override string ToString()
        {
            return "*RIGID_DEFORMABLE_R2D\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, String, int>>
            {
                Tuple.Create<Func<object>, String, int>(()=>pid ,"pid", 10),
                Tuple.Create<Func<object>, String, int>(()=> unused ,"unused", 70)
            };
        }

    }
}
