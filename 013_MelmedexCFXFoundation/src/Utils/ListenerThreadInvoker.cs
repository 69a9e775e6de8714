/*
 * Runs a GUI operation through UIManager, by default wrapped in a delegate and queued with
 * InvokeOperationAsync, or called directly when _disableWorkaround is set. Any exception is caught
 * and shown to the user through ErrorMessage instead of reaching the caller.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.UI;
using Melmedex.UI.Views;

namespace Melmedex.CFX.Foundation.Utils
{
  /// <summary>
  /// This class is used to work around the fact that UI operations should not be invoked by listener threads
  /// </summary>
  internal class ListenerThreadInvoker
  {
    internal static void InvokeOperation(
      IFullContext context, 
      string operationName, 
      Type guiOperationType, 
      GuiOperationArgs args)
    {
      try
      {
        if (_disableWorkaround)
        {
          UIManager.Instance.InvokeOperation(guiOperationType, args);
        }
        else
        {
          // The anonymous delegate captures guiOperationType and args, so the queued call later
          // runs with the same values.
          View.OperationDelegate m_delegate = delegate()
          {
            UIManager.Instance.InvokeOperation(guiOperationType, args);
          };
          UIManager.Instance.InvokeOperationAsync(operationName, m_delegate, true);
        }
      }
      catch (FrameworkBusyException ex)
      {
        String message = Message.Format("Workbench is busy. The {0} operation could not be executed.", new Object[] { operationName });
        // FrameworkBusyException must be caught before the general Exception handler, since C#
        // rejects a specific catch placed after a broader one.
        ErrorMessage.showMessage(
          context, 
          MessageType.Error, 
          guiOperationType.ToString(), 
          message, 
          ex.Message);
      }
      catch (Exception e)
      {       
        ErrorMessage.showMessage(
          context, 
          MessageType.Error, 
          operationName, 
          Message.Format("An unexpected error occurred while invoking the {0} operation.", new Object[] { guiOperationType.ToString() }), 
          e.Message);
      }
    }

    /// <summary>
    /// Read once when the type is initialized, so changing the variable later has no effect; only
    /// null is tested, so any set value turns on the direct path.
    /// </summary>
    private static bool _disableWorkaround = System.Environment.GetEnvironmentVariable("WB_CFX_DISABLE_INVOKE_WORKAROUND") != null;
  }
}
