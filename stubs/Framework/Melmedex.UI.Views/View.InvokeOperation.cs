// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Framework;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.UI.Views
{
    public partial class View
    {
        /// <summary>Runs a GUI operation of the given type on this view (as the window's UIManager runs one on its view).</summary>
        public void InvokeOperation(Type operation)
        {
            Validator.CheckOperation(operation);
            IGuiOperation instance = (IGuiOperation)Activator.CreateInstance(operation);
            instance.Invoke(new GuiOperationContext(this, Session.Current.CommandManager.RootContext));
        }
    }
}
