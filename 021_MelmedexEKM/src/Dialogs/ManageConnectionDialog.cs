/*
 * Lists every saved connection in a four-column grid (name, location, open or closed status,
 * workspace) and lets the user open, close, delete or re-point them. Refresh rebuilds the grid
 * from ConnectionFactory and is called by ShowDialog before display and again after each change.
 * Every cell stores its connection name in Tag, which is how the double-click, OK, context-menu
 * and cell-edit handlers map a selected cell back to a connection. The dialog ends with Create
 * when the user asks for a new connection, or with Cancel after a successful open or an explicit
 * cancel. One shared instance is created lazily through Instance.
 */
using System;
using System.Collections.Generic;
using com.melmedex.ingress.client.api;
using Melmedex.Core.Locale;
using Melmedex.EKM.Models;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Color = Melmedex.Utilities.Color;
using Melmedex.UI;
using Melmedex.Utilities;
using Melmedex.Utilities.Sdk;

namespace Melmedex.EKM.Dialogs
{
    public class ManageConnectionDialog : Dialog
    {
        /// <summary>
        /// Backing field for Instance, filled on first access; the constructor is public, so other
        /// instances can still be built directly.
        /// </summary>
        private static ManageConnectionDialog _instance = null;

        [Published(Melmedex.Utilities.Sdk.SupportLevel.Beta)]
        public static ManageConnectionDialog Instance
        {
           get
            {
                if( _instance == null )
                {
                    _instance = new ManageConnectionDialog();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Loaded once, when the class is initialised, and shared by the name cell of every row.
        /// </summary>
        private static Image _folderImage = EKM.Gui.Addin.Images[ "manageConnections" ];
        
        /// <summary>
        /// Row height: twice the measured height of a sample string in the dialog font, so rows
        /// grow with the font.
        /// </summary>
        private int _height;

        private TableLayoutPanel _basePanel;
        private GridView _view;

        private ContextMenu _contextMenu;
        private MenuItem _menuItemOpen;
        private MenuItem _menuItemClose;
        private MenuItem _menuItemDelete;

        private Button _cancelButton;
        private Button _okButton;

        /// <summary>
        /// Pixel constants for the dialog width, the button row height and the gap between the grid
        /// and the buttons.
        /// </summary>
        private int DIALOGWIDTH = 720;
        private int LINEHEIGHT = 30;
        private int MARGIN = 4;

        public ManageConnectionDialog()
        {
			this._height = (int)(Graphics.MeasureStringWithNonspecificGraphics("Http", this.Font).Height * 2f);
			// Built once and reused for every right-click on the grid.
			this._contextMenu = this.CreateContextMenu();
			this.Text = Message.Format("Manage Connections");
			this.Width = this.DIALOGWIDTH;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this._basePanel = new TableLayoutPanel();
			this.SetControl(this._basePanel);
			// Three columns: 10-pixel gutters either side of a stretching middle column, and every
			// control is placed in column 1.
			this._basePanel.Columns.Add(TableLayoutSizeType.Absolute, 10);
			this._basePanel.Columns.Add(TableLayoutSizeType.Percent, 100);
			this._basePanel.Columns.Add(TableLayoutSizeType.Absolute, 10);
			this._basePanel.Rows.Add(TableLayoutSizeType.Absolute, 10);
			// dialogHeight sums the fixed row heights: 30 + 15 = 45, +300 for the grid = 345, +4
			// margin = 349, +30 button row = 379, +10 bottom = 389. The percent row holding the
			// grid takes whatever space remains.
			int dialogHeight = this.LINEHEIGHT + this.LINEHEIGHT / 2;
			this._basePanel.Rows.Add(TableLayoutSizeType.Percent, 100);
			this._view = this.CreateGridView();
			// Controls.Add takes (row, column); Rows.Count - 1 targets the row just added, so each
			// row must be added before its control.
			this._basePanel.Controls.Add(this._view, this._basePanel.Rows.Count - 1, 1);
			dialogHeight += 300;
			this._basePanel.Rows.Add(TableLayoutSizeType.Absolute, this.MARGIN);
			dialogHeight += this.MARGIN;
			this._basePanel.Rows.Add(TableLayoutSizeType.Absolute, this.LINEHEIGHT);
			// Single-cell wrapper that holds the button panel in the button row.
			TableLayoutPanel fourthPanel = new TableLayoutPanel();
			fourthPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
			fourthPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
			this._basePanel.Controls.Add(fourthPanel, this._basePanel.Rows.Count - 1, 1);
			dialogHeight += this.LINEHEIGHT;
			TableLayoutPanel buttonPanel = new TableLayoutPanel();
			fourthPanel.Controls.Add(buttonPanel, fourthPanel.Rows.Count - 1, 0);
			buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
			// Button layout: 160 pixels for Create, a stretching spacer, then 80 each for OK and
			// Cancel. Each button goes into the column just appended, so the column must exist
			// first.
			buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, 160);
			Button createButton = new Button(Message.Format("Create Connection..."));
			buttonPanel.Controls.Add(createButton, 0, buttonPanel.Columns.Count - 1);
			createButton.Click += new EventDelegate(this.CreateButtonDelegate);
			// All three buttons route Escape to KeyDownDelegate, which cancels the dialog.
			createButton.KeyDown += new KeyEventDelegate(this.KeyDownDelegate);
			buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
			buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, 80);
			this._okButton = new Button(Message.Format("OK"));
			buttonPanel.Controls.Add(this._okButton, 0, buttonPanel.Columns.Count - 1);
			this._okButton.Click += new EventDelegate(this.OKButtonDelegate);
			this._okButton.KeyDown += new KeyEventDelegate(this.KeyDownDelegate);
			buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, 80);
			this._cancelButton = new Button(Message.Format("Cancel"));
			buttonPanel.Controls.Add(this._cancelButton, 0, buttonPanel.Columns.Count - 1);
			this._cancelButton.Click += new EventDelegate(this.CancelButtonDelegate);
			this._cancelButton.KeyDown += new KeyEventDelegate(this.KeyDownDelegate);
			// Enter triggers Create, not OK.
			this.AcceptButton = createButton;
			this.CancelButton = this._cancelButton;
			this._basePanel.Rows.Add(TableLayoutSizeType.Absolute, 10);
			dialogHeight += 10;
			this.Height = dialogHeight;
		}

