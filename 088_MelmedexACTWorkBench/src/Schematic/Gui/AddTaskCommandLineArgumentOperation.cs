/*
 * A schematic menu operation that appends one entry to the "Args" property of the ACTObject inside
 * the selected container. Invoke collects the object's input and output file names and offers them
 * in AddCommandLineArgumentDialog. On an OK result with a non-empty argument, it writes Args back
 * as the old list with the new value at the end. GuiItemCallBack shows and enables the operation
 * only when the ProjectSchematic view's single selection is an ACT custom component container,
 * which is what Invoke depends on.
 */
using System;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Locale;
using Melmedex.ACT.WorkBench;
using Melmedex.UI.Toolkit;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    using UI = Melmedex.UI;

    [UI.Attributes.GuiOperation("Add command line argument...", IsNestableOperation = true,
        AllowNestedOperations = true), UI.Attributes.Visibility(UI.Attributes.AttributeOptions.All)]
    public class AddTaskCommandLineArgumentOperation : UI.GuiOperation
    {
        #region Methods

        public override void Invoke(UI.GuiOperationContext context)
        {
            UI.Views.View projectSchematicView = context.View.Workspace.GetView("ProjectSchematic");

            DataContainerReference containerRef;
            containerRef = projectSchematicView.GetSingleUISelection<DataContainerReference>();

            DataReference dref = null;

            // The read lock is held only while the ACTObject reference is looked up. Index 0 takes
            // the first match and throws if the container holds none. The property reads and
            // writes below run outside the lock.
            using (((IReadLockContainer)context.CommandContext).ContainerReadLock(containerRef))
            {
                dref = context.Project.GetDataReferencesByType(containerRef, "ACTObject")[0];
            }


            // Both properties are expected to hold string sequences; if either "as" cast yields
            // null, AddRange throws ArgumentNullException.
            IEnumerable<string> input = GetEntityPropertyQuery.InvokeAndWait(dref, "InputFiles") as IEnumerable<string>;
            IEnumerable<string> output = GetEntityPropertyQuery.InvokeAndWait(dref, "OutputFiles") as IEnumerable<string>;
            List<string> allFiles = new List<string>();
            
            // Inputs are added before outputs, so the dialog lists the input files first.
            allFiles.AddRange(input);
            allFiles.AddRange(output);

            AddCommandLineArgumentDialog dlg = new AddCommandLineArgumentDialog(allFiles);
            dlg.StartLocation = Melmedex.UI.Toolkit.Dialog.DialogStartLocation.OwnerCenter;

            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                if(!string.IsNullOrEmpty(dlg.Argument))
                {
                    // The current Args are copied into a new list that replaces the property's
                    // value through SetEntityPropertyCommand. Duplicates are not checked, so the
                    // same argument can appear twice.
                    List<string> l = new List<string>();
                    IEnumerable<string> args = GetEntityPropertyQuery.InvokeAndWait(dref, "Args") as IEnumerable<string>;
                    l.AddRange(args);

                    l.Add(dlg.Argument);

                    SetEntityPropertyCommand.InvokeAndWait(dref, "Args", l);
                }
            }

        }

        public override void GuiItemCallBack(UI.GuiInformationContext context)
        {
            // The operation starts hidden and disabled, and only the matching-container case below
            // turns it on.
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
