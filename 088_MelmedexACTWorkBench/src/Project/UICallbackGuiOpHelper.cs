/*
 * Scopes an action into InvokeUICallOperation's static Action and useCommand slots so that a
 * subsequent UI operation can run it. Dispose resets the slots to null and false. Because the
 * slots are static, only one action can be staged at a time, which is why callers create and
 * dispose the helper around a single blocking invoke.
 */
using System;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.UI.Toolkit;

using Melmedex.Core.Commands;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.WorkBench.UI;
using Melmedex.UI;
using Melmedex.Utilities.Collections;


namespace Melmedex.ACT.WorkBench.Project
{
    public class UICallbackGuiOpHelper : IDisposable
    {
        public static bool IsBackgroundOperationAllowed
        {
            get
            {
                // Outside an interactive session, UIManager.Instance is not consulted, and
                // background operations count as not allowed.
                if (UIManager.IsRunningInteractively)
                {
                    return UIManager.Instance.IsBackgroundOperationAllowed;
                }
                return false;
            }
        }
        public UICallbackGuiOpHelper(Action action, bool useExecutionCommand)
        {
            InvokeUICallOperation.Action = action;
            InvokeUICallOperation.useCommand = useExecutionCommand;
        }
        public void Dispose()
        {
            InvokeUICallOperation.Action = null;
            InvokeUICallOperation.useCommand = false;
        }
        
    }
}
