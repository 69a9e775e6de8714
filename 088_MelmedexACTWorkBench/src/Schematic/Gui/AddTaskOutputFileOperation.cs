/*
 * Adds an output file to the ACTObject of the selected ACT container and allows at most one such
 * file. Invoke refuses with a message box if OutputFiles already has an entry; otherwise it asks
 * for a name or path with AddTaskFileDialog(true). An existing rooted file is copied into the
 * task's active directory under its own name with no suffix. A relative name creates that file in
 * the directory, holding one line per OutputParams value. In both cases the text exactly as
 * entered in the dialog is appended to OutputFiles.
 */
using System;
using System.IO;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Locale;
using Melmedex.ACT.WorkBench;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using System.Linq;

namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    using UI = Melmedex.UI;

    [UI.Attributes.GuiOperation("Add output file...", IsNestableOperation = true,
        AllowNestedOperations = true), UI.Attributes.Visibility(UI.Attributes.AttributeOptions.All)]
    public class AddTaskOutputFileOperation : UI.GuiOperation
    {
        #region Methods

        public override void Invoke(UI.GuiOperationContext context)
        {
            UI.Views.View projectSchematicView = context.View.Workspace.GetView("ProjectSchematic");
            
            DataContainerReference containerRef;

            containerRef = projectSchematicView.GetSingleUISelection<DataContainerReference>();
            DataReference dref = null;

            using (((IReadLockContainer)context.CommandContext).ContainerReadLock(containerRef))
            {
                dref = context.Project.GetDataReferencesByType(containerRef, "ACTObject")[0];
            }

            IEnumerable<string> outputFiles = GetEntityPropertyQuery.InvokeAndWait(dref, "OutputFiles") as IEnumerable<string>;
            // The one-entry limit is checked before the dialog opens, so nothing is written when
            // an output file already exists.
            if(outputFiles.Count() > 0)
            {
                MessageBox.Show(((UI.FrameWindow)UI.UIManager.Instance.MainWindow).Window,
                    "File list is limited to 1 entry.", "Unsupported action", MessageBoxType.Information, MessageBoxButtons.ByDefault);
                return;
            }

            AddTaskFileDialog dlg = new AddTaskFileDialog(true);
            dlg.StartLocation = Melmedex.UI.Toolkit.Dialog.DialogStartLocation.OwnerCenter;

            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string filePath = dlg.FilePath;
                if (!string.IsNullOrEmpty(filePath))
                {
                    UserTask task = Queries.GetACTTaskForContainerQuery.InvokeAndWait(containerRef) as UserTask;
                    string dir = task.ActiveDirectory;

                    // For example, an existing "C:\res\out.txt" is copied to "dir\out.txt", but
                    // the recorded entry stays "C:\res\out.txt", because the list receives
                    // dlg.FilePath. A rooted path that does not exist is recorded with no copy.
                    if (Path.IsPathRooted(filePath))
                    {
                        if (System.IO.File.Exists(filePath))
                        {
                            string strippedPath = Path.GetFileName(filePath);
                            string newAppliedPath = Path.Combine(dir, strippedPath);
                            // The overwrite flag is true, so an earlier file with the same name in
                            // the active directory is replaced.
                            System.IO.File.Copy(filePath, newAppliedPath, true);
                        }
                    }
                    else
                    {
                        // For example, "result.out" becomes "dir\result.out", which is truncated
                        // or created and then filled with the OutputParams values, one per line,
                        // without their keys.
                        string appliedPath = Path.Combine(dir, filePath);
                        IDictionary<string, string> parameters = GetEntityPropertyQuery.InvokeAndWait(dref, "OutputParams") as IDictionary<string, string>;
                        StreamWriter sw = new StreamWriter(appliedPath, false);
                        sw.Write("");

                        foreach (KeyValuePair<string, string> kp in parameters)
                        {
                            sw.WriteLine(kp.Value);
                        }

                        sw.Close();
                    }

                    List<string> l = new List<string>();

                    l.AddRange(outputFiles);
                    // The dialog's text is appended unchanged, with no suffix and no path
                    // stripping.
                    l.Add(dlg.FilePath);

                    SetEntityPropertyCommand.InvokeAndWait(dref, "OutputFiles", l);
                }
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
