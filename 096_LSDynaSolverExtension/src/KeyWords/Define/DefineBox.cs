/*
 * Describes a box keyword as eight fixed-width fields and renders it as text headed by
 * *DEFINE_BOX. The fields are described twice. A static list gives each field's type, name and
 * width. A per-instance list pairs each name and width with a getter on the matching property.
 * ToString puts the header line before the text writeDyna returns for this instance.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Define
{
    public class DefineBox : IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// One list is shared by every instance, and GetDefinition hands out this same object, so a
        /// change made through it is seen by all boxes. The widths add up to 80: eight fields of
        /// 10.
        /// </summary>
        private static List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof (Int64), "ID",10),
            Tuple.Create<Type, string, int>(typeof (Double), "xmn",10),
            Tuple.Create<Type, string, int>(typeof (Double), "xmx",10),
            Tuple.Create<Type, string, int>(typeof (Double), "ymn",10),
            Tuple.Create<Type, string, int>(typeof (Double), "ymx",10),
            Tuple.Create<Type, string, int>(typeof (Double), "zmn",10),
            Tuple.Create<Type, string, int>(typeof (Double), "zmx",10),
            Tuple.Create<Type, string, int>(typeof (Int64), "unused1",10)
        };

        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<string> Names
        {
            // A new list is built on each read, so adding to the returned list changes nothing
            // that later reads see.
            get { return new List<string> { "*DEFINE_BOX" }; }
        }

        private List<string> _options = new List<string>();
        /// <summary>
        /// The getter returns the stored list, so options set here come back out and additions to
        /// the returned list are kept.
        /// </summary>
        public List<string> Options
        {
            get { return _options;}
            set { _options = value; }
        }

        /*************** Keyword Container ***************/

        public Int64 ID { get; set; }
        public Double xmn { get; set; }
        public Double xmx { get; set; }
        public Double ymn { get; set; }
        public Double ymx { get; set; }
        public Double zmn { get; set; }
        public Double zmx { get; set; }
        public String unused1 { get; set; }

        public override string ToString()
        {
            return "*DEFINE_BOX\n" + this.writeDyna();
        }

        /// <summary>
        /// Each lambda reads its property when invoked, not when the list is built, so values set
        /// after this call still show up through the getters.
        /// </summary>
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, String, int>>
            {
                Tuple.Create<Func<object>, String, int>(()=>ID ,"ID", 10),
                Tuple.Create<Func<object>, String, int>(()=>xmn ,"xmn", 10),
                Tuple.Create<Func<object>, String, int>(()=>xmx ,"xmx", 10),
                Tuple.Create<Func<object>, String, int>(()=>ymn ,"ymn", 10),
                Tuple.Create<Func<object>, String, int>(()=>ymx ,"ymx", 10),
                Tuple.Create<Func<object>, String, int>(()=>zmn ,"zmn", 10),
                Tuple.Create<Func<object>, String, int>(()=>zmx ,"zmx", 10),
                Tuple.Create<Func<object>, String, int>(()=>unused1 ,"unused1", 10)
            };
        }
    }
}
