/*
 * Extends the dynamic relaxation control keyword with two more fields, drpset and a 70-column
 * string. Its text is a fresh ControlDynamicRelaxation's text followed by this object's writeDyna
 * output.
 */
namespace LSDynaSolverExtension.KeyWords.Control
{
    using System;
    using System.Collections.Generic;

    public class ControlDynamicRelaxation2 : ControlDynamicRelaxation, IKeyWord, IKeyWordSubset
    {


        public long drpset { get; set; }
        public string unused2 { get; set; }

        /// <summary>
        /// Widths 10 and 70 add up to 80 columns.
        /// </summary>
        readonly static List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> { 
        new Tuple<Type, string, int>(typeof(long), "drpset", 10),
        new Tuple<Type, string, int>(typeof(string), "unused2", 70),
         };
        new public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public override string ToString()
        {
            // A new base instance receives this object's fields through DeepCloneFields, and +
            // calls its ToString. No separator is added before writeDyna's text.
            ControlDynamicRelaxation baseCloned = new ControlDynamicRelaxation();
            baseCloned.DeepCloneFields( this);

            return baseCloned + this.writeDyna();
        }
        public new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>{ 
        new Tuple<Func<object>, string, int>(()=>{return drpset;}, "drpset", 10),
        new Tuple<Func<object>, string, int>(()=>{return unused2;}, "unused2", 70),
         };
        }
    }
}
