// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Framework;
using Melmedex.UI.Attributes;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    public partial class UIManager
    {
        /// <summary>Runs an operation that takes arguments with the given ones.</summary>
        public void InvokeOperation(Type operation, GuiOperationArgs args)
        {
            Validator.CheckOperation(operation);
            GuiOperation<GuiOperationArgs> instance = (GuiOperation<GuiOperationArgs>)Activator.CreateInstance(operation);
            instance.Invoke(new GuiOperationContext(View, Session.Current.CommandManager.RootContext), args);
        }

        /// <summary>Runs the work on the user interface's thread (here: at once).</summary>
        public void InvokeOperationAsync(string name, View.OperationDelegate operation, bool record) { operation(); }
    }
}
