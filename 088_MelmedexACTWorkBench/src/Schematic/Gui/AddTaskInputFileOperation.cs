/*
 * Adds an input file to the ACTObject of the selected ACT container and allows at most one such
 * file. If InputFiles already has an entry, Invoke refuses with a message box; otherwise it asks
 * for a name or path with AddTaskFileDialog. An existing rooted file is copied into the task's
 * active directory under its own name plus ".actinput", and only its bare file name is recorded. A
 * relative name instead produces a new "name.actinput" file in that directory, holding one line
 * per current InputParams value. The chosen name is then appended to InputFiles, and
 * GuiItemCallBack limits the operation to ACT custom component containers.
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

    [UI.Attributes.GuiOperation("Add input file...", IsNestableOperation = true,
        AllowNestedOperations = true), UI.Attributes.Visibility(UI.Attributes.AttributeOptions.All)]
    public class AddTaskInputFileOperation : UI.GuiOperation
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
                // Takes the first ACTObject in the container and throws if there is none.
                dref = context.Project.GetDataReferencesByType(containerRef, "ACTObject")[0];
            }
            
            IEnumerable<string> inputFiles = GetEntityPropertyQuery.InvokeAndWait(dref, "InputFiles") as IEnumerable<string>;
            // The one-entry limit is checked before the dialog opens, so nothing is asked for or
            // written when an input file already exists.
            if(inputFiles.Count() > 0)
            {
                MessageBox.Show(((UI.FrameWindow)UI.UIManager.Instance.MainWindow).Window,
                    "File list is limited to 1 entry.", "Unsupported action", MessageBoxType.Information, MessageBoxButtons.ByDefault);
                return;
            }

            AddTaskFileDialog dlg = new AddTaskFileDialog(false);
            dlg.StartLocation = Melmedex.UI.Toolkit.Dialog.DialogStartLocation.OwnerCenter;

            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string filePath = dlg.FilePath;
                if (!string.IsNullOrEmpty(filePath))
                {
                    // The task's ActiveDirectory is where the staged ".actinput" file is written
                    // in both branches below.
                    UserTask task = Queries.GetACTTaskForContainerQuery.InvokeAndWait(containerRef) as UserTask;
                    string dir = task.ActiveDirectory;

                    // For example, an existing "C:\data\mesh.dat" is copied to
                    // "dir\mesh.dat.actinput" and recorded as "mesh.dat". A rooted path that does
                    // not exist is recorded unchanged, and no file is copied.
                    if (Path.IsPathRooted(filePath))
                    {
                        if (System.IO.File.Exists(filePath))
                        {
                            string strippedPath = Path.GetFileName(filePath);
                            string newPath = strippedPath + ".actinput";

                            string newAppliedPath = Path.Combine(dir, newPath);
                            // The overwrite flag is true, so adding the same file again replaces
                            // the earlier copy.
                            System.IO.File.Copy(filePath, newAppliedPath, true);

                            filePath = strippedPath;
                        }
                    }
                    else
                    {
                        // For example, "job.in" produces "dir\job.in.actinput" and is recorded as
                        // "job.in".
                        string localName = filePath + ".actinput";
                        string outputPath = Path.Combine(dir, localName);

                        IDictionary<string, string> parameters = GetEntityPropertyQuery.InvokeAndWait(dref, "InputParams") as IDictionary<string, string>;
                        StreamWriter sw = new StreamWriter(outputPath, false);
                        sw.Write("");

                        // Only the values are written, one per line in dictionary order, and the
                        // keys are not. Each value is the pre-string plus token that
                        // AddTaskInputParameterOperation stores.
                        foreach (KeyValuePair<string, string> kp in parameters)
                        {
                            sw.WriteLine(kp.Value);
                        }

                        sw.Close();
                    }

                    // The recorded name never includes the ".actinput" suffix. For a copied rooted
                    // file, filePath has already been reduced to its file name.
                    List<string> l = new List<string>();

                    l.AddRange(inputFiles);
                    l.Add(filePath);

                    SetEntityPropertyCommand.InvokeAndWait(dref, "InputFiles", l);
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
