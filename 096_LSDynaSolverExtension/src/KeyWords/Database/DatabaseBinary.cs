/*
 * Models a binary database output card whose heading is chosen at run time. Names lists the
 * accepted suffixes, and MainOption holds the one written after *DATABASE_BINARY_. ToString
 * delegates to writeCard, which builds the heading, copies ID and the six field values into a
 * fresh DatabaseBinary, and appends writeDyna's text for that copy plus whatever writeSubOption
 * returns. The field widths, 5×10+30, make 80 columns.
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
    public class DatabaseBinary : DatabaseItem, IComplexKeyWord, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, String, int>> Mydef;
        public List<Tuple<Type, String, int>> GetDefinition() { return Mydef; }
        public double dt { get; set; }
        public double lcdt { get; set; }
        public long beam { get; set; }
        public long npltc { get; set; }
        public long psetid { get; set; }
        public string unused { get; set; }

        static DatabaseBinary()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Double), "dt", 10),
                Tuple.Create(typeof(Double), "lcdt", 10),
                Tuple.Create(typeof(Int64), "beam", 10),
                Tuple.Create(typeof(Int64), "npltc", 10),
                Tuple.Create(typeof(Int64), "psetid", 10),
                Tuple.Create(typeof(string), "unused", 30),
            };
        }

        private List<String> _options = new List<string>();
        /// <summary>
        /// Holds bare suffixes rather than full keyword names; nothing checks that MainOption is
        /// one of them.
        /// </summary>
        private readonly List<String> _names = new List<string> { "BLSTFOR", "D3DLRF", "D3DUMP", "D3PART", "D3THDT", "FSIFOR", "RUNRSF", "INTFOR", "XTFILE", "D3CRACK", };
        public List<string> Names { get { return _names; } }
        public List<string> Options { get { return _options; } set { _options = value; } }
        
        
        /// <summary>
        /// Starts empty, so an unset MainOption yields the heading *DATABASE_BINARY_ with a
        /// trailing underscore.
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

        /// <summary>
        /// Copies from the argument into this object, whatever the parameter name suggests; Options
        /// and MainOption are left as they are.
        /// </summary>
        internal void DeepCloneFields(DatabaseBinary copy)
        {
            ID = copy.ID;
            dt = copy.dt;
            lcdt = copy.lcdt;
            beam = copy.beam;
            npltc = copy.npltc;
            psetid = copy.psetid;
            unused = copy.unused;
        }

        protected string writeSubOption()
        {
            var combined = "";
            return combined;
        }

        protected string writeCard()
        {
            const string LF = "\n";

            var combined = "*DATABASE_BINARY_" + _mainoption;
            combined += LF;

            // The copy keeps its default Options and an empty MainOption, so only ID and the six
            // field values carry over into the written text.
            var d3plot = new DatabaseBinary();
            d3plot.DeepCloneFields(this);
            combined += KeyWordExtensionMethodClass.writeDyna(d3plot);

            combined += writeSubOption();

            return combined;
        }

        public override string ToString()
        {
            return writeCard();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => dt), "dt", 10),
                Tuple.Create(new Func<object>(() => lcdt), "lcdt", 10),
                Tuple.Create(new Func<object>(() => beam), "beam", 10),
                Tuple.Create(new Func<object>(() => npltc), "npltc", 10),
                Tuple.Create(new Func<object>(() => psetid), "psetid", 10),
                Tuple.Create(new Func<object>(() => unused), "unused", 30),
            };
        }

    }
}
