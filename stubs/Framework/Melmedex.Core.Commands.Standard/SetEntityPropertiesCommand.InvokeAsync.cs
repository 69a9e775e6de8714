// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    public static partial class SetEntityPropertiesCommand
    {
        /// <summary>Sets the properties; the stand-in sets them at once and gives the finished result.</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference entity, IDictionary<string, object> properties)
        {
            try
            {
                InvokeAndWait(context, entity, properties);
                return new CommandAsyncResult(null);
            }
            catch (Exception e)
            {
                return new CommandAsyncResult(e);
            }
        }
    }
}
