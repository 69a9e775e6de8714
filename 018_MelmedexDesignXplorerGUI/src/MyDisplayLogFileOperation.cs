/*
 * Shows the optimization log file of the component selected in the project schematic in a
 * DXDialog. Each lookup step (schematic view, selected container, meta model, ISupportLogFile
 * binding) returns quietly when it finds nothing, and nothing is shown if the file does not exist.
 * The entry is reported visible in every case.
 */
#region Using directives
using System;
using System.ComponentModel;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.GUI;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using System.Web;

#endregion

namespace Melmedex.DesignXplorer.GUI
{
    [GuiOperation(@"Display Log File Generated during the Optimization")]
    public class MyDisplayLogFileOperation : GuiOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView psView = context.View.Workspace.GetView(@"ProjectSchematic") as ProjectSchematicView;
            if (psView == null) return;
            
            var componentContainer = psView.GetSingleUISelection<DataContainerReference>();
            if (componentContainer == null) return;

            var metaModel = Commands.Addin.GetMetaModelFromContainer(context.CommandContext, componentContainer);
            if (metaModel == null) return;

            var supportLogFile = context.CommandContext.Project.TryBind<ISupportLogFile>(metaModel);
            if (supportLogFile == null) return;

            var filePath = supportLogFile.GetLogFileFullName(context.CommandContext);

            if (System.IO.File.Exists(filePath))
            {
                // The system name is reached through the master component of the model's container
                // and then that component's system.
                var masterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context.CommandContext, metaModel.Container);
                var system = GetSystemForComponentQuery.InvokeAndWait(context.CommandContext, masterComponent);
                string systemName;
                using (context.CommandContext.ContainerReadLock(system.Container))
                    systemName = (string)context.Project.GetProperty(system, @"DisplayText");
                
                // Example: header 'H' and system 'S' give the heading 'H: Log File' and the window
                // title 'S: H: Log File', with 'Log File' localised.
                var title = String.Format("{0}: {1}", supportLogFile.GetHeaderForDisplay(context.CommandContext), Message.FormatWithContext(@"Melviren.DesignXplorer.Commands", @"Log File"));
                var dialogTitle = String.Format("{0}: {1}", systemName, title);

                // The whole file is read into memory and HTML-encoded so that its text shows
                // literally inside PRE.
                string textFileContent = System.IO.File.ReadAllText(filePath);
                var htmlContent = HttpUtility.HtmlEncode(textFileContent);

                var builder = new System.Text.StringBuilder();
                builder.AppendFormat(@"<H2>{0}</H2><PRE>{1}</PRE>", title, htmlContent);

                DXDialog.ShowDXDialog(dialogTitle, builder.ToString());
            }
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = true;
        }
    }
}
