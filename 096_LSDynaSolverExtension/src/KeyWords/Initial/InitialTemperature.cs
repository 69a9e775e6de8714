using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Initial
{
    /// <summary>
    /// A class to represent the *Initial_Temperature_{OPTION} keyword from ls-dyna
    /// </summary>  
    public class InitialTemperature : IKeyWord , IKeyWordSubset
    {
    #region members

        /// <summary>
        /// Match up of the keyword fields to the data structure and their lengths
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Static constructor to set the keyword fields and lengths
        /// </summary>
        static InitialTemperature()
        {
            // Three 10-character fields plus a 50-character filler field add up to one 80-column
            // card.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(long), "nsid", 10),   Tuple.Create(typeof(double), "temp", 10),
                 Tuple.Create(typeof(long), "loc", 10),   Tuple.Create(typeof(string), "unused1", 50)
                        };
        }
        /// <summary>
        /// Function to retrive the keyword fields, lengths and order
        /// </summary>
        /// <returns>A list of tuples type valueName Length</returns>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list, so it must not be modified per instance.
            return Mydef;
        }
    

        /// <summary>
        /// Node set ID. Nodes common between the node set and a SPH particle or FE node are initialized. blank = all.
        /// </summary>
        public long nsid { get; set; } // (I8)
    

        /// <summary>
        /// Temperature (for SPH particles this data is used only for nodes common to SPH nodes.) EQ.0:  initialize to ambient
        /// </summary>
        public double temp { get; set; } // (F10.0)
        /// <summary>
        /// Location where the temperatures are specified. Only applicable to node sets which are common to SPH particles. EQ.0: Temperature is specified for the SPH particle EQ.1: If an SPH particle is common to a FE node, then pass the temperature to the nodes belonging to the elements which are part of the SPH node definition.EQ.2: Temperature is specified for the SPH node. If an SPH particle is common to a FE node, then pass the temperature to that FE node. The SPH node temperature is used only to identify the nodes. EQ.3: Temperature is specified for the SPH node. If an SPH particle is common to an FE node, then pass the temperature to the nodes belonging to the elements which are part of the SPH node definition.
        /// </summary>
        public long loc { get; set; } // (I8)

        /// <summary>
        /// Unused
        /// </summary>
        public string unused1 { get; set; } // (A50)
        /// <summary>
        /// List of the name of options supported
        /// </summary>
        private readonly List<string> _names = new List<string> { "*INITIAL_TEMPERATURE" };
        /// <summary>
        /// Names always holds only the base keyword. The suffix written to the deck comes from
        /// Options.
        /// </summary>
        public List<string> Names => _names;
        /// <summary>
        /// The actual options
        /// </summary>
        private List<string> _options = new List<string>();

        /// <summary>
        /// List of the name of options supported
        /// </summary>
        public List<string> Options { // List of the name of options supported
            get => _options;
            // Options may be set to null; ToString then writes the header with no suffix.
            set => _options = value;
        }
        #endregion
        /// <summary>
        /// Converts evrything to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The header always ends with an underscore, so a suffix from Options is appended
            // directly to it.
            var msg = "*INITIAL_TEMPERATURE_";
            // Only the first option is used, and any further entries are ignored. With a null or
            // empty list the header ends in a bare underscore.
            if (_options != null && _options.Count>0) {
                msg += _options[0] + "\n";
            } else {
                msg += "\n";
            }
               // The card written from the field definitions follows the header line.
               return msg +this.writeDyna();
        }

        /// <summary>
        /// The 50-wide unused1 entry pads the card to 80 columns. Keep its width equal to the one
        /// in Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
  return new List<Tuple<Func<object>, string,int>>{
  Tuple.Create(new Func<object>(()=>this.nsid), "nsid",10),			 
Tuple.Create(new Func<object>(()=>this.temp), "temp",10),			 
Tuple.Create(new Func<object>(()=>this.loc), "loc",10),			 
	Tuple.Create(new Func<object>(()=>this.unused1), "unused1",50),
    };
        }
    }
}
