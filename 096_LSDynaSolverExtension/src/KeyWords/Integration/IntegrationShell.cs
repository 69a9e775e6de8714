using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Integration
{
    /// <summary>
    /// A class to represent the *INTEGRATION_SHELL keyword from ls-dyna
    /// </summary>  
    public class IntegrationShell : ShellIntegration, IKeyWord, IKeyWordSubset
    {
        #region members
        /// <summary>
        /// Match up of the keyword fields to the data structure and their lengths
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef;
        /// <summary>
        /// Static constructor to set the keyword fields and lengths
        /// </summary>
        static IntegrationShell()
        {
            // Four 10-character fields plus a 40-character filler give one 80-column card.
            Mydef = new List<Tuple<Type, string, int>>
                        {
                            Tuple.Create(typeof(long), "ID", 10),   Tuple.Create(typeof(long), "nip", 10),
                            Tuple.Create(typeof(long), "esop", 10),   Tuple.Create(typeof(long), "failopt", 10),
                            Tuple.Create(typeof(string), "unused1", 40)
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
        /// ID of the integration rule.
        /// </summary>
        public long id { get; set; } 
        /// <summary>
        ///  Number of integration points through thickness direction (maximum of 23).
        /// </summary>
        public long nip { get; set; } 
        /// <summary>
        /// Surface to project into shell:
        ///   EQ.0: inner surface (default)
        ///   EQ.1: outer surface
        ///   EQ.2: middle surface
        /// </summary>
        public long esop { get; set; } 
        /// <summary>
        ///  Failure options: 
        ///   EQ.0: disabled (default)
        ///   EQ.1: enables projection if failure occurs
        /// </summary>
        public long failopt { get; set; } 

        /// <summary>
        /// unused
        /// </summary>
        public string unused1 { get; set; } // (A40)

        /// <summary>
        /// names of the options
        /// </summary>
        private readonly List<string> _names = new List<string> { "*INTEGRATION_SHELL" };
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
            // Assigning shares the caller's list.
            set => _options = value;
        }

        #endregion

        private string writePoints()
        {
            return "$ TODO\n";
        }

        /// <summary>
        /// Converts evrything to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The header comes first, then the rule card, and the per-point text last.
            return "*INTEGRATION_SHELL\n" + this.writeDyna() +
                   writePoints();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The entry order and widths must match Mydef, or the columns move out of place.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => this.ID), "ID", 10),
                Tuple.Create(new Func<object>(() => this.nip), "nip", 10),
                Tuple.Create(new Func<object>(() => this.esop), "esop", 10),
                Tuple.Create(new Func<object>(() => this.failopt), "failopt", 10),
                Tuple.Create(new Func<object>(() => this.unused1), "unused1", 40),

            
            };
        }
    }
}
