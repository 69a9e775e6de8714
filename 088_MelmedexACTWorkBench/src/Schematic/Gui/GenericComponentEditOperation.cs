/*
 * Adds a default "Edit..." context-menu entry for a selected container of the custom component
 * container type. GuiItemCallBack queries the task behind the container and shows the entry only
 * when that task has an OnEdit callback. Invoke repeats the query and calls OnEdit with the task's
 * user entity. Any failure inside Invoke reaches the user as a readable error carrying only the
 * original message text.
 */
using System;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.Schematic.Queries;


namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    /// <summary>
    /// Generic Component Edit Operation
    /// </summary>
    [GuiOperation("Edit...")]
    [ContextMenuEntry(IsDefault = true)]
    [Visibility(AttributeOptions.Default | AttributeOptions.ContextMenuEntry)]
    public class GenericComponentEditOperation : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // get the selected cell
            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
            if (container != null)
            {
                // Only this exact container type string is handled; any other selection makes
                // Invoke do nothing.
                if (container.Type.Equals("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType"))
                {
                    try
                    {
                        // A null query result makes the Entity access throw, and the catch below
                        // turns that into the readable failure.
                        ACT.WorkBench.Schematic.Task task = ((UserTask)Melmedex.ACT.WorkBench.Schematic.Queries.GetACTTaskForContainerQuery.InvokeAndWait(container)).Entity;
                        if (task != null)
                        {
                            // OnEdit is called only when it reports IsValid; a task without a
                            // valid callback makes Edit do nothing.
                            if (task.OnEdit.IsValid)
                            {
                                task.OnEdit.Invoke(task.UserEntity);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new UserReadableFailureException(string.Format("User Edit Callback Error:{0}", ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Gui item callback
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Starting hidden and disabled means every failed check below leaves the entry off.
            context.Visible = false;
            context.Enabled = false;

            // get the selected cell
            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
            if (container != null)
            {
                if (container.Type.Equals("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType"))
                {
                    ACT.WorkBench.Schematic.Task task = ((UserTask)Melmedex.ACT.WorkBench.Schematic.Queries.GetACTTaskForContainerQuery.InvokeAndWait(container))?.Entity;
                    // Unlike Invoke, there is no try. A null query result or task leaves the
                    // entry hidden.
                    if (task != null && task.OnEdit != null)
                    {
                        context.Visible = true;
                        context.Enabled = true;
                    }
                }
            }
        }
    }
}
