/*
 * Builds the repository browsing panel for a file dialog and fills its list view with repository
 * folders and files. The constructor stacks several rows into one weighted column: a look-in row,
 * a central list area, and a two-row file name and file type area. It adds each row's height to
 * Height as it goes. Open resolves a repository path, lists either the two top-level data roots or
 * a folder's children, and returns the resolved object. FillFiles, which Open calls, orders
 * entries with Sort, keeps folders and files whose names match the regex, and sets each item's
 * icon, tag, version and status columns; both Open and FillFiles are static.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Melmedex.UI.Interfaces;

using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Commands;
using Melmedex.EKM.Models;
using System.Text.RegularExpressions;
using Melmedex.Utilities;
using Melmedex.Core.FileManagement;
using ModelObject = com.melmedex.ingress.connector.model.ModelObject;
using Melmedex.EKM.Gui;

namespace Melmedex.EKM.Dialogs
{
    class RepositoryPanel : FileTableLayoutPanel
    {
        private Dialog _hostDialog;
        private TableLayoutPanel _centralPanel;
        private TableLayoutPanel _bottomPanel;
        private Label _repoFolderLabel;
        private Label _projectTypeLabel;

        /// <summary>
        /// Loaded once for the type and shared by every FillFiles call. Folders get the first
        /// image, and other items start with the second until a file-type icon may replace it.
        /// </summary>
        private static UI.Toolkit.Image _folderImage = Addin.Images["folder"];
        private static UI.Toolkit.Image _archivedImage = Addin.Images["ProjectArchive"];
        /// <summary>
        /// Layout sizes in pixels: each fixed-height row is LINEHEIGHT tall, and the up and refresh
        /// buttons each get a BUTTONWIDTH column.
        /// </summary>
        private int LINEHEIGHT = 30;
        private int BUTTONWIDTH = 28;
        private int MARGIN = 4;
        private string _newFolderBaseName = Message.Format("New Folder");

        internal RepositoryPanel(Dialog hostDialog)
        {
            // Each Controls.Add call takes the control, a row index and a column index. The row or
            // column is added first and the control is placed at Count - 1, so it lands in the
            // cell just created.
            _hostDialog = hostDialog;

            // overall height of the entire RepositoryPanel.  Start at 0 and add to this as we construct the panel.
            this.Height = 0;

            // initialize Columns
            Columns.Add(TableLayoutSizeType.Weighted, 100);

            // top margin
            Rows.Add(TableLayoutSizeType.Absolute, MARGIN * 2);
            this.Height += MARGIN;

            // calculate the width of "File Types:" so we can use that as the width for "Look in:" and "File Name:" columns.
            SizeF fileTypeSize = Graphics.MeasureStringWithNonspecificGraphics("File Types:", Font);
            // Widening the measured text by 20% leaves room around the label, and the cast
            // truncates: a measured width of 70.5 gives 84. The same width is reused for the Look
            // in, File name and File type labels so they line up.
            int leftLabelWidth = (int) (fileTypeSize.Width * 1.2);
            // A zero measurement would leave the label column with no width, so 96 is used
            // instead.
            if (leftLabelWidth < 1)
            {
                // fail back.  Should never happen.
                leftLabelWidth = 96;
            }

            // initialize Rows for Look In
            Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            // The look-in row holds, left to right, the label, the weighted folder box that takes
            // the spare width, and then the up and refresh buttons at fixed widths.
            TableLayoutPanel lookInPanel = new TableLayoutPanel();
            Controls.Add(lookInPanel, Rows.Count - 1, 0);
            this.Height += LINEHEIGHT;
            lookInPanel.Rows.Add(TableLayoutSizeType.Weighted, 100);
            lookInPanel.Columns.Add(TableLayoutSizeType.Absolute, leftLabelWidth);
            _repoFolderLabel = new Label(Message.Format("Look in:"));
            _repoFolderLabel.Alignment = Alignment.VCenter;
            lookInPanel.Controls.Add(_repoFolderLabel, 0, lookInPanel.Columns.Count-1);
            lookInPanel.Columns.Add(TableLayoutSizeType.Weighted, 100);
            lookInPanel.Controls.Add(_repoFolderBox, 0, lookInPanel.Columns.Count - 1);
            lookInPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            lookInPanel.Controls.Add(_upButton, 0, lookInPanel.Columns.Count - 1);
            lookInPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            lookInPanel.Controls.Add(_refreshButton, 0, lookInPanel.Columns.Count - 1);

            // initialize Rows for left and right panels
            Rows.Add(TableLayoutSizeType.Weighted, 100);
            _centralPanel = new TableLayoutPanel();
            Controls.Add(_centralPanel, Rows.Count - 1, 0);
            // The central row is weighted, so it takes whatever height is left beyond the fixed
            // rows; 300 is only its share of the starting Height.
            this.Height += 300;
            _centralPanel.Rows.Add(TableLayoutSizeType.Weighted, 100);
            _centralPanel.Columns.Add(TableLayoutSizeType.Weighted, 100);
            _centralPanel.Controls.Add(_fileListView, 0, 0);

            // bottom panel: 
            // row 1: text box for entering file names.  Row 2: Text box for file name type selection
            int buttonPanelHeight = LINEHEIGHT * 2;
            // Row 0 of the bottom panel pairs the File name label with the name text box, and row
            // 1 pairs the File type label with the filter combo box. Both rows use the shared left
            // label width.
            Rows.Add(TableLayoutSizeType.Absolute, buttonPanelHeight);
            _bottomPanel = new TableLayoutPanel();
            Controls.Add(_bottomPanel, Rows.Count - 1, 0);
            this.Height += buttonPanelHeight;
            _bottomPanel.Columns.Add(TableLayoutSizeType.Absolute, leftLabelWidth);
            _bottomPanel.Columns.Add(TableLayoutSizeType.Weighted, 100);
            _bottomPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            Label fileNameLabel = new Label(Message.Format("File name:"));
            fileNameLabel.Alignment = Alignment.VCenter;
            _bottomPanel.Controls.Add(fileNameLabel, 0, 0);
            _bottomPanel.Controls.Add(FileNameTextBox, 0, 1);
            _bottomPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            _projectTypeLabel = new Label(Message.Format("File type:"));
            _projectTypeLabel.Alignment = Alignment.VCenter;
            _bottomPanel.Controls.Add(_projectTypeLabel, 1, 0);
            _bottomPanel.Controls.Add(FileFilterComboBox, 1, 1);
        }

        /// <summary>
        /// Returns the two-row file name and file type area built by the constructor.
        /// </summary>
        internal TableLayoutPanel BottomPanel
        {
            get
            {
                return _bottomPanel;
            }
        }

        /// <summary>
        /// Returns null for the root and otherwise the object found, whether folder or file. A file
        /// path returns its object without touching the view, so a caller can tell a chosen file
        /// from a browsed folder with IsContainer. Throws InvalidOperationException when the
        /// connection is closed or no object exists at the path.
        /// </summary>
        internal static ModelObject Open(string path, ListView view, Regex filter)
        {
            if (!RepositoryModel.Instance.IsConnectionOpen())
            {
                throw new InvalidOperationException(Message.Format("Connection closed. Please reconnect to repository."));
            }

            // An empty path and "/" both mean the root, which is shown as the shared data and my
            // data containers rather than as a folder listing.
            if (string.IsNullOrEmpty(path) || path == "/")
            {
                List<ModelObject> list = new List<ModelObject>();
                list.Add(RepositoryModel.Instance.Repository.SharedData);
                list.Add(RepositoryModel.Instance.Repository.MyData);
                FillFiles(view, list, filter);

                return null;
            }

            ModelObject mo = RepositoryModel.Instance.GetObject(path);
            if (mo == null)
            {
                throw new InvalidOperationException(Message.Format("The path specified does not exist on repository."));
            }

            if (mo.IsContainer())
            {
                // Folder contents are fetched by the object's own view path, not by the path
                // passed in.
                string viewPath = mo.GetViewPath();
                List<ModelObject> list = RepositoryModel.Instance.Repository.GetFolderItems(viewPath);
                FillFiles(view, list, filter);
            }

            return mo;
        }

        /// <summary>
        /// Clears view and rebuilds it from list. The filter applies only to files, so every folder
        /// in list is shown. For example, with a filter matching names ending in .txt, folder Docs
        /// and file a.txt appear but b.doc does not.
        /// </summary>
        internal static void FillFiles(ListView view, IEnumerable<ModelObject> list, Regex filter)
        {
            // Folders come first so they sit above files in the list.
            IEnumerable<ModelObject> sortedList = Sort(list);
            view.Items.Clear();
            foreach (ModelObject mo in sortedList)
            {
                string name = mo.GetDisplayName();
                if (mo.IsContainer() || filter.IsMatch(name)) // showing only folders and matched file names
                {
                    // add to ListView
                    ListViewItem lvi = view.Items.Add(name);
                    if (mo.IsContainer())
                    {
                        lvi.Image = _folderImage;
                    }
                    else
                    {
                        lvi.Image = _archivedImage; // might change later
                    }

                    // The item tag holds the view path with the data reference prefix removed.
                    lvi.Tag = Repository.RemoveDataPrefix(mo.GetViewPath()); // need to remove data reference prefix

                    // Set icon
                    string ext = Path.GetExtension(name); // the file extension
                    // Files with the .wbpz extension keep the archive image, and every other file
                    // looks up an icon through its file type. The comparison is exact and
                    // case-sensitive.
                    if (!mo.IsContainer() && !ext.Equals(".wbpz"))
                    {
                        // set the image if it is not folder
                        // locate an image in global preferences
                        string imageResourceName = string.Empty;
                        // Only the first file type returned for the extension is used. Its Icon
                        // property loses everything from the last dot, so "sheet.ico" becomes the
                        // image key "sheet"; a name without a dot is used whole.
                        DataReferenceSet set = GetFileTypesByExtensionQuery.InvokeAndWait(CurrentContext.AsQueryContext, ext);
                        if (set != null && set.Count > 0)
                        {
                            string icon = ProjectUtility.GetProperty<string>(set[0], "Icon");
                            if (!String.IsNullOrEmpty(icon))
                            {
                                imageResourceName = icon;
                                int dotIndex = icon.LastIndexOf('.');
                                if (dotIndex >= 0)
                                {
                                    imageResourceName = icon.Remove(dotIndex);
                                }
                            }
                        }

                        UI.Toolkit.Image image;
                        // Any exception from the image lookup falls back to the DefaultFile image.
                        try
                        {
                             image = Addin.Images[imageResourceName];
                        }
                        catch
                        {
                            image = Addin.Images["DefaultFile"];
                        }
                        lvi.Image = image;
                        
                    }

                    // Lock information
                    string lockUserName = Repository.GetCheckedOutUserName(mo);

                    // add Version column
                    ListViewSubItem s = lvi.SubItems.Add();
                    // The version sub-item is always added so the status column stays in place,
                    // but it only gets text for version-controlled objects.
                    string control = string.Empty;
                    // A version-controlled object reads "Version controlled, checked out by" plus
                    // the user, or "Version controlled, not checked out". A locked object with a
                    // known user that is not under version control reads "Exclusively controlled
                    // by" plus the user. Anything else leaves the status empty.
                    if (mo.IsUnderVersionControl())
                    {
                        s.Text = Repository.GetVersionNumber(mo);
                        control = Message.Format("Version controlled, ");
                        if (!string.IsNullOrEmpty(lockUserName))
                        {
                            control += Message.Format("checked out by ") + lockUserName;
                        }
                        else
                        {                        
                            control += Message.Format("not checked out");
                        }
                    }
                    else if(Repository.IsLocked(mo) && !string.IsNullOrEmpty(lockUserName))
                    {
                        control = Message.Format("Exclusively controlled by ") + lockUserName;
                    }

                    // add Status column
                    lvi.SubItems.Add(control);
                }
            }
        }

        /// <summary>
        /// Stable two-pass partition: the first pass copies folders and the second copies files,
        /// each in input order, so [f1, d1, f2, d2] becomes [d1, d2, f1, f2]. The input is
        /// enumerated twice.
        /// </summary>
        private static IEnumerable<ModelObject> Sort(IEnumerable<ModelObject> list)
        {
            List<ModelObject> slist = new List<ModelObject>();

            foreach(ModelObject mo in list)
            {
                if(mo.IsContainer())
                {
                    slist.Add(mo);
                }
            }

            foreach(ModelObject mo in list)
            {
                if(!mo.IsContainer())
                {
                    slist.Add(mo);
                }
            }

            return slist;
        }
    }
}
