/*
 * Files-view menu entry, available under its feature flag, that runs an external vector-file info
 * query on one snapshot file and shows the output in a DXDialog. GuiItemCallBack allows a single
 * selected item only: an existing FileReference or a path to an existing file with the snapshot
 * extension, and not a table header click. Invoke reads the path from the same two kinds of
 * selection, runs the query, HTML-encodes the output, and adds a red warning heading for a
 * non-zero exit code.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.GUI;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.Utilities;
using Message = Melmedex.Core.Locale.Message;
#endregion

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Context menu operation to see the File Info in the Outline
    /// </summary>
    [GuiOperation(@"Display File Info", IsNestableOperation = true), ToggleVisibility(typeof(string)), ToggleVisibility(typeof(DataReference))]
    [ContextMenuEntry(Priority = 100f)]
    [VisibilityAttribute(AttributeOptions.Selected | AttributeOptions.SingleSelection | AttributeOptions.MultiSelection, Feature = @"DesignXplorer.RomBuilder")]
    [ApplicableView("Files")]
    public class DisplayFileInfoOperation : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members
        /// <summary>
        /// Compared against the lower-cased file extension, so upper-case extensions match too. The
        /// dot is added here because FileInfo.Extension includes one.
        /// </summary>
        readonly List<string> _knownExtensions = new List<string>() { @"." + RomBuilderUtilities.GetSnapshotFileExt() };

        public void Invoke(GuiOperationContext context)
        {
            string filePath = null;

            // A DataReference selection takes precedence, and its Location property gives the
            // path. Otherwise the first selected path string is used.
            UISelection<DataReference> uiSelection = context.View.GetSelection<DataReference>();
            if (uiSelection.Count > 0)
            {
                DataReference fileRef = uiSelection[0];
                using (context.CommandContext.ContainerReadLock(fileRef.Container))
                    filePath = (string)context.CommandContext.Project.GetProperty(fileRef, @"Location");
            }
            else
            {
                UISelection<string> filePaths = context.View.GetSelection<string>();
                if (filePaths.Count > 0)
                    filePath = filePaths[0];
            }
            
            using (System.IO.StringWriter stringWriter = new System.IO.StringWriter())
            {
                // The tool's output goes into the StringWriter. The exit code only adds a warning
                // heading, and the output is shown either way.
                int exitCode = RomBuilderUtilities.LocalExecution(RomBuilderUtilities.GetBinPath(), @"getVectorFileInfo", filePath, null, @"binary", stringWriter);

                string fileName = System.IO.Path.GetFileName(filePath);
                string title = Message.Format(@"File Info: {0}", fileName);
                
                string result = stringWriter.ToString();
                // Encoded because the raw tool output is placed in HTML, and PRE then keeps its
                // line layout.
                string html = System.Web.HttpUtility.HtmlEncode(result);

                var builder = new System.Text.StringBuilder();
                builder.AppendFormat(@"<H2>{0}</H2>", title);
                if (exitCode != 0)
                {
                    string warning = Message.Format("The query to retrieve the snapshot file information has failed with the exit code = {0}.", exitCode);
                    builder.AppendFormat(@"<H3 style=""color:red"">{0}</H3>", warning);
                }
                builder.AppendFormat(@"<PRE>{0}</PRE>", html);

                DXDialog.ShowDXDialog(title, builder.ToString());
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible) return;

            // By default all items are not visible
            context.Visible = false;

            // A header cell of a table view, at row 0 or above, hides the entry.
            if (IsTableViewHeaderCellButtonClicked(context))
                return;

            UISelection<DataReference> fileReferences = context.View.GetSelection<DataReference>();
            UISelection<string> filePaths = context.View.GetSelection<string>();

            // More than one selected item, counting both kinds together, hides the entry.
            if (fileReferences.Count + filePaths.Count > 1) return;

            string filePath = String.Empty;
            if (fileReferences.Count == 1)
            {
                var fileRef = fileReferences[0];
                if (fileRef.Type == @"FileReference")
                {
                    using (context.QueryContext.ContainerReadLock(fileRef.Container))
                    {
                        if ((bool)context.QueryContext.Project.GetProperty(fileRef, @"Exists"))
                        {
                            filePath = (string)context.QueryContext.Project.GetProperty(fileRef, @"Location");
                        }
                    }
                }
            }
            else if (filePaths.Count == 1 && System.IO.File.Exists(filePaths[0])) //Currently the File view content is filesystem based.
            {
                filePath = filePaths[0];
            }

            if (!String.IsNullOrEmpty(filePath))
            {
                var fileInfo = new System.IO.FileInfo(filePath);

                if (_knownExtensions.Contains(fileInfo.Extension.ToLower()))
                {
                    context.Visible = true;
                }
            }
        }

        /// <summary>
        /// A Coordinate source with Row at most 0 in a TableView counts as a header click.
        /// </summary>
        static bool IsTableViewHeaderCellButtonClicked(GuiInformationContext context)
        {
            if (context.View is TableView)
            {
                var text = context.Source as Coordinate;
                if ((text != null) && (text.Row <= 0)) return true;
            }

            return false;
        }
        #endregion
    }
}
