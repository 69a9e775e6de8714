using System.Collections.Generic;
using Melmedex.ACT.Console.Intellisense.SymbolDescriptors;

namespace Melmedex.ACT.Console.Intellisense
{
    /// <summary>
    /// What the editor shows for the statement being typed; serialized to the HTML editor.
    /// A new instance holds empty lists.
    /// </summary>
    public class IntellisenseInfo
    {
        public IntellisenseInfo()
        {
            Proposals = new List<SymbolDescriptor>();
            Signatures = new List<SymbolDescriptor>();
            AssignedSymbols = new List<SymbolDescriptor>();
        }

        /// <summary>
        /// Completions at the cursor: the members of the expression before the last dot, or the
        /// scope variables when there is no dot.
        /// </summary>
        public List<SymbolDescriptor> Proposals { get; set; }

        /// <summary>
        /// The method overloads or indexed properties whose bracket is open at the cursor.
        /// </summary>
        public List<SymbolDescriptor> Signatures { get; set; }

        /// <summary>
        /// "(" or "[" for the open bracket of <see cref="Signatures"/>, empty when none is open.
        /// </summary>
        public string Bracket { get; set; }

        /// <summary>
        /// The symbols assigned to by the statement ("x = ..."), whose type the value must match.
        /// </summary>
        public List<SymbolDescriptor> AssignedSymbols { get; set; }
    }
}
