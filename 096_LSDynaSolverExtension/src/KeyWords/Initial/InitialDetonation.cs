using System.Collections.Generic;
using System;

namespace LSDynaSolverExtension.KeyWords.Initial
{
    /// <summary>
    /// A class to represent the *INITIAL_DETONATION keyword from ls-dyna
    /// </summary>  
    public class InitialDetonation : IKeyWord, IKeyWordSubset
    {
        #region members
        /// <summary>
        /// Match up of the keyword fields to the data structure and their lengths
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Static constructor to set the keyword fields and lengths
        /// </summary>
        static InitialDetonation()
        {
            // pid, x, y, z and lt are 10 characters each (50 in all), and the 30-character filler
            // brings the card to 80 columns.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(long), "pid", 10),   Tuple.Create(typeof(double),"x", 10),
                 Tuple.Create(typeof(double),"y", 10),   Tuple.Create(typeof(double),"z", 10),
                 Tuple.Create(typeof(double), "lt", 10),  Tuple.Create(typeof(string), "unused1", 30)
                        };
        }
        /// <summary>
        /// Function to retrive the keyword fields, lengths and order
        /// </summary>
        /// <returns>A list of tuples type valueName Length</returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list, which is not copied per instance.
            return Mydef;
        }

        /// <summary>
        /// Part ID
        /// </summary>
        public long pid { get; set; } // (I8)
        /// <summary>
        /// x, y and z together give a single point. They are written in the order x, y, z.
        /// </summary>
        public double x { get; set; } // (F10.0)
        public double y { get; set; } // (F10.0)
        public double z { get; set; } // (F10.0)
        public double lt { get; set; } // (F10.0)

        /// <summary>
        /// Filler that pads the card to 80 columns. Its width has to stay 30 in both definitions.
        /// </summary>
        public string unused1 { get; set; } // (A30)

        /// <summary>
        /// names of the options
        /// </summary>
        private readonly List<string> _names = new List<string> { "*INITIAL_DETONATION" };
        /// <summary>
        /// List of the name of options supported
        /// </summary>
        public List<string> Names => _names;
        /// <summary>
        /// The actual options
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// List of the name of options supported
        /// </summary>
        public List<string> Options {
            // List of the name of options supported
            get => _options;
            // Stores the caller's list reference.
            set => _options = value;
        }
        #endregion
        /// <summary>
        /// Converts evrything to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Writes the header line, then one card.
            return "*INITIAL_DETONATION\n" + this.writeDyna();
        }

        /// <summary>
        /// Keep in step with Mydef: six entries, with the same widths and order.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int >>
            {
              Tuple.Create(new Func<object>(() => this.pid), "pid", 10),
                Tuple.Create(new Func<object>(() => this.x), "x", 10),
                Tuple.Create(new Func<object>(() => this.y), "y", 10),
                Tuple.Create(new Func<object>(() => this.z), "z", 10),

                Tuple.Create(new Func<object>(()=>this.lt), "lt",10),			 
                Tuple.Create(new Func<object>(()=>this.unused1), "unused1",30),

            };
        }
    }

}
