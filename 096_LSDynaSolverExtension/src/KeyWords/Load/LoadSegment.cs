using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Load
{
    /// <summary>
    /// Writes *LOAD_SEGMENT as eight 10 column fields, 80 columns in all.
    /// </summary>
    public class LoadSegment : FemLoad, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Definition of the class attributes
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
            new Tuple<Type, String, int>(typeof(long), "lcid", 10), //0
            new Tuple<Type, String, int>(typeof(Double), "sf", 10), //1
            new Tuple<Type, String, int>(typeof(Double), "at", 10), //2
            new Tuple<Type, String, int>(typeof(long), "n1", 10),    //3
            new Tuple<Type, String, int>(typeof(long), "n2", 10), //4
            new Tuple<Type, String, int>(typeof(long), "n3", 10), //5
            new Tuple<Type, String, int>(typeof(long), "n4", 10), //6
            new Tuple<Type, String, int>(typeof(long), "n5", 10)  //7
        };


        /// <summary>
        /// Get definition of the class attributes
        /// </summary>
        /// <returns>definition of the class attributes</returns>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            // The static list is shared by every instance.
            return Mydef;
        }




        /// <summary>
        /// Load curve ID defining load distribution with time
        /// </summary>
        public long lcid { get; set; }

        /// <summary>
        /// Scale factor for curve lcid
        /// </summary>
        public double sf { get; set; }

        /// <summary>
        /// Start time
        /// </summary>
        public double at { get; set; }


        /// <summary>
        /// Node ID 1
        /// </summary>
        public long n1 { get; set; }
        /// <summary>
        /// Node ID 2
        /// </summary>
        public long n2 { get; set; }
        /// <summary>
        /// Not used for shell elements or beams
        /// </summary>
        public long n3 { get; set; }
        /// <summary>
        /// Not used for shell elements or beams
        /// </summary>
        public long n4 { get; set; }
        /// <summary>
        /// Written in the eighth and last column.
        /// </summary>
        public long n5 { get; set; }

        /// <summary>
        /// Keyword name
        /// </summary>
        private readonly List<String> _names = new List<String>{ "SEGMENT" };

        public List<String> Names
        {
            get
            {
                return _names;
            }
        }

        /// <summary>
        /// Other options
        /// </summary>
        private List<String> _options = new List<String>();

        public List<String> Options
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

        public override String ToString()
        {
            // The header text is fixed and Options is not used.
            return "*LOAD_SEGMENT\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<Object>, string, int>> GetDefinition2()
        {
            // The order must match Mydef: lcid, sf, at, then n1 through n5.
            return new List<Tuple<Func<object>, string, int>>{
                new Tuple<Func<object>, string, int>(() => lcid, "lcid", 10),
                new Tuple<Func<object>, string, int>( () => sf, "sf", 10),
                new Tuple<Func<object>, string, int>( () => at, "at", 10),
                new Tuple<Func<object>, string, int>( () => n1, "n1", 10),
                new Tuple<Func<object>, string, int>( () => n2, "n2", 10),
                new Tuple<Func<object>, string, int>( () => n3, "n3", 10),
                new Tuple<Func<object>, string, int>( () => n4, "n4", 10),
                new Tuple<Func<object>, string, int>( () => n5, "n5", 10)
                };
        }
    }
}
