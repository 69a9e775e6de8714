/*
 * Links an input to another action's output. GetValue reads that output again on each call, and
 * OnPropertyChanged turns any notice into Changed, which an ActionInstance holding this argument
 * relays as a change of that input.
 */
using System;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Input expression that reads the output OutputName of another action.
    /// </summary>
    public class ActionInstanceArgument : IExpressionArgument
    {
        public ActionInstance ActionInstance { get; private set; }
        public string OutputName { get; set; }

        public ActionInstanceArgument(ActionInstance actionInstance)
        {
            ActionInstance = actionInstance;
        }

        public object GetValue()
        {
            return ActionInstance.GetOutputValue(OutputName);
        }

        public event EventHandler Changed;
        public void OnPropertyChanged(string name)
        {
            Changed?.Invoke(this, new EventArgs());
        }
    }
}
