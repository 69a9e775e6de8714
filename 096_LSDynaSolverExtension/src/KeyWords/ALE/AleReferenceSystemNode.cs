/*
 * Models one *ALE_REFERENCE_SYSTEM_NODE keyword: an id, twelve node-id slots, and two string
 * properties used as padding. The layout is described twice. GetDefinition returns a static type
 * table shared by all instances, and GetDefinition2 returns getters over this object's current
 * values. Both tables list the same fifteen entries in the same order with the same widths, so the
 * properties and both tables must change together. ToString writes the keyword line and then
 * appends this.writeDyna().
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.ALE
{
    public class AleReferenceSystemNode : IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Hands out the shared static list, not a copy, so callers must not modify it.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
        public long id { get; set; }
        public string unused1 { get; set; }
        public long nid1 { get; set; }
        public long nid2 { get; set; }
        public long nid3 { get; set; }
        public long nid4 { get; set; }
        public long nid5 { get; set; }
        public long nid6 { get; set; }
        public long nid7 { get; set; }
        public long nid8 { get; set; }
        public long nid9 { get; set; }
        public long nid10 { get; set; }
        public long nid11 { get; set; }
        public long nid12 { get; set; }
        public string unused2 { get; set; }
        /// <summary>
        /// The widths are arranged so each run fills 80 characters. id (10) plus unused1 (70) makes
        /// 80. nid1 to nid8 at 10 each makes 80. nid9 to nid12 (40) plus unused2 (40) makes 80, for
        /// 240 in all.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type,string,int>>
        {
            Tuple.Create(typeof(Int64),"id",10),
            Tuple.Create(typeof(string),"unused1",70),
            Tuple.Create(typeof(Int64),"nid1",10),
            Tuple.Create(typeof(Int64),"nid2",10),
            Tuple.Create(typeof(Int64),"nid3",10),
            Tuple.Create(typeof(Int64),"nid4",10),
            Tuple.Create(typeof(Int64),"nid5",10),
            Tuple.Create(typeof(Int64),"nid6",10),
            Tuple.Create(typeof(Int64),"nid7",10),
            Tuple.Create(typeof(Int64),"nid8",10),
            Tuple.Create(typeof(Int64),"nid9",10),
            Tuple.Create(typeof(Int64),"nid10",10),
            Tuple.Create(typeof(Int64),"nid11",10),
            Tuple.Create(typeof(Int64),"nid12",10),
            Tuple.Create(typeof(string),"unused2",40)
        };

        /// <summary>
        /// Returns a fresh list on every call. Its lambdas read this instance's properties at the
        /// moment each getter runs, and each entry mirrors the Mydef entry at the same position.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>,string,int>>
            {
               Tuple.Create<Func<object>, string,int>(() => id,"id",10),
               Tuple.Create<Func<object>, string,int>(() => unused1,"unused1",70),
               Tuple.Create<Func<object>, string,int>(() => nid1,"nid1",10),
               Tuple.Create<Func<object>, string,int>(() => nid2,"nid2",10),
               Tuple.Create<Func<object>, string,int>(() => nid3,"nid3",10),
               Tuple.Create<Func<object>, string,int>(() => nid4,"nid4",10),
               Tuple.Create<Func<object>, string,int>(() => nid5,"nid5",10),
               Tuple.Create<Func<object>, string,int>(() => nid6,"nid6",10),
               Tuple.Create<Func<object>, string,int>(() => nid7,"nid7",10),
               Tuple.Create<Func<object>, string,int>(() => nid8,"nid8",10),
               Tuple.Create<Func<object>, string,int>(() => nid9,"nid9",10),
               Tuple.Create<Func<object>, string,int>(() => nid10,"nid10",10),
               Tuple.Create<Func<object>, string,int>(() => nid11,"nid11",10),
               Tuple.Create<Func<object>, string,int>(() => nid12,"nid12",10),
               Tuple.Create<Func<object>, string,int>(() => unused2,"unused2",40)
            };
        }
        /// <summary>
        /// Initialised empty so that Options is non-null by default. ToString in this class does
        /// not consult it.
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
        /// The keyword line never changes; only the writeDyna output depends on the property
        /// values.
        /// </summary>
        public override string ToString()
        {
            var myRet = "*ALE_REFERENCE_SYSTEM_NODE" + "\n";
            myRet = myRet + this.writeDyna();
            return myRet;
        }

        readonly List<string> _names = new List<string>
        {
            "*ALE_REFERENCE_SYSTEM_NODE"
        };
    }
}
