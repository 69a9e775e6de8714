// Stand-in of the host's solver manager library (see README): a property a solver supports, with its attributes.
using System.Collections.Generic;

namespace Melmedex.SolverManager.ServerLib
{
    public partial class MetaProperty
    {
        public string Name { get; set; }
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();
    }
}
