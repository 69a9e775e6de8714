/*
 * Holds up to eight IDs for a *DELETE_CONTACT keyword, each in a 10-character field, and renders
 * them after that header. Only IKeyWordSubset is implemented, so the class has no Names or
 * Options. Its static list and its per-instance list give the same names in the same order.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Delete
{
    /// <summary>
    /// The instance methods are from the interface IkeyWordSubset
    /// </summary>
    public class DeleteContact : IKeyWordSubset
    {
        /// <summary>
        /// This static list is shared by all instances; 8 fields of 10 characters make 80.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof (Int64), "id1", 10),
            Tuple.Create<Type, string, int>(typeof (Int64), "id2", 10),
            Tuple.Create<Type, string, int>(typeof (Int64), "id3", 10),
            Tuple.Create<Type, string, int>(typeof (Int64), "id4", 10),
            Tuple.Create<Type, string, int>(typeof (Int64), "id5", 10),
            Tuple.Create<Type, string, int>(typeof (Int64), "id6", 10),
            Tuple.Create<Type, string, int>(typeof (Int64), "id7", 10),
            Tuple.Create<Type, string, int>(typeof (Int64), "id8", 10)
        };

        /// <summary>
        /// Implemented explicitly, so it can only be called through an IKeyWordSubset reference,
        /// not on a DeleteContact variable.
        /// </summary>
        List<Tuple<Type, String, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// The Int64 IDs default to 0, so an unset slot holds 0 rather than being absent.
        /// </summary>
        public Int64 id1 { get; set; }
        public Int64 id2 { get; set; }
        public Int64 id3 { get; set; }
        public Int64 id4 { get; set; }
        public Int64 id5 { get; set; }
        public Int64 id6 { get; set; }
        public Int64 id7 { get; set; }
        public Int64 id8 { get; set; }


        public override string ToString()
        {
            return "*DELETE_CONTACT\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            // Each getter reads its property at call time, so this list reflects later changes to
            // id1 through id8.
            return new List<Tuple<Func<object>, String, int>>
            {
                Tuple.Create<Func<object>, String, int>(()=>id1 ,"id1", 10),
                Tuple.Create<Func<object>, String, int>(()=>id2 ,"id2", 10),
                Tuple.Create<Func<object>, String, int>(()=>id3 ,"id3", 10),
                Tuple.Create<Func<object>, String, int>(()=>id4 ,"id4", 10),
                Tuple.Create<Func<object>, String, int>(()=>id5 ,"id5", 10),
                Tuple.Create<Func<object>, String, int>(()=>id6 ,"id6", 10),
                Tuple.Create<Func<object>, String, int>(()=>id7 ,"id7", 10),
                Tuple.Create<Func<object>, String, int>(()=>id8 ,"id8", 10),
            };
        }

    }



}
