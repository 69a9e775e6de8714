/*
 * Holds the fields of a *DEFINE_BOX_DRAWBEAD keyword and renders them after that header. Field
 * order, names and 10-character widths appear twice, in the same order: once as a static list of
 * types and once as per-instance getters. ToString adds the header line and then whatever
 * writeDyna produces for this object.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Define
{
    public class DefineBoxDrawbead : IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// This list is static and shared by all instances, and GetDefinition returns this very
        /// list. Eight entries of width 10 make 80 characters.
        /// </summary>
        private static List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof (Int64), "ID",10),
            Tuple.Create<Type, string, int>(typeof (Int64), "pid",10),
            Tuple.Create<Type, string, int>(typeof (Int64), "sid",10),
            Tuple.Create<Type, string, int>(typeof (Int64), "idir",10),
            Tuple.Create<Type, string, int>(typeof (Int64), "stype",10),
            Tuple.Create<Type, string, int>(typeof (Double), "radius",10),
            Tuple.Create<Type, string, int>(typeof (Int64), "cid",10),
            Tuple.Create<Type, string, int>(typeof (String), "unused1",10)
        };

        /// <summary>
        /// Numeric properties start at 0 and unused1 at null until they are set.
        /// </summary>
        public Int64 ID { get; set; }
        public Int64 pid { get; set; }
        public Int64 sid { get; set; }
        public Int64 idir { get; set; }
        public Int64 stype { get; set; }
        public Double radius { get; set; }
        public Int64 cid { get; set; }
        public String unused1 { get; set; }


        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// A fresh list is built on each call. Every lambda captures this instance and reads its
        /// property at call time, so later assignments are picked up.
        /// </summary>
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, String, int>>
            {
                Tuple.Create<Func<object>, String, int>(()=>ID ,"ID", 10),
                Tuple.Create<Func<object>, String, int>(()=>pid ,"pid", 10),
                Tuple.Create<Func<object>, String, int>(()=>sid ,"sid", 10),
                Tuple.Create<Func<object>, String, int>(()=>idir ,"idir", 10),
                Tuple.Create<Func<object>, String, int>(()=>stype ,"stype", 10),
                Tuple.Create<Func<object>, String, int>(()=>radius ,"radius", 10),
                Tuple.Create<Func<object>, String, int>(()=>cid ,"cid", 10),
                Tuple.Create<Func<object>, String, int>(()=>unused1 ,"unused1", 10),
            };
       
        }


        public List<string> Names
        {
            // Returns a new single-item list on every read, so changes to it are not kept.
            get { return new List<string> { "*DEFINE_BOX_DRAWBEAD" }; }
        }

        private List<string> _options = new List<string>();
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        /*************** Keyword Container ***************/


        public override string ToString()
        {
            return "*DEFINE_BOX_DRAWBEAD\n" + this.writeDyna();
        }

    }
}
