/*
 * Models one *ALE_REFERENCE_SYSTEM_GROUP keyword as sixteen public properties, and describes them
 * in two parallel tables. GetDefinition returns a static type/name/width table that every instance
 * shares. GetDefinition2 returns getters bound to this instance, with the same names and widths in
 * the same order. Adding, removing or moving a field therefore means editing the property list and
 * both tables together. ToString emits the fixed keyword line and then appends the text from
 * this.writeDyna().
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.ALE
{
    public class AleReferenceSystemGroup : IKeyWord, IKeyWordSubset 
    {
        public long sid { get; set; }
        public long stype { get; set; }
        public long prtype { get; set; }
        public long prid { get; set; }
        public long bctran { get; set; }
        public long bcexp { get; set; }
        public long bcrot { get; set; }
        public long icr { get; set; }
        public double xc { get; set; }
        public double yc { get; set; }
        public double zc { get; set; }
        public long explim { get; set; }
        public long efac { get; set; }
        public string unused1 { get; set; }
        public long frcpad { get; set; }
        public long iexpnd { get; set; }

        /// <summary>
        /// Each entry holds a column type, a property name and a field width. All sixteen widths
        /// are 10, which totals 160 characters, or two runs of eight 80-character fields: sid to
        /// icr, then xc to iexpnd.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(Int64),"sid",10),
            Tuple.Create(typeof(Int64),"stype",10),
            Tuple.Create(typeof(Int64),"prtype",10),
            Tuple.Create(typeof(Int64),"prid",10),
            Tuple.Create(typeof(Int64),"bctran",10),
            Tuple.Create(typeof(Int64),"bcexp",10),
            Tuple.Create(typeof(Int64),"bcrot",10),
            Tuple.Create(typeof(Int64),"icr",10),
            Tuple.Create(typeof(Double),"xc",10),
            Tuple.Create(typeof(Double),"yc",10),
            Tuple.Create(typeof(Double),"zc",10),
            Tuple.Create(typeof(Int64),"explim",10),
            Tuple.Create(typeof(Int64),"efac",10),
            Tuple.Create(typeof(string),"unused1",10),
            Tuple.Create(typeof(Int64),"frcpad",10),
            Tuple.Create(typeof(Int64),"iexpnd",10)
        };
        /// <summary>
        /// Returns the static list itself, not a copy, so a change made through it alters the
        /// definition seen by every instance.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Builds a new list on each call. The lambdas capture this, so each getter reads its
        /// property when it is invoked, not when the list is built. The entries must match Mydef
        /// one for one in name, order and width.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
               Tuple.Create<Func<object>, string,int>(() => sid,"sid",10),
               Tuple.Create<Func<object>, string,int>(() => stype,"stype",10),
               Tuple.Create<Func<object>, string,int>(() => prtype,"prtype",10),
               Tuple.Create<Func<object>, string,int>(() => prid,"prid",10),
               Tuple.Create<Func<object>, string,int>(() => bctran,"bctran",10),
               Tuple.Create<Func<object>, string,int>(() => bcexp,"bcexp",10),
               Tuple.Create<Func<object>, string,int>(() => bcrot,"bcrot",10),
               Tuple.Create<Func<object>, string,int>(() => icr,"icr",10),
               Tuple.Create<Func<object>, string,int>(() => xc,"xc",10),
               Tuple.Create<Func<object>, string,int>(() => yc,"yc",10),
               Tuple.Create<Func<object>, string,int>(() => zc,"zc",10),
               Tuple.Create<Func<object>, string,int>(() => explim,"explim",10),
               Tuple.Create<Func<object>, string,int>(() => efac,"efac",10),
               Tuple.Create<Func<object>, string,int>(() => unused1,"unused1",10),
               Tuple.Create<Func<object>, string,int>(() => frcpad,"frcpad",10),
               Tuple.Create<Func<object>, string,int>(() => iexpnd,"iexpnd",10)
            };
        }
        /// <summary>
        /// Starts as an empty list, so Options is not null unless a caller assigns null. The setter
        /// replaces the reference outright, and ToString here never reads it.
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
        /// The header line is constant and independent of Options. Only the appended writeDyna text
        /// varies with the property values.
        /// </summary>
        public override string ToString()
        {
            var myRet = "*ALE_REFERENCE_SYSTEM_GROUP" + "\n";
            myRet = myRet + this.writeDyna();
            return myRet;
        }

        /// <summary>
        /// An instance field initializer runs before any constructor body, so Names is filled even
        /// though this field is declared after it.
        /// </summary>
        readonly List<string> _names = new List<string>
        {
            "*ALE_REFERENCE_SYSTEM_GROUP"
        };
    }
}
