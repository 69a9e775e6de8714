using System;
using Melmedex.UI;

namespace Melmedex.CFX.Foundation.Commands
{
    /// <summary>
    /// A base class used to invoke UI operations with arguments.
    /// </summary>
    public class ArgumentedGuiOperationBase : GuiOperation<GuiOperationArgs>
    {
        /// <summary>
        /// Not supported without arguments, throws an exception
        /// </summary>
        /// <param name="context"></param>
        public override void Invoke(GuiOperationContext context)
        {
            // Always throws. Callers must use the overload that takes GuiOperationArgs.
            throw new InvalidOperationException(this.GetType().ToString() +
                " was invoked from a non-threadpool thread. GuiOperation invocation with arguments must " +
                "be done within a managed thread or the arguments are lost.");
        }
    }
}
