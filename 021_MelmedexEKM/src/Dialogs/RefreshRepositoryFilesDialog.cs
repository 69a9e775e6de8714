/*
 * Shows a modal grid of out-of-date repository files, each with a Download checkbox, and returns
 * the references the user left checked, or null on cancel or empty input. SelectFilesToRefresh
 * first fills the static fileDataList from the references in the same order. It then creates and
 * shows the dialog on the main window's thread, and finally maps the checked entries back to the
 * references by index. The dialog instance reads fileDataList to build its rows and, on OK, writes
 * unchecked states back into it; GetSelectedFiles and the cancel path clear the list afterwards.
 * Cell IDs are looked up and shown in an extra column only when showCellIDs is set.
 */
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit.Drawing;
using Color = Melmedex.Utilities.Color;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Defines a dialog that lets the user select repository files to refresh
    /// </summary>
    internal class RefreshRepositoryFilesDialog : Dialog
    {
        /// <summary>
        /// While true, row checkbox toggles do not update the header checkbox. It stays true when
        /// there is no header checkbox (one file), where headerDownloadCell is null. It is also
        /// held true while SetAllFileDownloadChecked changes rows in bulk.
        /// </summary>
        private bool ignoreFileDownloadToggled = true;

        /// <summary>
        /// Display and selection state for one reference; Checked starts true and is only ever
        /// cleared, by MarkSelectedFiles.
        /// </summary>
        private class FileData
        {
            public string FileName;
            public string FullPath;
            public string CellID = "";
            public bool Checked = true;
        }

        private const int DIALOGWIDTH = 560;
        private const int DIALOGHEIGHT = 240;
        private const int BUTTONWIDTH = 80;
        private const int BUTTONHEIGHT = 28;
        private const int PADDING = 8;

        /// <summary>
        /// Shared between the static entry point and the dialog instance; entry i describes
        /// reference i of the list passed to SelectFilesToRefresh, which GetSelectedFiles relies
        /// on.
        /// </summary>
        private static List<FileData> fileDataList = new List<FileData>();

        /// <summary>
        /// Grid row of the first file; row 0 holds the header cells, so file i sits in row i + 1.
        /// </summary>
        private int firstFileRow = 1;
        /// <summary>
        /// Column of the download checkboxes: 2 when the cell ID column is shown, set to 1 by the
        /// constructor otherwise.
        /// </summary>
        private int downloadCol = 2;

        string FileColName = Melmedex.Core.Locale.Message.Format("Repository File");
        string CellIdColName = Melmedex.Core.Locale.Message.Format("Cell ID");
        string RefreshColName = Melmedex.Core.Locale.Message.Format("Download");

        /// <summary>
        /// Returns the references the user kept checked, an empty list if all were unchecked, or
        /// null when the input is empty or the dialog was not confirmed with OK.
        /// </summary>
        public static List<DataReference> SelectFilesToRefresh(List<DataReference> outOfDateFile, 
            bool showCellIDs)
        {
            // ConvertToFileData returns false for an empty list, so no dialog is shown then.
            if (!ConvertToFileData(outOfDateFile, showCellIDs))
            {
                return null;
            }

            bool checkInvokeRequired = true;
            // Passing true lets CreatAndShowDialog marshal the call to the main window's thread
            // when called from another thread.
            DialogResult result = CreatAndShowDialog(checkInvokeRequired, showCellIDs);

            if (result == DialogResult.OK)
            {
                return GetSelectedFiles(outOfDateFile);
            }
            else
            {
                // Discards the entries so none are left in the shared list after a cancelled
                // dialog.
                fileDataList.Clear();
                return null;
            }
           
        }


        /// <summary>
        /// Delegated method to show the dialog.
        /// </summary>
        /// <param name="checkInvokeRequired"></param>
        /// <returns></returns>
        internal delegate DialogResult ShowDialogDelegate(bool checkInvokeRequired, bool showCellIDs);


        #region private methods

        /// <summary>
        /// Creates the dialog and shows it modally
        /// </summary>
        /// <param name="checkInvokeRequired">Defines whether the check for is required</param>
        /// <returns>The result of the dialog</returns>
        private static DialogResult CreatAndShowDialog(bool checkInvokeRequired, bool showCellIDs)
        {
            // Invoke runs the delegate on the main window's thread and waits for its result;
            // passing false makes that nested call take the else branch and show the dialog
            // directly.
            if (checkInvokeRequired &&
                UIManager.Instance.MainWindow.Window.InvokeRequired)
            {
                // When invoking the same method async an exception is thrown.
                // Give the method a different signature.
                ShowDialogDelegate showDialogDelegate = CreatAndShowDialog;
                return (DialogResult)UIManager.Instance.MainWindow.Window.Invoke(showDialogDelegate, new object[] { false, showCellIDs });
            }
            else
            {
                return new RefreshRepositoryFilesDialog(showCellIDs).ShowDialog();
            }
        }

        /// <summary>
        /// Rebuilds fileDataList with one entry per reference in input order, using a display path
        /// shortened by GetShortPath(64) and the full path for the tooltip; returns false when the
        /// input is empty.
        /// </summary>
        private static bool ConvertToFileData(List<DataReference> outOfDateFiles, bool showCellIDs)
        {
            fileDataList.Clear();

            IQueryContext context = CurrentContext.AsQueryContext;
            // The schematic view supplies the coordinate map used for cell IDs; GetCellID reads it
            // only when showCellIDs is set.
            ProjectSchematicView psView = UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic") as ProjectSchematicView;
           
            for (int i = 0; i < outOfDateFiles.Count; i++)
            {
                DataReference repositoryFile = outOfDateFiles[i];
                RepositoryFileInfo fileInfo = RepositoryFileSourceEntity.GetRepositoryFileInfo(context, repositoryFile);

                FileData fileData = new FileData();
                fileData.FileName = fileInfo.GetShortPath(64);
                fileData.FullPath = fileInfo.QualifiedFilePath;
                if (showCellIDs)
                {
                    fileData.CellID = GetCellID(context, repositoryFile, psView);
                }
                fileDataList.Add(fileData);
            }

            return fileDataList.Count > 0;

        }

        /// <summary>
        /// Joins the alphabetic labels of every schematic coordinate of every container of the
        /// file, comma separated in container order; two coordinates labelled L1 and L2 give
        /// "L1,L2". Containers missing from the coordinate map add nothing, and a null or empty
        /// container list gives an empty string.
        /// </summary>
        private static string GetCellID(IQueryContext context, DataReference repositoryFile, ProjectSchematicView psView)
        {
            string cellID = "";

            List<DataContainerReference> containers = GetContainersForRepositoryFileQuery.InvokeAndWait(context, repositoryFile);
 
            if (containers != null && containers.Count > 0)
            {                  
                // Empty before the first label so no leading comma is written; a comma after each
                // label.
                string delim = "";
                foreach (DataContainerReference lfe in containers)
                {
                    List<Coordinate> coords;
                    if (psView.CoordinateMap.TryGetValue(lfe, out coords))
                    {
                        foreach (Coordinate coord in coords)
                        {
                            cellID += delim + IDManager.GetAlphabeticLabelFromCoordinate(coord);
                            delim = ",";
                        }
                    }
                }
            }
            return cellID;
        }

        /// <summary>
        /// Picks references by position: fileDataList entry i was built from outOfDateFile[i], so
        /// both lists must keep the same length and order. Clears fileDataList once the result is
        /// built.
        /// </summary>
        private static List<DataReference> GetSelectedFiles(List<DataReference> outOfDateFile)
        {
            List<DataReference>  selectedFiles = new List<DataReference>();
            for (int i = 0; i < fileDataList.Count; i++)
            {
                if (fileDataList[i].Checked)
                {
                    selectedFiles.Add(outOfDateFile[i]);
                }
            }
            fileDataList.Clear();
            return selectedFiles;
        }
        #endregion

        #region utilities
        internal static Size DetermineLabelSize(Label label, int widthToFit)
        {
            return DetermineTextSize(label.Text, label.Font, widthToFit);
        }

        /// <summary>
        /// Measures the text on one line, wraps it to widthToFit through AdjustTextSize and adds 16
        /// pixels of width. Text 1000 wide with widthToFit 544 is capped at 544, so the result is
        /// 560 wide.
        /// </summary>
        internal static Size DetermineTextSize(string text, Font font, int widthToFit)
        {
            SizeF textSize = Graphics.MeasureStringWithNonspecificGraphics(text, font);
            int width = widthToFit;
            int height = 28;
            textSize = AdjustTextSize(textSize, (float)widthToFit, 0);
            width = (int)textSize.Width + 16; // to account for some padding around the text
            height = (int)textSize.Height;

            return new Size(width, height);
        }

        /// <summary>
        /// Text wider than preferredWidth gets (int)(1.2 * width / preferredWidth + 0.6) lines and
        /// is capped at preferredWidth, otherwise one line; each line is the measured height plus
        /// 2, plus 2 overall. With width 1000, preferred 544 and height 15: 1.2 * 1000 / 544 + 0.6
        /// is about 2.81, so 2 lines and height (15 + 2) * 2 + 2 = 36.
        /// </summary>
        private static SizeF AdjustTextSize(SizeF textSize, float preferredWidth, int extraLines)
        {
            float width = (float)textSize.Width;
            int lines = 1;

            if (width > preferredWidth)
            {
                float val = ((1.2f * width / preferredWidth) + 0.6f);
                lines = (int)val;   // truncate
                width = preferredWidth;
            }
            lines += extraLines;
            float height = (((float)textSize.Height + 2.0f) * lines) + 2.0f;
            return new SizeF(width, height);
        }

        /// <summary>
        /// Only grows the passed width and height, to the text size plus 8 and 4 pixels; calling it
        /// for several buttons with the same variables leaves the size needed by the largest.
        /// </summary>
        internal static void AdjustButtonSize(Button button, ref int buttonWidth, ref int buttonHeight)
        {
            SizeF buttonTextSize = Graphics.MeasureStringWithNonspecificGraphics(button.Text, button.Font);
            int width = (int)buttonTextSize.Width + 8; // to account for some padding around the text
            if (buttonWidth < width)
            {
                buttonWidth = width;
            }
            int height = (int)buttonTextSize.Height + 4;   // to account for some padding around the text
            if (buttonHeight < height)
            {
                buttonHeight = height;
            }
        }
        #endregion


        #region dialog controls
        private Melmedex.UI.Toolkit.TableLayoutPanel mainPanel;
        private Melmedex.UI.Toolkit.TableLayoutPanel gridViewPanel;
        private Melmedex.UI.Toolkit.Label gridViewLabel;
        private Melmedex.UI.Toolkit.GridView gridView;
        private Melmedex.UI.Toolkit.TableLayoutPanel buttonPanel;
        private Melmedex.UI.Toolkit.Button okButton;
        private Melmedex.UI.Toolkit.Button cancelButton;
        #endregion

        /// <summary>
        /// Without cell IDs the grid has two columns (file, download), with them three (file, cell
        /// ID, download); downloadCol must be set before InitializeComponent builds the grid.
        /// </summary>
        private RefreshRepositoryFilesDialog(bool showCellIDs)
        {
            if (!showCellIDs)
            {
                downloadCol = 1;
            }
            InitializeComponent();
        }

        /// <summary>
        /// Owned by the main window when one exists, unowned otherwise, such as when no UIManager
        /// instance is available.
        /// </summary>
        new DialogResult ShowDialog()
        {
            if (UIManager.Instance == null ||
                UIManager.Instance.MainWindow == null ||
                UIManager.Instance.MainWindow.Window == null)
            {
                return base.ShowDialog();
            }

            return base.ShowDialog(UIManager.Instance.MainWindow.Window);
        }
        DialogResult ShowDialog(Window parent)
        {
            if (parent == null)
            {
                return ShowDialog();
            }

            return base.ShowDialog(parent);
        }

        /// <summary>
        /// Builds the grid panel and button panel first because their returned heights set the
        /// dialog height: their sum, but at least DIALOGHEIGHT. A 36-pixel label gives 136 + 32 =
        /// 168, so the height becomes 240.
        /// </summary>
        private void InitializeComponent()
        {
            Text = Melmedex.Core.Locale.Message.Format("Refresh Files Imported from Repository");

            int gridViewHeight = InitializeGridViewPanel();
            int buttonHeight = InitializeButtons();

            mainPanel = new TableLayoutPanel();

            mainPanel.Columns.Add(TableLayoutSizeType.Absolute, PADDING);
            mainPanel.Columns.Add(TableLayoutSizeType.Relative, 100);  // grid & label ..
            mainPanel.Columns.Add(TableLayoutSizeType.Absolute, PADDING);

            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, PADDING);
            mainPanel.Rows.Add(TableLayoutSizeType.Relative, 100);  // grid & label ..
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, buttonHeight);

            mainPanel.Controls.Add(gridViewPanel, 1, 1);
            mainPanel.Controls.Add(buttonPanel, 2, 1);

            int totalHeight = gridViewHeight + buttonHeight;

            Size = new Size(DIALOGWIDTH, (totalHeight < DIALOGHEIGHT ? DIALOGHEIGHT : totalHeight));

            SetControl(mainPanel);
        }

        /// <summary>
        /// Sizes both buttons to the larger of the defaults and what either caption needs, places
        /// them side by side in the two fixed columns right of a relative one, and centres them
        /// vertically between two equal relative rows; returns the button height plus 4.
        /// </summary>
        private int InitializeButtons()
        {
            okButton = new Melmedex.UI.Toolkit.Button(Melmedex.Core.Locale.Message.Format("&OK"));
            okButton.Click += new EventDelegate(okButton_Click);

            cancelButton = new Melmedex.UI.Toolkit.Button(Melmedex.Core.Locale.Message.Format("&Cancel"));
            cancelButton.Click += new EventDelegate(cancelButton_Click);

            int buttonWidth = BUTTONWIDTH;
            int buttonHeight = BUTTONHEIGHT;
            AdjustButtonSize(cancelButton, ref buttonWidth, ref buttonHeight);
            AdjustButtonSize(okButton, ref buttonWidth, ref buttonHeight);

            buttonPanel = new TableLayoutPanel();
            buttonPanel.Columns.Add(TableLayoutSizeType.Relative, 100);
            buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, buttonWidth);
            buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, buttonWidth); 

            int buttonLayoutColumn = 1;
            buttonPanel.Rows.Add(TableLayoutSizeType.Relative, 50);
            buttonPanel.Rows.Add(TableLayoutSizeType.Manual, buttonHeight);
            buttonPanel.Rows.Add(TableLayoutSizeType.Relative, 50);

            buttonPanel.Controls.Add(okButton, buttonLayoutColumn, 1);
            buttonPanel.Controls.Add(cancelButton, buttonLayoutColumn, 2);

            return buttonHeight + 4;
        }

        /// <summary>
        /// Unchecked states are copied into fileDataList before closing, because GetSelectedFiles
        /// reads that list once ShowDialog has returned.
        /// </summary>
        private void okButton_Click(object sender, EventArgs args)
        {
            MarkSelectedFiles();
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// A Cancel result makes SelectFilesToRefresh clear the list and return null.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs args)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Puts the wrapped message above the grid; the label row fits text wrapped to the dialog
        /// width minus both paddings (544), and the returned height is that label height plus 100
        /// for the grid.
        /// </summary>
        private int InitializeGridViewPanel()
        {
            string message = Melmedex.Core.Locale.Message.Format("Changes have occured in the repository for the following files since they were imported to this project. Ensure the checkboxes are checked for all the files you would like refreshed, and click OK to get their changes from the repository");
                
            gridViewLabel = new Melmedex.UI.Toolkit.Label(message);
            Size theSize = DetermineLabelSize(gridViewLabel, (DIALOGWIDTH - (2 * PADDING)));

            InitializeGridView();

            gridViewPanel = new Melmedex.UI.Toolkit.TableLayoutPanel();
            gridViewPanel.SuspendLayout();

            gridViewPanel.Columns.Add(TableLayoutSizeType.Relative, 100);

            gridViewPanel.Rows.Add(TableLayoutSizeType.Absolute, theSize.Height);
            gridViewPanel.Rows.Add(TableLayoutSizeType.Relative, 100);
            gridViewPanel.Rows.Add(TableLayoutSizeType.Absolute, PADDING);

            gridViewPanel.Controls.Add(gridViewLabel, 0, 0);
            gridViewPanel.Controls.Add(gridView, 1, 0);

            gridViewPanel.ResumeLayout();

            return theSize.Height + 100;
        }

        private void InitializeGridView()
        {
            // Fixed here from the shared list; every later row loop is bounded by it.
            numFiles = fileDataList.Count;

            gridView = new GridView();
            
            AddGridViewColumnHeaders();
            AddGridViewRows();
        }

        private GridViewCheckBoxCell headerDownloadCell;

        /// <summary>
        /// With firstFileRow above zero the control's own column headers are hidden and row 0 gets
        /// header cells instead; the else branch uses the built-in headers.
        /// </summary>
        private void AddGridViewColumnHeaders()
        {
            gridView.ColumnCount = downloadCol+1; // 2 or 3
            gridView.RowHeadersVisible = false;
            if (firstFileRow > 0)
            {
                gridView.ColumnHeadersVisible = false;

                Color headerBackgroundColor = Melmedex.UI.Toolkit.Theme.DataHeadingBackColor;
                GridViewTextCell cell = new GridViewTextCell(FileColName);
                cell.ReadOnly = true;
                cell.TextAlignment = Alignment.Center;
                cell.BackColor = headerBackgroundColor;
                gridView.Cells.SetCell(0, 0, cell);

                if (downloadCol != 1)
                {
                    GridViewTextCell cell1 = new GridViewTextCell(CellIdColName);
                    cell1.ReadOnly = true;
                    cell1.TextAlignment = Alignment.Center;
                    cell1.BackColor = headerBackgroundColor;
                    gridView.Cells.SetCell(0, 1, cell1);
                }

                // One file gets a plain text download header; two or more get a header checkbox
                // that sets every row, and only then is ignoreFileDownloadToggled cleared so row
                // toggles keep the header in step.
                if (numFiles < 2)
                {
                    GridViewTextCell cell2 = new GridViewTextCell(RefreshColName);
                    cell2.ReadOnly = true;
                    cell2.TextAlignment = Alignment.Center;
                    cell2.BackColor = headerBackgroundColor;
                    gridView.Cells.SetCell(0, downloadCol, cell2);
                }
                else
                {
                    headerDownloadCell = new GridViewCheckBoxCell();
                    headerDownloadCell.Text = RefreshColName;
                    headerDownloadCell.BackColor = headerBackgroundColor;

                    // Starts checked to match the rows, whose FileData.Checked starts true.
                    headerDownloadCell.Checked = true;
                    gridView.Cells.SetCell(0, downloadCol, headerDownloadCell);
                    headerDownloadCell.Toggled += headerDownload_Toggled;
                    ignoreFileDownloadToggled = false;
                }
            }
            else
            {
                gridView.ColumnHeadersVisible = true;
                gridView.Columns[0].Text = FileColName;
                gridView.Columns[0].TextAlignment = Alignment.Center;

                if (downloadCol != 1)
                {
                    gridView.Columns[1].Text = CellIdColName;
                    gridView.Columns[1].TextAlignment = Alignment.Center;
                }

                gridView.Columns[downloadCol].Text = RefreshColName;
                gridView.Columns[downloadCol].TextAlignment = Alignment.Center;
            }
        }

        /// <summary>
        /// Pushes the header checkbox state to every file row.
        /// </summary>
        private void headerDownload_Toggled(object sender, EventArgs args)
        {
            SetAllFileDownloadChecked(headerDownloadCell.Checked);
        }

        int numFiles;

        /// <summary>
        /// File i goes in row i + firstFileRow; the file column fills the spare width and the
        /// others size to their header.
        /// </summary>
        private void AddGridViewRows()
        {
            for (int i = 0; i < numFiles; i++)
            {
                AddGridViewRow(i + firstFileRow, fileDataList[i]);
            }

            gridView.Columns[0].AutoSizeMode = GridViewAutoSizeMode.Fill;
            for (int i = 1; i <= downloadCol; i++)
            {
                gridView.Columns[i].AutoSizeMode = GridViewAutoSizeMode.AfterHeader;
            }
        }

        /// <summary>
        /// Each cell in the row carries the FileData as Tag and the full path as tooltip; the
        /// checkbox starts from FileData.Checked.
        /// </summary>
        private void AddGridViewRow(int row, FileData fileData)
        {
            GridViewTextCell cell = new GridViewTextCell(fileData.FileName);
            cell.ToolTipText = fileData.FullPath;
            cell.ReadOnly = true;
            cell.Tag = fileData;
            cell.TextAlignment = Alignment.Center;
            gridView.Cells.SetCell(row, 0, cell);

            if (downloadCol != 1)
            {
                GridViewTextCell cell1 = new GridViewTextCell(fileData.CellID);
                cell1.ToolTipText = fileData.FullPath;
                cell1.ReadOnly = true;
                cell1.Tag = fileData;
                cell1.TextAlignment = Alignment.Center;
                gridView.Cells.SetCell(row, 1, cell1);
            }

            GridViewCheckBoxCell cell2 = new GridViewCheckBoxCell();
            cell2.ToolTipText = fileData.FullPath;
            cell2.Checked = fileData.Checked;
            cell2.Tag = fileData;
            gridView.Cells.SetCell(row, downloadCol, cell2);
            cell2.Toggled += fileDownload_Toggled;
        }

        /// <summary>
        /// Sets the header to whether all rows are checked. Its handler is detached meanwhile so
        /// this change does not run SetAllFileDownloadChecked, which would push the header state
        /// back onto every row; unchecking one of three rows would then uncheck all three.
        /// </summary>
        private void fileDownload_Toggled(object sender, EventArgs args)
        {
            if (ignoreFileDownloadToggled) return;
            headerDownloadCell.Toggled -= headerDownload_Toggled;

            headerDownloadCell.Checked = AllFileDownloadChecked();

            headerDownloadCell.Toggled += headerDownload_Toggled;
        }

        private void SetAllFileDownloadChecked(bool isChecked)
        {
            // Stops each row change from recomputing the header state partway through the loop.
            ignoreFileDownloadToggled = true;
            // Walks file rows from last to first: for 3 files and firstFileRow 1, rows 3, 2 and 1.
            for (int i = numFiles + firstFileRow - 1; i >= firstFileRow; i--)
            {
                GridViewCheckBoxCell cell = gridView.Cells[i, downloadCol] as GridViewCheckBoxCell;
                if (cell.Checked != isChecked)
                {
                    cell.Checked = isChecked;
                }
            }
            ignoreFileDownloadToggled = false;
        }


        /// <summary>
        /// Stops at the first unchecked row; true only when every file row is checked.
        /// </summary>
        private bool AllFileDownloadChecked()
        {
            for (int i = numFiles + firstFileRow - 1; i >= firstFileRow; i--)
            {
                GridViewCheckBoxCell cell = gridView.Cells[i, downloadCol] as GridViewCheckBoxCell;
                if (!cell.Checked)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes only unchecked states because every entry starts checked. When a header checkbox
        /// exists and is checked, all rows are checked, so there is nothing to write.
        /// </summary>
        private void MarkSelectedFiles()
        {
            if (firstFileRow > 0 && numFiles > 1 && headerDownloadCell.Checked)
            {
                return;
            }

            for (int i = numFiles + firstFileRow - 1; i >= firstFileRow ; i--)
            {
                GridViewCheckBoxCell cell = gridView.Cells[i, downloadCol] as GridViewCheckBoxCell;
                if (!cell.Checked)
                {
                    // Row i maps back to entry i - firstFileRow.
                    fileDataList[i - firstFileRow].Checked = false;
                }
            }
        }
    }
}
