/*
 * Represents one inertia element as a fixed-width record whose field widths add up to 160 columns,
 * with string filler fields padding the layout. A static layout gives each field's type, name and
 * width, and GetDefinition2 returns matching getters over the live properties. ToString emits the
 * *ELEMENT_INERTIA header line and then writeDyna's text. Options does not alter the header.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Element
{
    public class ElementInertia : FemElement, IKeyWord, IKeyWordSubset
    {

        /// <summary>
        /// The three 8-column ids plus the 56-column unused1 give 24 + 56 = 80 columns. The seven
        /// 10-column doubles plus the 10-column unused2 give 70 + 10 = 80 more. Removing a filler
        /// shifts every field after it.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "ID", 8),
            Tuple.Create(typeof (long), "nid", 8),
            Tuple.Create(typeof (long), "csid", 8),
            Tuple.Create(typeof (string), "unused1", 56),
            Tuple.Create(typeof (double), "ixx", 10),
            Tuple.Create(typeof (double), "ixy", 10),
            Tuple.Create(typeof (double), "ixz", 10),
            Tuple.Create(typeof (double), "iyy", 10),
            Tuple.Create(typeof (double), "iyz", 10),
            Tuple.Create(typeof (double), "izz", 10),
            Tuple.Create(typeof (double), "mass", 10),
            Tuple.Create(typeof (string), "unused2", 10)

        };

        /// <summary>
        /// Returns the one static list that all instances share, not a copy.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long id { get; set; }
        public long nid { get; set; }
        public long csid { get; set; }
        /// <summary>
        /// This is a filler field. If it is never set, its getter hands null to the writer as the
        /// value.
        /// </summary>
        public string unused1 { get; set; }
        public double ixx { get; set; }
        public double ixy { get; set; }
        public double ixz { get; set; }
        public double iyy { get; set; }
        public double iyz { get; set; }
        public double izz { get; set; }
        public double mass { get; set; }
        public string unused2 { get; set; }

        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*ELEMENT_INERTIA" };

        public List<string> Names
        {
            get { return _names; }
        }

        public List<string> Options
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }

        public override string ToString()
        {
            return "*ELEMENT_INERTIA\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Mirrors Mydef in order and width. Each lambda reads its property when called, so
            // values set after this call still appear.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=> ID, "ID", 8),
                Tuple.Create<Func<object>, string, int>(()=> nid, "nid", 8),
                Tuple.Create<Func<object>, string, int>(()=> csid, "csid", 8),
                Tuple.Create<Func<object>, string, int>(()=> unused1, "unused1", 56),
                Tuple.Create<Func<object>, string, int>(()=> ixx, "ixx", 10),
                Tuple.Create<Func<object>, string, int>(()=> ixy, "ixy", 10),
                Tuple.Create<Func<object>, string, int>(()=> ixz, "ixz", 10),
                Tuple.Create<Func<object>, string, int>(()=> iyy, "iyy", 10),
                Tuple.Create<Func<object>, string, int>(()=> iyz, "iyz", 10),
                Tuple.Create<Func<object>, string, int>(()=> izz, "izz", 10),
                Tuple.Create<Func<object>, string, int>(()=> mass, "mass", 10),
                Tuple.Create<Func<object>, string, int>(()=> unused2, "unused2", 10)
            };
        }
    }
}
