using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Load
{
    /// <summary>
    /// Writes a node load card of eight 10 column fields, 80 columns in all.
    /// </summary>
    public class LoadNode : FemLoad, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Definition of the class attributes
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
            new Tuple<Type, String, int>(typeof(long), "nid", 10), //0
            new Tuple<Type, String, int>(typeof(long), "dof", 10), //1
            new Tuple<Type, String, int>(typeof(long), "lcid", 10), //2
            new Tuple<Type, String, int>(typeof(Double), "sf", 10), //3
            new Tuple<Type, String, int>(typeof(long), "cid", 10),    //4
            new Tuple<Type, String, int>(typeof(long), "m1", 10),   //5
            new Tuple<Type, String, int>(typeof(long), "m2", 10),   //6
            new Tuple<Type, String, int>(typeof(long), "m3", 10)   //7
        };



        /// <summary>
        /// Get definition of the class attributes
        /// </summary>
        /// <returns>definition of the class attributes</returns>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            // The layout is shared and static.
            return Mydef;
        }



        /// <summary>
        /// Node ID
        /// </summary>
        public long nid { get; set; }

        /// <summary>
        /// Degree of freedom
        /// </summary>
        public long dof { get; set; }

        /// <summary>
        /// Load curve ID defining load distribution with time
        /// </summary>
        public long lcid { get; set; }

        /// <summary>
        /// Scale factor for curve lcid
        /// </summary>
        public double sf { get; set; }

        /// <summary>
        /// Coordinate system ID defining load directions
        /// </summary>
        public long cid { get; set; }

        /// <summary>
        /// m1, m2 and m3 fill the last three columns of the card.
        /// </summary>
        public long m1 { get; set; }

        public long m2 { get; set; }
        public long m3 { get; set; }


        /// <summary>
        /// Keyword name
        /// </summary>
        private readonly List<String> _names = new List<String>{ "*LOAD_NODE_SET" };

        /// <summary>
        /// The names list holds the full set form, but ToString builds the header from Options
        /// instead.
        /// </summary>
        public List<String> Names
        {
            get
            {
                return _names;
            }
        }

        /// <summary>
        /// Other options of this keyword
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
            String options = "";
            // Only the first option is used; with no options the header is "*LOAD_NODE" with
            // no suffix.
            if (_options != null && _options.Count > 0)
                options = _options[0];
            String options2 = "*LOAD_NODE" + (String.IsNullOrEmpty(options) ? "" : "_" + options);

            // The header and its option suffix come first, followed by the field card.
            return options2 + "\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Definition for LSDYNA
        /// Functions are constructed on the fly (at execution time)
        /// to always be up to date.
        /// </summary>
        /// <returns>Definition for LSDyna</returns>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {

            // The order and widths must match Mydef.
            return new List<Tuple<Func<object>, String, int>>{ 
            new Tuple<Func<object>, string, int>( () => nid, "nid", 10), 
            new Tuple<Func<object>, string, int>( () => dof, "dof", 10), 
            new Tuple<Func<object>, string, int>( () => lcid, "lcid", 10), 
            new Tuple<Func<object>, string, int>( () => sf , "sf", 10), 
            new Tuple<Func<object>, string, int>( () => cid , "cid",  10), 
            new Tuple<Func<object>, string, int>( () => m1 , "m1", 10), 
            new Tuple<Func<object>, string, int>( () =>  m2 , "m2", 10), 
            new Tuple<Func<object>, string, int>( () => m3 , "m3", 10)
            };
        }

    }
}
