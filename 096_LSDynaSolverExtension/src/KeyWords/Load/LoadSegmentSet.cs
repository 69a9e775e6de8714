using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Load
{
    /// <summary>
    /// Writes *LOAD_SEGMENT_SET as 10+10+10+10+10+30 columns, which adds up to 80.
    /// </summary>
    public class LoadSegmentSet : FemLoad, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Definition of the class attributes
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
            new Tuple<Type, String, int>(typeof(long), "ssid", 10), //0
            new Tuple<Type, String, int>(typeof(long), "lcid", 10), //1
            new Tuple<Type, String, int>(typeof(Double), "sf", 10), //2
            new Tuple<Type, String, int>(typeof(Double), "at", 10), //3
            new Tuple<Type, String, int>(typeof(Double), "dt", 10),    //4
            new Tuple<Type, String, int>(typeof(String), "unused1", 30) //5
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
        /// Segment set ID
        /// </summary>
        public long ssid { get; set; }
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
        /// End time
        /// </summary>
        public double dt { get; set; }

        /// <summary>
        /// The trailing 30 column field pads the card out to 80.
        /// </summary>
        public string unused1 { get; set; }

        /// <summary>
        /// Keyword name
        /// </summary>
        private readonly List<String> _names = new List<String>{ "SEGMENT_SET" };

        public List<String> Names
        {
            get
            {
                return _names;
            }
        }

        /// <summary>
        /// Other options for this keyword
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
            // Options are ignored and the header is fixed.
            return "*LOAD_SEGMENT_SET\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<Object>, string, int>> GetDefinition2() {
            // The entry widths must match Mydef, and the last one is 30.
            return new List<Tuple<Func<object>, string, int>>{
                new Tuple<Func<object>, string, int>(() => ssid, "ssid", 10),
                new Tuple<Func<object>, string, int>( () => lcid, "lcid", 10),
                new Tuple<Func<object>, string, int>( () => sf, "sf", 10),
                new Tuple<Func<object>, string, int>( () => at, "at", 10),
                new Tuple<Func<object>, string, int>( () => dt, "dt", 10),
                new Tuple<Func<object>, string, int>( () => unused1, "unused1", 30)
                };
        }
    }
}
