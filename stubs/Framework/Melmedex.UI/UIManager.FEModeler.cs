// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.UI
{
    public partial class UIManager
    {
        /// <summary>Runs the operation on the user interface's thread (here: at once) and waits for it.</summary>
        public void Invoke(string name, Operation operation) { operation(); }

        /// <summary>Runs the operation on the user interface's thread (here: at once).</summary>
        public void InvokeAsync(string name, Operation operation) { operation(); }
    }
}
