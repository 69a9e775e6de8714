using System.Collections.Generic;
using System;

namespace LSDynaSolverExtension.KeyWords.Initial
{
    /// <summary>
    /// A class to represent the *INITIAL_VOID_SET keyword from ls-dyna
    /// </summary>  
    public class InitialVoidPart : IKeyWord , IKeyWordSubset
    {
    #region members

    /// <summary>
    /// Match up of the keyword fields to the data structure and their lengths
    /// </summary>
    private static readonly List<Tuple<Type, string, int>> Mydef;
    /// <summary>
    /// Static constructor to set the keyword fields and lengths
    /// </summary>
    static InitialVoidPart()
        {
            // A 10-character set ID followed by a 70-character filler fills one 80-column card.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(long), "psid", 10),   Tuple.Create(typeof(string), "unused1", 70)
                        };
        }
    /// <summary>
    /// Function to retrive the keyword fields, lengths and order
    /// </summary>
    /// <returns>A list of tuples type valueName Length</returns>
    public List<Tuple<Type, string, int>> GetDefinition()
    {
        // Returns the shared static definition.
        return Mydef;
    }

        /// <summary>
        /// Must match Mydef, with psid at width 10 and unused1 at width 70.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
  return new List<Tuple<Func<object>, string,int>>{
  Tuple.Create(new Func<object>(()=>this.psid), "psid",10),			 
	Tuple.Create(new Func<object>(()=>this.unused1), "unused1",70),
    };
        }

        /// <summary>
        /// The _names field is declared further down. Field initializers run before any member is
        /// used, so this is already filled when it is read.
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
            // Assigning shares the caller's list instead of copying it.
            set => _options = value;
        }
    

    /// <summary>
    /// Part ID. If the part is a continuum part type then this part is converted to a void, whereas if the part is a shell part type then the shell part is discarded from the model.
    /// </summary>
    public long psid { get; set; } // (I8)
    /// <summary>
    /// unused
    /// </summary>
    public string unused1 { get; set; } // (A70)
    /// <summary>
    /// names of the options
    /// </summary>
    private readonly List<string> _names = new List<string> { "*INITIAL_VOID_SET" };
    #endregion
        /// <summary>
        /// Converts evrything to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The header line is written first, then the single card.
            return "*INITIAL_VOID_SET\n" + this.writeDyna();
        }
    }

}
