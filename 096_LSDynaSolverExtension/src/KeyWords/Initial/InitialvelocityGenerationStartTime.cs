/*
 * Models a one-card keyword holding a start time and an unused text field. The static Mydef gives
 * each field's type, name and width, and GetDefinition2 gives the same names and widths with
 * getters that read the live property values. ToString writes the keyword header and then the
 * output of writeDyna.
 */
using System.Collections.Generic;
using System;

namespace LSDynaSolverExtension.KeyWords.Initial
{
    public class InitialvelocityGenerationStartTime : IKeyWord , IKeyWordSubset
    {
    private static readonly List<Tuple<Type, string, int>> Mydef;
    static InitialvelocityGenerationStartTime()
    {
        // Widths add up to one 80-character card: 10 for starttime plus 70 for unused1.
        Mydef = new List<Tuple<Type, string, int>>
                    {
                        Tuple.Create(typeof(double),"starttime", 10),   Tuple.Create(typeof(string),"unused1", 70)
                    };
    }
    public List<Tuple<Type, string, int>> GetDefinition()
    {
        return Mydef;
    }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
  // Names, order and widths here must match Mydef; the lambdas read the properties when they are
  // called, not when this list is built.
  return new List<Tuple<Func<object>, string,int>>{
  Tuple.Create(new Func<object>(()=>this.starttime), "starttime",10),			 
	Tuple.Create(new Func<object>(()=>this.unused1), "unused1",70),
    };
        }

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
            set => _options = value;
        }
    public double starttime { get; set; } // (F10.0)
    public string unused1 { get; set; } // (A70)
    private readonly List<string> _names = new List<string> { "*INITIAL_VELOCITY_GENERATION_START_TIME" };
        public override string ToString()
        {
            // Options are not written into the header line, unlike a keyword that appends its
            // first option.
            return "*INITIAL_VELOCITY_GENERATION_START_TIME\n" + this.writeDyna();
        }
    }

}
