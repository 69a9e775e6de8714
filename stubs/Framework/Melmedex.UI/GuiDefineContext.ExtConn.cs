// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI
{
    public partial class GuiDefineContext
    {
        public void RegisterOperation(Type operation)
        {
            if (!Manager.Operations.Contains(operation)) Manager.Operations.Add(operation);
        }
    }
}
