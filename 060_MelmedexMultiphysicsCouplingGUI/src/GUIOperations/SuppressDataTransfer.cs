/*
 * Adds a context menu entry that suppresses or unsuppresses the selected data transfers as a
 * group. GuiItemCallBack shows the entry only when every selected item refers to a DataTransfer
 * and all of them share one suppression state. It then labels the entry Suppress or Unsuppress
 * from that shared state. Invoke reads the state of the first item under a read lock, sets the
 * opposite state on each selected item through SetSuppression, and then asks the view model to
 * refresh.
 */
namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
    using System.Linq;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.MultiphysicsCoupling.Core.Commands;
    using Melmedex.MultiphysicsCoupling.Core.DataModel;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
    using Melmedex.MultiphysicsCoupling.GUI.Models;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Toolkit;
    using Melmedex.UI.Views;
    using Melmedex.Utilities;

    [GuiOperation("Suppress", ImageName = "Suppress16x16")]
    [Visibility(AttributeOptions.ProjectLoaded | AttributeOptions.WorkspaceLoaded | AttributeOptions.DesignPointSynchronized | AttributeOptions.DesignPointPartial)]
    [ContextMenuEntry(Priority = 31.5f)]

    public class SuppressDataTransfer : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            var selectedObjects = context.View.GetSelection<SCTagInfo>();
            // The first item stands for the whole selection. The menu callback enables the entry
            // only when all items agree, so this item's state holds for every item.
            SCTagInfo firstItem = selectedObjects.Items.First();
            var isSuppressed = false;

            // The read lock is released before any SetSuppression call, so the commands below run
            // without it held.
            using (context.CommandContext.ContainerReadLock(firstItem.DataReference.Container))
            {
                var dataTransfer = context.CommandContext.Project.TryBind<DataTransferEntity>(firstItem.DataReference);
                isSuppressed = dataTransfer.IsSuppressed;
            }
            foreach (var item in selectedObjects.Items)
            {
                // Example: if two transfers are both unsuppressed, isSuppressed is false, and each
                // transfer is set to true.
                SetSuppression.InvokeAndWait(context.CommandContext, item.DataReference, !isSuppressed);
            }
            // Observers of the view model are told to update, so the tree shows the new states.
            context.View.Model.NotifyObservers(ViewModelEvent.UPDATE);
        }



        public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = context.Enabled = false;
            var selected = context.View.GetSelection<SCTagInfo>();
            if ((selected != null) && (selected.Items != null))
            {
                var isValid = true;
                // A single item with a null reference, or with a type other than DataTransfer,
                // hides the entry for the whole selection.
                foreach (var item in selected.Items)
                {
                    if ((item.DataReference == null) || (item.DataReference.Type != "DataTransfer"))
                    {
                        isValid = false;
                        break;
                    }
                }
                // An empty selection also hides the entry.
                context.Visible = context.Enabled = isValid && !(selected.Items.Count == 0);
            }

            if (context.Visible)
            {
                SCTagInfo firstItem = selected.Items.First();

                bool? isSuppressed = null;

                using (context.QueryContext.ContainerReadLock(firstItem.DataReference.Container))
                {
                    DataTransferEntity dataTransfer = context.QueryContext.Project.TryBind<DataTransferEntity>(firstItem.DataReference);
                    isSuppressed = dataTransfer.IsSuppressed;

                    // Mixed states, such as one suppressed and one not, hide the entry, because
                    // one toggle could not move both items in the same direction.
                    foreach (var item in selected.Items)
                    {
                        dataTransfer = context.QueryContext.Project.TryBind<DataTransferEntity>(item.DataReference);
                        if (isSuppressed != dataTransfer.IsSuppressed)
                        {
                            context.Visible = context.Enabled = false;
                            return;
                        }
                    }

                    // The label names the action a click would take, which is the opposite of the
                    // shared state.
                    if (isSuppressed == true)
                    {
                        context.Image = "unsuppress";
                        context.Text = Message.Format("Unsuppress");
                    }
                    else
                    {
                        context.Image = "Suppress16x16";
                        context.Text = Message.Format("Suppress");
                    }
                }
            }
        }
    }
}
