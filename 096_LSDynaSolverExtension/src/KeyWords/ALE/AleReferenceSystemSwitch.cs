/*
 * Models one *ALE_REFERENCE_SYSTEM_SWITCH keyword. Its properties are an id, seven double values
 * t1 to t7, eight type values, eight id values, and two string properties used as padding.
 * GetDefinition exposes a static type/name/width table shared by all instances. GetDefinition2
 * produces getters bound to this object, listing the same 26 entries in the same order and widths.
 * Any added or reordered property has to be mirrored in both tables. ToString prefixes the fixed
 * keyword line to the text from this.writeDyna().
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.ALE
{
    public class AleReferenceSystemSwitch : IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Returns the single static list used by every instance, so modifying it would change the
        /// definition for all of them.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
        public long id { get; set; }
        public string unused1 { get; set; }
        /// <summary>
        /// t1 to t7 are the only double-typed fields. Together they span 70 characters, and unused2
        /// pads that run out to 80.
        /// </summary>
        public double t1 { get; set; }
        public double t2 { get; set; }
        public double t3 { get; set; }
        public double t4 { get; set; }
        public double t5 { get; set; }
        public double t6 { get; set; }
        public double t7 { get; set; }
        public string unused2 { get; set; }
        /// <summary>
        /// type1 to type8 fill one full run of eight 10-wide fields, and id1 to id8 fill the next.
        /// </summary>
        public long type1 { get; set; }
        public long type2 { get; set; }
        public long type3 { get; set; }
        public long type4 { get; set; }
        public long type5 { get; set; }
        public long type6 { get; set; }
        public long type7 { get; set; }
        public long type8 { get; set; }
        public long id1 { get; set; }
        public long id2 { get; set; }
        public long id3 { get; set; }
        public long id4 { get; set; }
        public long id5 { get; set; }
        public long id6 { get; set; }
        public long id7 { get; set; }
        public long id8 { get; set; }
        /// <summary>
        /// Four 80-character runs: id (10) plus unused1 (70); t1 to t7 (70) plus unused2 (10);
        /// type1 to type8 (80); id1 to id8 (80). That makes 26 entries and 320 characters in total.
        /// The double entries use typeof(double), which is the same type as Double used in the
        /// other tables.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(Int64),"id",10),
            Tuple.Create(typeof(string),"unused1",70),
            Tuple.Create(typeof(double),"t1",10),
            Tuple.Create(typeof(double),"t2",10),
            Tuple.Create(typeof(double),"t3",10),
            Tuple.Create(typeof(double),"t4",10),
            Tuple.Create(typeof(double),"t5",10),
            Tuple.Create(typeof(double),"t6",10),
            Tuple.Create(typeof(double),"t7",10),
            Tuple.Create(typeof(string),"unused2",10),
            Tuple.Create(typeof(Int64),"type1",10),
            Tuple.Create(typeof(Int64),"type2",10),
            Tuple.Create(typeof(Int64),"type3",10),
            Tuple.Create(typeof(Int64),"type4",10),
            Tuple.Create(typeof(Int64),"type5",10),
            Tuple.Create(typeof(Int64),"type6",10),
            Tuple.Create(typeof(Int64),"type7",10),
            Tuple.Create(typeof(Int64),"type8",10),
            Tuple.Create(typeof(Int64),"id1",10),
            Tuple.Create(typeof(Int64),"id2",10),
            Tuple.Create(typeof(Int64),"id3",10),
            Tuple.Create(typeof(Int64),"id4",10),
            Tuple.Create(typeof(Int64),"id5",10),
            Tuple.Create(typeof(Int64),"id6",10),
            Tuple.Create(typeof(Int64),"id7",10),
            Tuple.Create(typeof(Int64),"id8",10)
        };

        /// <summary>
        /// Creates a new list per call. Each lambda captures this and reads its property only when
        /// invoked, so values set after the list is built are still seen. Names, order and widths
        /// must stay identical to Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
               Tuple.Create<Func<object>, string,int>(() => id,"id",10),
               Tuple.Create<Func<object>, string,int>(() => unused1,"unused1",70),
               Tuple.Create<Func<object>, string,int>(() => t1,"t1",10),
               Tuple.Create<Func<object>, string,int>(() => t2,"t2",10),
               Tuple.Create<Func<object>, string,int>(() => t3,"t3",10),
               Tuple.Create<Func<object>, string,int>(() => t4,"t4",10),
               Tuple.Create<Func<object>, string,int>(() => t5,"t5",10),
               Tuple.Create<Func<object>, string,int>(() => t6,"t6",10),
               Tuple.Create<Func<object>, string,int>(() => t7,"t7",10),
               Tuple.Create<Func<object>, string,int>(() => unused2,"unused2",10),
               Tuple.Create<Func<object>, string,int>(() => type1,"type1",10),
               Tuple.Create<Func<object>, string,int>(() => type2,"type2",10),
               Tuple.Create<Func<object>, string,int>(() => type3,"type3",10),
               Tuple.Create<Func<object>, string,int>(() => type4,"type4",10),
               Tuple.Create<Func<object>, string,int>(() => type5,"type5",10),
               Tuple.Create<Func<object>, string,int>(() => type6,"type6",10),
               Tuple.Create<Func<object>, string,int>(() => type7,"type7",10),
               Tuple.Create<Func<object>, string,int>(() => type8,"type8",10),
               Tuple.Create<Func<object>, string,int>(() => id1,"id1",10),
               Tuple.Create<Func<object>, string,int>(() => id2,"id2",10),
               Tuple.Create<Func<object>, string,int>(() => id3,"id3",10),
               Tuple.Create<Func<object>, string,int>(() => id4,"id4",10),
               Tuple.Create<Func<object>, string,int>(() => id5,"id5",10),
               Tuple.Create<Func<object>, string,int>(() => id6,"id6",10),
               Tuple.Create<Func<object>, string,int>(() => id7,"id7",10),
               Tuple.Create<Func<object>, string,int>(() => id8,"id8",10)
            };
        }
        /// <summary>
        /// Empty by default so that reading Options does not yield null. The setter swaps in the
        /// caller's list, and nothing in this class reads it.
        /// </summary>
        private List<string> _options = new List<string>();
        public virtual List<string> Names
        {
            get
            {
                return _names;
            }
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

        /// <summary>
        /// The header comes from a literal rather than from Names or Options, so changing either
        /// leaves this line unchanged.
        /// </summary>
        public override string ToString()
        {
            var myRet = "*ALE_REFERENCE_SYSTEM_SWITCH" + "\n";
            myRet = myRet + this.writeDyna();
            return myRet;
        }

        /// <summary>
        /// Initialised before any constructor body runs. Names returns this same list instance each
        /// time, so callers who edit it change it for this object.
        /// </summary>
        readonly List<string> _names = new List<string>
        {
            "*ALE_REFERENCE_SYSTEM_SWITCH"
        };
    }
}