		/// <summary>
		/// Builds a single-selection grid with fixed-width Name, Status and Workspace columns and
		/// an auto-sized URL column, and wires the four grid handlers below.
		/// </summary>
		private GridView CreateGridView()
        {
            GridView view = new GridView();
			view.MultiSelect = false;
			view.ColumnHeadersVisible = true;
			view.ColumnHeaderStyle = GridViewHeaderStyle.Flat;
			view.CellBorderColor = new Color(byte.MaxValue, byte.MaxValue, byte.MaxValue);
			GridViewColumn nameColumn = view.Columns.Add();
			nameColumn.Text = Message.Format("Name");
			nameColumn.Width = 200f;
			GridViewColumn urlColumn = view.Columns.Add();
			urlColumn.Text = Message.Format("URL");
			urlColumn.AutoSizeMode = GridViewAutoSizeMode.DisplayedCells;
			GridViewColumn statusColumn = view.Columns.Add();
			statusColumn.Text = Message.Format("Status");
			statusColumn.Width = 75f;
			GridViewColumn workspaceColumn = view.Columns.Add();
			workspaceColumn.Text = Message.Format("Workspace");
			workspaceColumn.Width = 150f;
			view.BeforeShowContextMenu += new GridViewContextMenuEventDelegate(this.view_BeforeShowContextMenu);
			view.CellMouseDoubleClick += new GridViewCellMouseClickEventDelegate(this.view_CellMouseDoubleClick);
			view.AfterCellEdit += new GridViewCellEditEventDelegate(this.view_AfterCellEdit);
			view.SelectedCellsChanged += new GridViewSelectedCellsChangedEventDelegate(this.view_SelectedCellsChanged);
			return view;
		}

		/// <summary>
		/// With MultiSelect off, this enables OK only while exactly one cell is selected.
		/// </summary>
		private void view_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs args)
        {
			this._okButton.Enabled = args.SelectedCells.Count == 1;
		}

		/// <summary>
		/// Only the workspace drop-down is editable (all other cells are read-only), so Tag holds
		/// the connection name and Value holds the chosen workspace. Errors are shown in a message
		/// box, and Refresh then rebuilds the grid from stored data, including after a failure.
		/// </summary>
		private void view_AfterCellEdit(object sender, GridViewCellEditEventArgs args)
        {
            if (args.Cell == null || args.Cell.Tag == null)
            {
                return;
            }

            try
            {
                string connectionName = args.Cell.Tag as string;
                string workspace = args.Value as string;

                // A connection that is not the one open in RepositoryModel is loaded and saved
                // directly. For the model's connection the change is applied only when the
                // workspace actually differs. This early return also skips the Refresh below, so
                // the grid keeps the edited value.
                bool isModelConnection = RepositoryModel.Instance.IsConnectionOpen() && RepositoryModel.Instance.ConnectionName == connectionName;
                if (isModelConnection && RepositoryModel.Instance.Repository.Connection.GetWorkspace() == workspace)
                {
                    return;
                }

                // The open model connection is changed in place; any other connection is loaded
                // fresh from the factory, changed and saved.
                Connection connection = isModelConnection ? RepositoryModel.Instance.Repository.Connection : ConnectionFactory.Load(connectionName);
                connection.SetWorkspace(workspace);
                connection.Save(false);
            }
            catch (Exception e)
            {
                Melmedex.UI.Toolkit.MessageBox.Show(e.ToString());
            }

            Refresh();
        }

