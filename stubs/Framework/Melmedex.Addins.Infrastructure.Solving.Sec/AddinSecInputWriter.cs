// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    /// <summary>Collects the input data and modifiers an add-in gives the solver's start.</summary>
    public partial class AddinSecInputWriter
    {
        public Dictionary<string, string> InputData { get; } = new Dictionary<string, string>();
        public Dictionary<string, string> Modifiers { get; } = new Dictionary<string, string>();

        public void WriteInputData(string name, string value) { InputData[name] = value; }
        public void WriteModifier(string name, string value) { Modifiers[name] = value; }
    }
}
