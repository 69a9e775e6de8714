/*
 * Adds a named input parameter to the selected ACT container. Invoke opens AddTaskParameterDialog
 * first and looks up the container's ACTObject only after an OK result with a non-empty name. It
 * stores the pre-string plus token under that name in InputParams and appends the same line to
 * every file listed in InputFiles. It then calls CreateTaskParameterCommand with the dialog's
 * name, type, pre-string, token and value, passing false as the last argument where the output
 * parameter operation passes true. GuiItemCallBack limits the operation to ACT custom component
 * containers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Locale;
using Melmedex.ACT.WorkBench;
using Melmedex.UI.Toolkit;

namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    using UI = Melmedex.UI;

    [UI.Attributes.GuiOperation("Add input parameter...", IsNestableOperation = true,
        AllowNestedOperations = true), UI.Attributes.Visibility(UI.Attributes.AttributeOptions.All)]
    public class AddTaskInputParameterOperation : UI.GuiOperation
    {
        #region Methods

        public override void Invoke(UI.GuiOperationContext context)
        {
            // The dialog is built with false here, while the output parameter operation passes
            // true.
            AddTaskParameterDialog dlg = new AddTaskParameterDialog(false);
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

                // The existing parameters are copied into a new dictionary before the new one is
                // added. Dictionary.Add throws ArgumentException for a name that already exists,
                // so a duplicate name stops the operation before anything is saved or written.
                Dictionary<string, string> l = new Dictionary<string, string>();

                IDictionary<string, string> parameters = GetEntityPropertyQuery.InvokeAndWait(dref, "InputParams") as IDictionary<string, string>;
                foreach (KeyValuePair<string, string> kp in parameters)
                {
                    l.Add(kp.Key, kp.Value);
                }
                // The stored value joins the pre-string and the token; for example, "load=" and
                // "@L" give "load=@L".
                l.Add(dlg.ParameterName, dlg.ParameterPreString + dlg.ParameterToken);

                SetEntityPropertyCommand.InvokeAndWait(dref, "InputParams", l);

                UserTask task = Queries.GetACTTaskForContainerQuery.InvokeAndWait(containerRef) as UserTask;
                string dir = task.ActiveDirectory;

                

                // A rooted entry is used as is, and a relative one is combined with the task's
                // active directory.
                IEnumerable<string> paramInputFiles = GetEntityPropertyQuery.InvokeAndWait(dref, "InputFiles") as IEnumerable<string>;
                // A single try block wraps the whole loop, so the first file that fails leaves the
                // remaining files untouched. The error is published as a session message, and
                // Invoke still goes on to CreateTaskParameterCommand. InputParams has already been
                // saved at this point either way.
                try
                {
                    foreach (string s in paramInputFiles)
                    {
                        string outputPath = "";
                        if (Path.IsPathRooted(s))
                        {
                            outputPath = s;
                        }
                        else
                        {
                            outputPath = Path.Combine(dir, s);
                        }

                        // Opening with append set to true adds the line at the end of the file,
                        // and StreamWriter creates the file if it is missing.
                        StreamWriter sw = new StreamWriter(outputPath, true);
                        sw.WriteLine(dlg.ParameterPreString + dlg.ParameterToken);
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    //Ignore exception and keep going
                    Melmedex.Core.Messaging.Session.PublishMessage((IFullContext)null, Melmedex.Core.Messaging.MessageType.Error, "Add input parameter", "ACT",
                        "Could not add new parameter to input file.  See details for more information.",
                        ex.Message);
                }

                // This call runs whether or not the input files were updated.
                Schematic.Commands.CreateTaskParameterCommand.InvokeAndWait(containerRef,
                    dlg.ParameterName, dlg.ParameterType, dlg.ParameterPreString,
                    dlg.ParameterToken, dlg.ParameterValue, false);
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
