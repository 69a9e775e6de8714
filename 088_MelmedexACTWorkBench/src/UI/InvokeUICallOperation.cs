/*
 * Runs a callback that other code places in the static Action field, inside a progress monitor
 * that is disposed afterwards. When useCommand is set, the callback goes through
 * ExecuteCallbackCommand with recording disabled. Otherwise it runs directly, with the command
 * context made current and a project debugger helper scope open. A null Action does nothing beyond
 * creating and disposing the monitor.
 */
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.ACT.WorkBench.UI
{
    [GuiOperation("ACTUICall", IsNestableOperation = true, AllowNestedOperations = true)]
    [Visibility(AttributeOptions.Graphical)]
    public class InvokeUICallOperation : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Both statics are shared by every instance, so they must be set before the operation is
        /// invoked, and they apply to whichever invocation runs next.
        /// </summary>
        internal static System.Action Action;
        internal static bool useCommand;

        public void Invoke(GuiOperationContext context)
        {
            using (IProgressMonitor monitor = new Melmedex.Core.ProgressMonitoring.ProgressMonitor())
            {
                IProtectedContext protectedContext = context.CommandContext;
                if (Action != null)
                {
                    if (useCommand)
                    {
                        using (protectedContext.DisableRecording())
                        {
                            ExecuteCallbackCommand.InvokeAndWait(protectedContext, monitor, Action);
                        }
                    }
                    else
                    {
                        using (CurrentContext.Use(protectedContext))
                        {
                            using (new ProjectDebuggerHelper())
                            {
                                Action.Invoke();
                            }
                        }
                    }
                }
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
        }
    }
}
