using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Load
{
    /// <summary>
    /// Writes *LOAD_BODY_ with the direction suffix taken from the first option, then one 80 column
    /// card of eight fields.
    /// </summary>
    public class LoadBody : FemLoad, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Definition of the class attributes
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
            new Tuple<Type, String, int>(typeof(long), "lcid", 10), //0
            new Tuple<Type, String, int>(typeof(Double), "sf", 10), //1
            new Tuple<Type, String, int>(typeof(long), "lciddr", 10),    //2
            new Tuple<Type, String, int>(typeof(Double), "xc", 10), //3
            new Tuple<Type, String, int>(typeof(Double), "yc", 10), //4
            new Tuple<Type, String, int>(typeof(Double), "zc", 10), //5
            new Tuple<Type, String, int>(typeof(long), "cid", 10), //6
            new Tuple<Type, String, int>(typeof(String), "unused1", 10) //7
        };


        /// <summary>
        /// Get defintion of the class attributes
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            // The shared static layout; changing it affects every LoadBody.
            return Mydef;
        }



        /// <summary>
        /// Load curve ID defining load distribution with time
        /// Each direction has its own curve but we only use the same one for all directions
        /// </summary>
        public long lcid { get; set; }
        /// <summary>
        /// Scale factor for curve lcid
        /// 1.0 is no scaling for this keyword
        /// </summary>
        public double sf { get; set; }
        /// <summary>
        /// Load curve ID defining applied loading rate vs time 
        /// for dynamic relaxation phase only.
        /// </summary>
        public long lciddr { get; set; }

        /// <summary>
        /// Other options for this keyword
        /// </summary>
        private List<String> _options = new List<String>();


        /// <summary>
        /// First coordinate for the centrifugal load
        /// </summary>
        public Double xc { get; set; }
        /// <summary>
        /// Second coordinate
        /// </summary>
        public Double yc { get; set; }
        /// <summary>
        /// Third coordinate
        /// </summary>
        public Double zc { get; set; }

        /// <summary>
        /// Coordinate system id.
        /// </summary>
        public long cid { get; set; }

        /// <summary>
        /// This field is written in the last 10 columns of the card.
        /// </summary>
        public string unused1 { get; set; }

        /// <summary>
        /// Keyword name
        /// </summary>
        private readonly List<String> _names = new List<String>{ "BODY" };
        public List<String> Names
        {
            get
            {
                return _names;
            }
        }

        public override string ToString()
        {
            String options = "*LOAD_BODY_";
            // Only the first option is used. With null or empty options the header ends in a bare
            // underscore, "*LOAD_BODY_".
            if (_options != null && _options.Count > 0)
                options = options + _options[0] + "\n";
            else
                options += "\n";
            // The header line comes first, then the field card.
            return options + KeyWordExtensionMethodClass.writeDyna(this);
        }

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

        public  List<Tuple<Func<Object>,String,int>> GetDefinition2()
        {
            // The names and widths here must match Mydef: 8 fields of 10 columns each, 80 columns
            // in all.
            return new List<Tuple<Func<Object>, String, int>>
            { 
                new Tuple<Func<Object>, String,int>( () => lcid, "lcid", 10), 
                new Tuple<Func<Object>,String,int>( () => sf, "sf", 10), 
                new Tuple<Func<Object>,String,int>( () =>  lciddr, "lciddr", 10), 
                new Tuple<Func<Object>,String,int>( () =>  xc, "xc", 10), 
                new Tuple<Func<Object>,String,int>( ()  =>  yc, "yc", 10), 
                new Tuple<Func<Object>,String,int>( () =>  zc, "zc", 10), 
                new Tuple<Func<Object>,String,int>( () =>  cid, "cid", 10), 
                new Tuple<Func<Object>,String,int>( () =>  unused1, "unused1", 10)
            };
        }
    }
}
