// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    public partial class SetEntityPropertyCommand
    {
        /// <summary>Sets the property; the stand-in sets it at once and gives the finished result.</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference entity, string propertyName, object value)
        {
            try
            {
                InvokeAndWait(context, entity, propertyName, value);
                return new CommandAsyncResult(null);
            }
            catch (Exception e)
            {
                return new CommandAsyncResult(e);
            }
        }
    }
}
