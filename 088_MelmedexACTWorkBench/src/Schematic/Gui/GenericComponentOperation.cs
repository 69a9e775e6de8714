/*
 * Provides a context-menu entry that runs one bound callback on the user entity of a selected
 * custom component task. Each instance is tied to one task template and one callback.
 * GuiItemCallBack shows the entry only when the selected container's template is that same
 * template, compared with ==. Invoke then hands the task's UserEntity to the callback if the
 * callback reports IsValid.
 */
using System;

using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.Schematic.Queries;


namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    /// <summary>
    /// Generic Component Operation
    /// </summary>
    [Visibility(AttributeOptions.Default | AttributeOptions.ContextMenuEntry)]
    public class GenericComponentOperation : IGuiOperation, IGuiOperationContainer
    {
        private TaskTemplate _taskTemplate;
        private ActionCallback<IUserObject> _callback;

        /// <summary>
        /// Generic Component Operation (Constructor)
        /// </summary>
        /// <param name="taskTemplate">Task Template</param>
        /// <param name="callback">Callback</param>
        public GenericComponentOperation(TaskTemplate taskTemplate, ActionCallback<IUserObject> callback)
        {
            // Both are kept for the instance's lifetime: the template decides visibility, and the
            // callback is what Invoke runs.
            _taskTemplate = taskTemplate;
            _callback = callback;
        }

        /// <summary>
        /// Invoke
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // get the selected cell
            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
            Task task = ((UserTask)Melmedex.ACT.WorkBench.Schematic.Queries.GetACTTaskForContainerQuery.InvokeAndWait(container)).Entity;

            // The callback runs only for a non-null container of the custom component type and
            // only if it reports IsValid; otherwise Invoke does nothing.
            if (container != null &&
                container.Type.Equals("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType") &&
                _callback != null &&
                _callback.IsValid)
            {
                _callback.Invoke(task.UserEntity);
            }
        }

        /// <summary>
        /// Gui item callback
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Hidden and disabled unless the template match below succeeds.
            context.Visible = false;
            context.Enabled = false;

            // get the selected cell
            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

            if (container != null &&
                container.Type.Equals("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType"))
            {
                TaskTemplate taskTmp = ((UserTaskTemplate)Melmedex.ACT.WorkBench.Schematic.Queries.GetACTTaskTemplateForContainerQuery.InvokeAndWait(container)).Entity;
                            
                // Entries built for other templates stay hidden, so only the instance whose
                // template matches the selected component appears.
                if (taskTmp != null && taskTmp == _taskTemplate)
                {
                    context.Visible = true;
                    context.Enabled = true;
                }
            }
        }
    }
}