        /// <summary>
        /// Acts only on the Name column (index 0). After a successful open the dialog closes with
        /// Cancel, so the caller does not take the Create path.
        /// </summary>
        private void view_CellMouseDoubleClick(object sender, GridViewCellMouseClickEventArgs args)
        {
            if (args.Cell == null || args.Cell.Tag == null || args.Cell.StartColumnIndex != 0)
            {
                return;
            }

            string connectionName = args.Cell.Tag as string;
            if (EKM.Gui.GuiUtility.OpenConnection(connectionName, this))
            {
                this.DialogResult = Melmedex.UI.Toolkit.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Shows the menu only while a cell is selected; all three items are always present
        /// whatever the connection's state.
        /// </summary>
        private void view_BeforeShowContextMenu(object sender, GridViewContextMenuEventArgs args)
        {
            if (this._view.SelectedCells == null || this._view.SelectedCells.Count <= 0)
            {
                return;
            }

            this._contextMenu.Show(args.GlobalLocation);
        }

        /// <summary>
        /// Clears all rows and rebuilds one row per saved connection, sorted by name with the
        /// default string ordering. Each row's details come from
        /// ConnectionFactory.GetConnectionDetails.
        /// </summary>
        public override void Refresh()
        {
            this._view.Rows.Clear();

            List<string> connectionNames = ConnectionFactory.GetConnectionNames();
            connectionNames.Sort();

            foreach (string connectionName in connectionNames)
            {
                ConnectionDetails connectionInfo = ConnectionFactory.GetConnectionDetails(connectionName);
                GridViewRow row = this._view.Rows.Add();
                row.Resizable = false;
                row.Height = this._height;

                GridViewTextCell nameCell = CreateCell(connectionName, connectionName);
                nameCell.Image = _folderImage;
                this._view.Cells.SetCell(row.Index, 0, nameCell);

                this._view.Cells.SetCell(row.Index, 1, CreateCell(connectionInfo.GetLocation().ToString(), connectionName));
                this._view.Cells.SetCell(row.Index, 2, CreateCell(connectionInfo.IsOpened() ? Message.Format("Open") : Message.Format("Closed"), connectionName));

                // The workspace cell is editable only for opened connections; closed ones are
                // read-only and drawn in the same grey as the text cells.
                GridViewDropDownCell workspaceCell = new GridViewDropDownCell(connectionInfo.GetWorkspace());
                workspaceCell.Tag = connectionName;
                workspaceCell.TextAlignment = Alignment.MiddleLeft;
                workspaceCell.ReadOnly = !connectionInfo.IsOpened();
                workspaceCell.ForeColor = connectionInfo.IsOpened() ? new Color((byte)0, (byte)0, (byte)0) : new Color((byte)92, (byte)92, (byte)92);
                var workspaces = connectionInfo.GetAvailableWorkspaces();
                // The item array is sized to the available workspaces, so an empty list gives an
                // empty drop-down.
                workspaceCell.ItemList = new GridViewDropDownCell.GridViewDropDownItem[workspaces.Count];
                for (int i = 0; i < workspaces.Count; i++)
                {
                    workspaceCell.ItemList[i] = new GridViewDropDownCell.GridViewDropDownItem(workspaces[i]);
                }

                this._view.Cells.SetCell(row.Index, 3, workspaceCell);
            }

            // Clearing the rows can change the selection, so the OK state is recomputed here.
            this._okButton.Enabled = this._view.SelectedCells.Count == 1;

            base.Refresh();
        }

        /// <summary>
        /// Refreshes first so the grid is current, then shows the dialog owned by the main frame
        /// window when one exists, or with no owner otherwise.
        /// </summary>
        public DialogResult ShowDialog()
        {
            Refresh();

            if (UIManager.Instance != null && UIManager.Instance.MainWindow != null && ((FrameWindow)UIManager.Instance.MainWindow).Window != null)
            {
                return base.ShowDialog(((FrameWindow)UIManager.Instance.MainWindow).Window);
            }

            return base.ShowDialog();
        }

        /// <summary>
        /// In stand-alone mode OK is hidden and Cancel is relabelled Close, leaving double-click
        /// and the context menu as the ways to open a connection.
        /// </summary>
        public void SetStandAloneMode(bool enabled)
        {
            this._okButton.Visible = !enabled;
            this._cancelButton.Text = enabled ? Message.Format("Close") : Message.Format("Cancel");
        }

        /// <summary>
        /// Only sets the result; creating the connection is left to whoever called ShowDialog.
        /// </summary>
        private void CreateButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            base.DialogResult = Melmedex.UI.Toolkit.DialogResult.Create;
        }
        
        private void CancelButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            base.DialogResult = Melmedex.UI.Toolkit.DialogResult.Cancel;
        }

