/*
 * Models a plot-state binary output card with eight fields in two 80-column groups: 5×10+30 for
 * the first and 10+70 for the second. The shared static table and the per-call getter list
 * describe the fields in the same order. ToString writes the fixed heading line followed by
 * writeDyna's output for this object.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Automation;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Common;
using Melmedex.ACT.Core;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Database
{
    public class DatabaseBinaryD3Plot : DatabaseItem, IComplexKeyWord, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, String, int>> Mydef;
        public List<Tuple<Type, String, int>> GetDefinition() { return Mydef; }
        public double dt { get; set; }
        public double lcdt { get; set; }
        public long beam { get; set; }
        public long npltc { get; set; }
        public long psetid { get; set; }
        /// <summary>
        /// The 30-column filler ends the first 80-column group, so ioopt starts the second.
        /// </summary>
        public string unused1 { get; set; }
        public long ioopt { get; set; }
        public string unused2 { get; set; }

        static DatabaseBinaryD3Plot()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Double), "dt", 10),
                Tuple.Create(typeof(Double), "lcdt", 10),
                Tuple.Create(typeof(Int64), "beam", 10),
                Tuple.Create(typeof(Int64), "npltc", 10),
                Tuple.Create(typeof(Int64), "psetid", 10),
                Tuple.Create(typeof(string), "unused1", 30),
                Tuple.Create(typeof(Int64), "ioopt", 10),
                Tuple.Create(typeof(string), "unused2", 70),

            };
        }

        private List<String> _options = new List<string>();
        private readonly List<String> _names = new List<string> { "*DATABASE_BINARY_D3PLOT" };
        public List<string> Names { get { return _names; } }
        public List<string> Options { get { return _options; } set { _options = value; } }
        

        /// <summary>
        /// Stored and exposed through MainOption, but ToString uses a fixed heading and never reads
        /// it.
        /// </summary>
        private string _mainoption = "";
        public string MainOption
        {
            get
            {
                return _mainoption;
            }
            set
            {
                _mainoption = value;

            }
        }


        public override string ToString()
        {
            return "*DATABASE_BINARY_D3PLOT\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Returns a new list per call. Each getter reads its property on invocation, and the
        /// entries line up one for one with Mydef, including both filler strings.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => dt), "dt", 10),
                Tuple.Create(new Func<object>(() => lcdt), "lcdt", 10),
                Tuple.Create(new Func<object>(() => beam), "beam", 10),
                Tuple.Create(new Func<object>(() => npltc), "npltc", 10),
                Tuple.Create(new Func<object>(() => psetid), "psetid", 10),
                Tuple.Create(new Func<object>(() => unused1), "unused1", 30),
                Tuple.Create(new Func<object>(() => ioopt), "ioopt", 10),
                Tuple.Create(new Func<object>(() => unused2), "unused2", 70),
            };
        }

    }
}
