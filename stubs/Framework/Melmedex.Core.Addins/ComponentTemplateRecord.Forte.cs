// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        public ComponentTemplateRecord AddTransferComponent(string name, string displayText, string[] providers)
        {
            return AddTransferComponent(name, displayText, providers, null);
        }

        /// <summary>The solver the cell's component runs.</summary>
        public string Solver { get; private set; }

        public ComponentTemplateRecord SetSolver(string value) { Solver = value; return this; }
    }
}