        private void OKButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            if (this._view.SelectedCells == null || this._view.SelectedCells.Count <= 0)
            {
                return;
            }

            // Any selected column works here, because every cell in a row carries the same
            // connection name in Tag.
            string connectionName = this._view.SelectedCells[0].Tag as string;
            if (EKM.Gui.GuiUtility.OpenConnection(connectionName, this))
            {
                this.DialogResult = Melmedex.UI.Toolkit.DialogResult.Cancel;
            }
        }

        private void KeyDownDelegate( object sender, KeyEventArgs args )
        {
            if( args.KeyCode == Keys.Escape )
            {
                this.DialogResult = Melmedex.UI.Toolkit.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Builds the Open, Close and Delete items, keeps them in fields and hooks each to its
        /// handler.
        /// </summary>
        private ContextMenu CreateContextMenu()
        {
            ContextMenu contextMenu = new ContextMenu();
            
            this._menuItemOpen = new MenuItem(Message.Format("Open Connection"));
            this._menuItemOpen.Image = EKM.Gui.Addin.Images[ "BrowseEKM" ];
            this._menuItemOpen.Clicked += new MenuItemClickEventDelegate(this.contextMenu_OpenConnection);
            contextMenu.Items.Add(this._menuItemOpen);
            
            this._menuItemClose = new MenuItem( Message.Format( "Close Connection" ) );
            this._menuItemClose.Image = EKM.Gui.Addin.Images[ "stopIcon_16x16" ];
            this._menuItemClose.Clicked += new MenuItemClickEventDelegate(this.contextMenu_CloseConnection);
            contextMenu.Items.Add(this._menuItemClose);

            this._menuItemDelete = new MenuItem(Message.Format("Delete Connection"));
            this._menuItemDelete.Image = EKM.Gui.Addin.Images[ "delete" ];
            this._menuItemDelete.Clicked += new MenuItemClickEventDelegate(this.contextMenu_DeleteConnection);
            contextMenu.Items.Add(this._menuItemDelete);

            return contextMenu;
        }

        private void contextMenu_OpenConnection(object sender, MenuItemClickEventArgs args)
        {
            if (this._view.SelectedCells == null || this._view.SelectedCells.Count <= 0)
            {
                return;
            }

            string connectionName = this._view.SelectedCells[0].Tag as string;

            // The open result is ignored here, unlike double-click and OK; the dialog stays up and
            // the grid is refreshed to show the new status.
            EKM.Gui.GuiUtility.OpenConnection(connectionName, this);

            Refresh();
        }

        private void contextMenu_CloseConnection(object sender, MenuItemClickEventArgs args)
        {
            if (this._view.SelectedCells == null || this._view.SelectedCells.Count <= 0)
            {
                return;
            }

            string connectionName = this._view.SelectedCells[0].Tag as string;
            // A connection held by RepositoryModel is closed through the model; any other
            // connection is loaded and closed directly.
            if (RepositoryModel.Instance.IsConnectionOpen(connectionName))
            {
                RepositoryModel.Instance.CloseConnection(connectionName);
            }
            else
            {
                ConnectionDetails connectionInfo = ConnectionFactory.GetConnectionDetails(connectionName);
                // Missing details or an already closed connection leave everything unchanged, and
                // the grid is not refreshed.
                if (connectionInfo == null || !connectionInfo.IsOpened())
                {
                    return;
                }

                Connection connection = ConnectionFactory.Load(connectionName);
                connection.Close(false, true);
            }

            Refresh();
        }

        private void contextMenu_DeleteConnection(object sender, MenuItemClickEventArgs args)
        {
            if (this._view.SelectedCells == null || this._view.SelectedCells.Count <= 0)
            {
                return;
            }

            string connectionName = this._view.SelectedCells[0].Tag as string;
            // Deletion goes through RepositoryModel, then the grid is rebuilt without the removed
            // row.
            RepositoryModel.Instance.DeleteConnection(connectionName);

            Refresh();
        }

        /// <summary>
        /// Makes a read-only, grey, left-aligned text cell tagged with the connection name, whose
        /// tooltip points to the context menu.
        /// </summary>
        private static GridViewTextCell CreateCell(string text, string connectionName)
        {
            GridViewTextCell cell = new GridViewTextCell(text);
			cell.TextAlignment = Alignment.MiddleLeft;
			cell.ReadOnly = true;
			cell.ToolTipText = Message.Format("Right-click for more options");
			cell.ForeColor = new Color((byte)92, (byte)92, (byte)92);
			cell.Tag = connectionName;
			return cell;
		}
    }
}
