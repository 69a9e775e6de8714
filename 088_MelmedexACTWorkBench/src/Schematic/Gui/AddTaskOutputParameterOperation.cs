/*
 * Adds a named output parameter to the selected ACT container. Invoke opens
 * AddTaskParameterDialog(true) and, only after an OK result with a non-empty name, looks up the
 * container's ACTObject. It stores the pre-string plus token under the name in OutputParams and
 * then calls CreateTaskParameterCommand. Unlike the input parameter operation, it writes to no
 * files. GuiItemCallBack limits the operation to ACT custom component containers.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ACT.WorkBench;
using Melmedex.UI.Toolkit;

namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    using UI = Melmedex.UI;

    [UI.Attributes.GuiOperation("Add output parameter...", IsNestableOperation = true,
        AllowNestedOperations = true), UI.Attributes.Visibility(UI.Attributes.AttributeOptions.All)]
    public class AddTaskOutputParameterOperation : UI.GuiOperation
    {
        #region Methods

        public override void Invoke(UI.GuiOperationContext context)
        {
            AddTaskParameterDialog dlg = new AddTaskParameterDialog(true);
            dlg.StartLocation = Melmedex.UI.Toolkit.Dialog.DialogStartLocation.OwnerCenter;

            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK
                && !string.IsNullOrEmpty(dlg.ParameterName))
            {
                UI.Views.View projectSchematicView = context.View.Workspace.GetView("ProjectSchematic");

                DataContainerReference containerRef;
                containerRef = projectSchematicView.GetSingleUISelection<DataContainerReference>();

                DataReference dref = null;

                using (((IReadLockContainer)context.CommandContext).ContainerReadLock(containerRef))
                {
                    dref = context.Project.GetDataReferencesByType(containerRef, "ACTObject")[0];
                }

                // The current parameters are copied and the new one added. Dictionary.Add throws
                // ArgumentException for an existing name, so a duplicate stops the operation
                // before OutputParams or the task parameter is changed.
                Dictionary<string, string> l = new Dictionary<string, string>();

                IDictionary<string, string> parameters = GetEntityPropertyQuery.InvokeAndWait(dref, "OutputParams") as IDictionary<string, string>;
                foreach (KeyValuePair<string, string> kp in parameters)
                {
                    l.Add(kp.Key, kp.Value);
                }
                // The stored value is the pre-string followed by the token, the same format the
                // input parameter operation uses.
                l.Add(dlg.ParameterName, dlg.ParameterPreString + dlg.ParameterToken);

                SetEntityPropertyCommand.InvokeAndWait(dref, "OutputParams", l);

                // This call passes null for the value and true for the last argument, whereas the
                // input operation passes the dialog's value and false.
                Schematic.Commands.CreateTaskParameterCommand.InvokeAndWait(containerRef,
                    dlg.ParameterName, dlg.ParameterType, dlg.ParameterPreString,
                    dlg.ParameterToken, null, true);
            }
        }

        public override void GuiItemCallBack(UI.GuiInformationContext context)
        {
            // The operation starts hidden and disabled and is enabled only for a selected ACT
            // custom component container.
            context.Enabled = false;
            context.Visible = false;

            UI.Views.View projectSchematicView = context.View.Workspace.GetView("ProjectSchematic");

            if (projectSchematicView != null)
            {
                DataContainerReference containerRef = projectSchematicView.GetSingleUISelection<DataContainerReference>();
                if (containerRef != null && containerRef.Type == "Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType")
                {
                    context.Enabled = true;
                    context.Visible = true;
                }
            }
        }

        #endregion
    }
}
