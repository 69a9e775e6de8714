using System.Collections.Generic;
using Melmedex.Core.Locale;
using Melmedex.EKM.Gui;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Panel to set the name for the share connection.
    /// </summary>
    internal class SharedConnectionPanel : BasePanel
    {
        /// <summary>
        /// Control to display the server name.
        /// </summary>
        Label _serverLab;

        /// <summary>
        /// Drop down control to select the workspace.
        /// </summary>
        ComboBox _workspaceBox;

        /// <summary>
        /// Text box containing the name of this connection.
        /// </summary>
        TextBox _connectionNameBox;

        /// <summary>
        /// Check box to specify if the connection should be opened after establishing.
        /// </summary>
        CheckBox _openConnectionBox;

        /// <summary>
        /// The name to be used for the connection.
        /// </summary>
        public string ConnectionName
        {
            get { return _connectionNameBox.Text; }
        }

        /// <summary>
        /// Slected workspace.
        /// </summary>
        public string Workspace
        {
            get { return _workspaceBox.Text; }
        }

        /// <summary>
        /// Whether to open the connection as soon as established.
        /// </summary>
        public bool OpenImmediately
        {
            get { return _openConnectionBox.IsChecked; }
        }

        /// <summary>
        /// List of available workspaces.
        /// </summary>
        private List<string> _spaces = new List<string>();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SharedConnectionPanel()
        {
            // Control width
            SizeF textSize = Graphics.MeasureStringWithNonspecificGraphics("Connection Name", Font);
            // Label column gets 25% headroom over the measured width of the longest label text so
            // that it is not clipped.
            int labelWidth = (int)(textSize.Width * 1.25);

            Columns.Add(TableLayoutSizeType.Relative, 100);

            // Logo and description
            Height = 0;
            // Height is accumulated alongside each row added so that the panel's requested height
            // matches its layout; a new row should add to Height too.
            Rows.Add(TableLayoutSizeType.Absolute, ICONWIDTH);
            Height += ICONWIDTH;

            Label text;

            TableLayoutPanel imageLay = new TableLayoutPanel();
            // Controls are placed in the row just added, so each Rows.Add must come before the
            // matching Controls.Add.
            Controls.Add(imageLay, Rows.Count - 1, Columns.Count - 1);
            imageLay.Rows.Add(TableLayoutSizeType.Relative, 100);
            imageLay.Columns.Add(TableLayoutSizeType.Absolute, ICONWIDTH);
            text = new Label();
            text.Image = Addin.Images["EKMGlobe"];
            text.Alignment = Alignment.TopCenter;
            imageLay.Controls.Add(text, imageLay.Rows.Count - 1, imageLay.Columns.Count - 1);
            imageLay.Columns.Add(TableLayoutSizeType.Relative, 100);
            text = new Label(Message.Format("Choose a workspace to connect to. Then either keep the default connection name or enter a new one."));
            text.Alignment = Alignment.CenterLeft;
            imageLay.Controls.Add(text, imageLay.Rows.Count - 1, imageLay.Columns.Count - 1);

            // Separator line
            Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            Height += MARGIN;

            // Connection details layout
            Rows.Add(TableLayoutSizeType.Relative, 100);
            // The relative row holding the details table starts with one LINEHEIGHT, and each
            // detail row below adds another.
            Height += LINEHEIGHT;
            TableLayoutPanel lay = new TableLayoutPanel();
            Controls.Add(lay, Rows.Count - 1, Columns.Count - 1);
            lay.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            lay.Columns.Add(TableLayoutSizeType.Absolute, labelWidth);
            lay.Columns.Add(TableLayoutSizeType.Relative, 100);

            // Server address
            lay.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            Height += LINEHEIGHT;
            text = new Label(Message.Format("Server address:"));
            text.Alignment = Alignment.CenterRight;
            // Labels go in column 1, to the right of the fixed margin column 0; inputs go in the
            // last, relative column.
            lay.Controls.Add(text, lay.Rows.Count - 1, 1);
            _serverLab = new Label();
            _serverLab.Alignment = Alignment.CenterLeft;
            lay.Controls.Add(_serverLab, lay.Rows.Count - 1, lay.Columns.Count - 1);

            // Workspace
            lay.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            Height += LINEHEIGHT;
            text = new Label(Message.Format("Workspace:"));
            text.Alignment = Alignment.CenterRight;
            lay.Controls.Add(text, lay.Rows.Count - 1, 1);
            _workspaceBox = new ComboBox();
            // Only listed workspaces can be chosen, so Workspace always returns one of the entries
            // shown or the empty text set on reset.
            _workspaceBox.IsTextEditable = false;
            _workspaceBox.SelectionChanged += WorkspaceSelectionChanged;
            lay.Controls.Add(_workspaceBox, lay.Rows.Count - 1, lay.Columns.Count - 1);

            // Connection name
            lay.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            Height += LINEHEIGHT;
            text = new Label(Message.Format("Connection Name:"));
            text.Alignment = Alignment.CenterRight;
            lay.Controls.Add(text, lay.Rows.Count - 1, 1);
            _connectionNameBox = new TextBox();
            lay.Controls.Add(_connectionNameBox, lay.Rows.Count - 1, lay.Columns.Count - 1);

            // Check boxes
            lay.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            Height += LINEHEIGHT;
            _openConnectionBox = new CheckBox(Message.Format("Open connection after creating"));
            lay.Controls.Add(_openConnectionBox, lay.Rows.Count - 1, lay.Columns.Count - 1);
        }

        /// <summary>
        /// Must be called before ResetPanel, because the default connection name is built from this
        /// label's text.
        /// </summary>
        public void SetServer(string server)
        {
            _serverLab.Text = server;
        }

        /// <summary>
        /// Stores the list only; the combo box is refilled on the next ResetPanel.
        /// </summary>
        public void SetWorkspace(IEnumerable<string> spaces)
        {
            _spaces.Clear();
            _spaces.AddRange(spaces);
        }

        /// <summary>
        /// Default name for the connection.
        /// </summary>
        /// <returns>Default name to be sued for the shared connection.</returns>
        private string DefaultConnectionName()
        {
            string name = string.Empty;

            if (_workspaceBox != null)
                name += _workspaceBox.Text;

            name += " @ ";

            string server = _serverLab.Text;
            // The scheme prefix is stripped only when the address starts with it.
            if (server.StartsWith("http://"))
                server = server.Replace("http://", string.Empty);
            else if (server.StartsWith("https://"))
                server = server.Replace("https://", string.Empty);
            // Text after the last colon is taken as a port and removed; a result of 0 or -1 leaves
            // the host unchanged.
            int sep = server.LastIndexOf(':');
            if (sep > 0)
                server = server.Substring(0, sep);

            name += server;

            return name;
        }

        /// <summary>
        /// Resets the connection name box.
        /// </summary>
        private void ResetConnectionNameBox()
        {
            // Overwrites whatever the user typed, so selecting a workspace replaces a custom name.
            if (_connectionNameBox != null)
                _connectionNameBox.Text = DefaultConnectionName();
        }

        /// <summary>
        /// Reset to default values.
        /// </summary>
        internal override void ResetPanel()
        {
            if (_workspaceBox != null)
            {
                string first = string.Empty;

                // Null or empty entries are skipped, and the first non-empty one becomes the
                // selection; with no usable entries the text is empty and the name reads " @
                // host".
                _workspaceBox.Clear();
                foreach (string space in _spaces)
                {
                    if (string.IsNullOrEmpty(space))
                        continue;

                    _workspaceBox.AddItem(space);
                    if (string.IsNullOrEmpty(first))
                        first = space;
                }

                // Set before ResetConnectionNameBox so that the default name uses this workspace.
                _workspaceBox.Text = first;
            }

            ResetConnectionNameBox();

            // Open-after-create defaults to on each time the panel is reset.
            if (_openConnectionBox != null)
                _openConnectionBox.IsChecked = true;
        }

        /// <summary>
        /// Event handler for workspace selection changed.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="args">Event arguments.</param>
        private void WorkspaceSelectionChanged(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            // A negative index means no item is selected, so the current name is kept.
            if (args.Index < 0)
                return;

            ResetConnectionNameBox();
        }
    }
}
