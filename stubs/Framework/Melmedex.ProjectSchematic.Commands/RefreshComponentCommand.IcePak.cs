// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class RefreshComponentCommand
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference component)
        {
            try
            {
                InvokeAndWait(context, component);
                return new CommandAsyncResult(null);
            }
            catch (Exception e)
            {
                return new CommandAsyncResult(e);
            }
        }
    }
}
