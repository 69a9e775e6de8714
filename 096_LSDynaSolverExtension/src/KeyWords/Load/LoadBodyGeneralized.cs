using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Load
{
    /// <summary>
    /// Writes *LOAD_BODY_GENERALIZED as two 80 column cards: n1 through unused1, then ax through
    /// unused2, where the six values of 10 plus 20 make 80.
    /// </summary>
    public class LoadBodyGeneralized : FemLoad, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Definition of the class attributes
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
            new Tuple<Type, String, int>(typeof(long), "n1", 10), //0
            new Tuple<Type, String, int>(typeof(long), "n2", 10), //1
            new Tuple<Type, String, int>(typeof(long), "lcid", 10), //2
            new Tuple<Type, String, int>(typeof(long), "lciddr", 10), //3
            new Tuple<Type, String, int>(typeof(Double), "xc", 10),   //4
            new Tuple<Type, String, int>(typeof(Double), "yc", 10),   //5
            new Tuple<Type, String, int>(typeof(Double), "zc", 10),   //6
            new Tuple<Type, String, int>(typeof(String), "unused1", 10), //7
            new Tuple<Type, String, int>(typeof(Double), "ax", 10),   //8
            new Tuple<Type, String, int>(typeof(Double), "ay", 10),   //9
            new Tuple<Type, String, int>(typeof(Double), "az", 10),   //10
            new Tuple<Type, String, int>(typeof(Double), "omgx", 10),   //11
            new Tuple<Type, String, int>(typeof(Double), "omgy", 10),   //12
            new Tuple<Type, String, int>(typeof(Double), "omgz", 10),   //13
            new Tuple<Type, String, int>(typeof(String), "unused2", 20) //14
        };

        /// <summary>
        /// Definition of the class attributes
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            // The static list is shared by every instance.
            return Mydef;
        }


        /// <summary>
        /// First node ID
        /// </summary>
        public long n1 { get; set; }
        /// <summary>
        /// Second node ID
        /// </summary>
        public long n2 { get; set; }


        /// <summary>
        /// Load curve ID defining load distribution with time
        /// Each direction has its own curve but we only use the same one for all directions
        /// </summary>
        public long lcid { get; set; }


        /// <summary>
        /// Load curve ID defining applied loading rate vs time 
        /// for dynamic relaxation phase only.
        /// </summary>
        public long lciddr { get; set; }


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
        /// unused
        /// </summary>
        public string unused1 { get; set; }

        /// <summary>
        /// acceleration in x-direction
        /// </summary>
        public double ax { get; set; }

        /// <summary>
        /// acceleration in y-direction
        /// </summary>
        public double ay { get; set; }

        /// <summary>
        /// acceleration in z-direction
        /// </summary>
        public double az { get; set; }

        /// <summary>
        /// angular velocity about x-axis
        /// </summary>
        public double omgx { get; set; }

        /// <summary>
        /// angular velocity about y-axis
        /// </summary>
        public double omgy { get; set; }

        /// <summary>
        /// angular velocity about z-axis
        /// </summary>
        public double omgz { get; set; }

        /// <summary>
        /// unused
        /// </summary>
        public string unused2 { get; set; }

        /// <summary>
        /// Other options for this keyword
        /// </summary>
        private List<String> _options = new List<String>();

        /// <summary>
        /// Keyword name
        /// </summary>
        private readonly List<String> _names = new List<String>{ "BODY_GENERALIZED" };
        public List<String> Names
        {
            get
            {
                return _names;
            }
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

        public override string ToString()
        {
            // Options are ignored and the header text is fixed.
            return "*LOAD_BODY_GENERALIZED\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Fifteen entries; the ordering must stay in step with Mydef so that each card break
            // falls after the eighth field.
            return new List<Tuple<Func<Object>, String, int>>{
                new Tuple<Func<object>, string, int>( () => n1, "n1", 10),
                new Tuple<Func<object>, string, int>( () => n2, "n2", 10),
                new Tuple<Func<object>, string, int>( () =>  lcid, "lcid", 10),
                new Tuple<Func<object>, string, int>( () =>  lciddr, "lciddr",10),
                new Tuple<Func<object>, string, int>( () =>  xc, "xc", 10),
                new Tuple<Func<object>, string, int>( () =>  yc, "yc", 10),
                new Tuple<Func<object>, string, int>( () =>  zc, "zc", 10),
                new Tuple<Func<object>, string, int>( () =>  unused1, "unused1", 10),
                new Tuple<Func<object>, string, int>( () =>  ax, "ax", 10),
                new Tuple<Func<object>, string, int>( () =>  ay, "ay", 10),
                new Tuple<Func<object>, string, int>( () =>  az, "az", 10),
                new Tuple<Func<object>, string, int>( () =>  omgx, "omgx", 10),
                new Tuple<Func<object>, string, int>( () =>  omgy, "omgy", 10),
                new Tuple<Func<object>, string, int>( () =>  omgz, "omgz", 10),
                new Tuple<Func<object>, string, int>( () =>  unused2, "unused2", 20)
        };    
        }
    }
}
