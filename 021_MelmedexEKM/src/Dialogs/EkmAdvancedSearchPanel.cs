/*
 * Builds the advanced-search side panel as a three-column grid: a 75-pixel label column, a
 * stretching input column and a 4-pixel right margin. The constructor appends rows from top to
 * bottom and places each control in the row it has just added. The panel runs no search itself.
 * Its owner reads the folder scope, name text, content text, date filter, user filter and analysis
 * type through the properties, and learns of button clicks only through the two callbacks it
 * registers. The date-type and user-type combo boxes enable or disable their related text boxes.
 * Analysis type names are loaded once, at construction, from the visible templates' display names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.EKM;

namespace Melmedex.EKM.Dialogs
{
    internal class EkmAdvancedSearchPanel : TableLayoutPanel
    {
        #region Constants
        /// <summary>
        /// These are instance fields rather than constants, but nothing in the class assigns them
        /// after initialization. Row heights and the button panel size are derived from them.
        /// </summary>
        private int LINEHEIGHT = 30;
        private int MARGIN = 4;
        private int SEPARATOR_UNRELATED = 4;
        #endregion

        #region Constructor
        /// <summary>
        /// Layout order matters here. Every Controls.Add uses Rows.Count - 1 as its row index, so
        /// each control must be added right after the Rows.Add for its row. Moving a Rows.Add call
        /// would shift every control that follows it.
        /// </summary>
        internal EkmAdvancedSearchPanel()
        {
            //Create 3 columns with 75, 100% and MARGIN
            Columns.Add(TableLayoutSizeType.EXACT, 75);
            // This percentage column takes all remaining width, so combo boxes and the text boxes
            // that span columns 0..1 grow with the panel while the 75-pixel label column stays
            // fixed.
            Columns.Add(TableLayoutSizeType.PERCENTAGE, 100);
            Columns.Add(TableLayoutSizeType.EXACT, this.MARGIN);

            //Create a row containing the title
            Rows.Add(TableLayoutSizeType.EXACT, (MARGIN * 2) + LINEHEIGHT);

            {
                // The title row is a nested grid of two columns: a 28-pixel column for the close
                // arrow and a stretching column for the heading text.
                TableLayoutPanel titlePanel = new TableLayoutPanel();
                titlePanel.Rows.Add(TableLayoutSizeType.PERCENTAGE, 100);
                titlePanel.Columns.Add(TableLayoutSizeType.EXACT, 28);
                Button button = new Button(Melmedex.EKM.Gui.Addin.Images["arrowButtonLeft"]);
                button.ToolTipText = Message.Format("Close the advanced search options");
                button.Click += new EventDelegate(CloseAdvancedSearchButtonDelegate);
                // Columns.Count - 1 is 0 at this point, so the button lands in the 28-pixel
                // column. This only works because the button is added before the second column.
                titlePanel.Controls.Add(button, 0, titlePanel.Columns.Count - 1);
                titlePanel.Columns.Add(TableLayoutSizeType.PERCENTAGE, 100);
                {
                    Melmedex.UI.Toolkit.Label label = new Melmedex.UI.Toolkit.Label(Message.Format("Advanced Search"));
                    label.Alignment = Alignment.LEFT_BOTTOM;
                    label.Font = new Font(label.Font, FontStyle.BOLD);
                    // Columns.Count - 1 is now 1, so the label goes into the stretching column
                    // just added. Its bottom alignment places the heading low within the 38-pixel
                    // row.
                    titlePanel.Controls.Add(label, 0, titlePanel.Columns.Count - 1);
                }

                //Add the panel in the columns 0..1 (panel consists of 2 columns)
                Rows.Add(TableLayoutSizeType.FIT, 10);
                // Rows.Count is 2 after the FIT row above, so Rows.Count - 2 is 0. This puts the
                // title panel in the first row, which is exactly (4 * 2) + 30 = 38 pixels high,
                // spanning columns 0 and 1.
                Controls.Add(titlePanel, Rows.Count - 2, 0, 1, 2);

                // An empty label fills row 0, column 2, the margin column, so the title row has a
                // control in every column of the outer grid.
                Controls.Add(new Melmedex.UI.Toolkit.Label(""), 0, 2);
            }

            //Create a separator row
            Rows.Add(TableLayoutSizeType.EXACT, SEPARATOR_UNRELATED);

            //Create a row containing the first (typically used) options - look in folder
            Rows.Add(TableLayoutSizeType.FIT, this.LINEHEIGHT);
            {
                Melmedex.UI.Toolkit.Label label = new Melmedex.UI.Toolkit.Label(Message.Format("Look in:"));
                label.Alignment = Alignment.RIGHT_CENTER;
                // Short prompts like this sit right-aligned in the 75-pixel column next to their
                // input. Longer prompts further down span both columns and are aligned to the
                // bottom-left instead.
                Controls.Add(label, Rows.Count - 1, 0, 1, 1);
            }
            _parentPathTypeComboBox = new ComboBox();
            _parentPathTypeComboBox.AddItem(Message.Format("Any Folder"));
            _parentPathTypeComboBox.AddItem(Message.Format("Current Folder"));
            // Index 0 ("Any Folder") is the default. SearchPathType returns this index directly,
            // so the item order defines the values the caller sees: 0 means any folder, 1 means
            // the current folder.
            _parentPathTypeComboBox.SelectedIndex = 0;
            Controls.Add(_parentPathTypeComboBox, Rows.Count - 1, 1, 1, 1);
            
            //Create the filename options
            Rows.Add(TableLayoutSizeType.EXACT, SEPARATOR_UNRELATED);
            Rows.Add(TableLayoutSizeType.FIT, this.LINEHEIGHT);
            {
                Melmedex.UI.Toolkit.Label label = new Melmedex.UI.Toolkit.Label(Message.Format("All or part of name:"));
                label.Alignment = Alignment.BOTTOM_LEFT;
                // The prompt occupies its own row above the text box and spans columns 0..1,
                // because the text is too long for the 75-pixel label column.
                Controls.Add(label, Rows.Count - 1, 0, 1, 2);
            }
            Rows.Add(TableLayoutSizeType.FIT, this.LINEHEIGHT);
            _fileNameTextBox = new Melmedex.UI.Toolkit.TextBox("");
            Controls.Add(_fileNameTextBox, Rows.Count - 1, 0, 1, 2);

            //Create the text in properties or content options
            Rows.Add(TableLayoutSizeType.EXACT, SEPARATOR_UNRELATED);
            Rows.Add(TableLayoutSizeType.FIT, this.LINEHEIGHT);
            {
                Melmedex.UI.Toolkit.Label label = new Melmedex.UI.Toolkit.Label(Message.Format("Text in properties or content:"));
                label.Alignment = Alignment.BOTTOM_LEFT;
                Controls.Add(label, Rows.Count - 1, 0, 1, 2);
            }
            Rows.Add(TableLayoutSizeType.FIT, this.LINEHEIGHT);
            _searchContentTextBox = new Melmedex.UI.Toolkit.TextBox("");
            Controls.Add(_searchContentTextBox, Rows.Count - 1, 0, 1, 2);

            //Create the project date options
            Rows.Add(TableLayoutSizeType.EXACT, SEPARATOR_UNRELATED);
            Rows.Add(TableLayoutSizeType.FIT, LINEHEIGHT);
            {
                Melmedex.UI.Toolkit.Label label = new Melmedex.UI.Toolkit.Label(Message.Format("Project date:"));
                label.Alignment = Alignment.RIGHT_CENTER;
                Controls.Add(label, Rows.Count - 1, 0);
            }
            _dateTypeComboBox = new ComboBox();
            // Item order defines the SearchDateType values: 0 Any, 1 Created, 2 Modified, 3
            // Content modified. DateTypeComboBoxChangedDelegate treats index 0 as meaning no date
            // filter.
            this._dateTypeComboBox.AddItem(Message.Format("Any"));
            this._dateTypeComboBox.AddItem(Message.Format("Created date"));
            this._dateTypeComboBox.AddItem(Message.Format("Modified date"));
            this._dateTypeComboBox.AddItem(Message.Format("Content modified date"));
            this._dateTypeComboBox.SelectedIndex = 0;
            // This handler keeps the start and end date boxes enabled only while a real date type
            // is selected.
            this._dateTypeComboBox.SelectionChanged += new ComboBoxSelectionChangedEventDelegate(DateTypeComboBoxChangedDelegate);
            Controls.Add(this._dateTypeComboBox, Rows.Count - 1, 1);
            Rows.Add(TableLayoutSizeType.FIT, LINEHEIGHT);
            {
                // The date range is a nested grid split 40/20/40 percent: start box, the word
                // "to", then the end box. It spans both outer columns.
                TableLayoutPanel datePanel = new TableLayoutPanel();
                datePanel.Rows.Add(TableLayoutSizeType.EXACT, LINEHEIGHT);
                datePanel.Columns.Add(TableLayoutSizeType.PERCENTAGE,40);
                datePanel.Columns.Add(TableLayoutSizeType.PERCENTAGE, 20);
                datePanel.Columns.Add(TableLayoutSizeType.PERCENTAGE, 40);
                _startDateTextBox = new Melmedex.UI.Toolkit.TextBox();
                _startDateTextBox.Enabled = false;
                // Both dates start as today's date in the current culture's short format and stay
                // disabled until a date type other than Any is chosen. They remain plain strings,
                // so SearchStartDate and SearchEndDate return text, not parsed dates.
                _startDateTextBox.Text = System.DateTime.Now.ToShortDateString();
                datePanel.Controls.Add(_startDateTextBox, 0, 0);
                {
                    Melmedex.UI.Toolkit.Label label = new Melmedex.UI.Toolkit.Label(Message.Format("to"));
                    label.Alignment = Alignment.CENTER_CENTER;
                    datePanel.Controls.Add(label, 0, 1);
                }
                _endDateTextBox = new Melmedex.UI.Toolkit.TextBox();
                _endDateTextBox.Enabled = false;
                _endDateTextBox.Text = System.DateTime.Now.ToShortDateString();
                datePanel.Controls.Add(_endDateTextBox, 0, 2);
                Controls.Add(datePanel, Rows.Count - 1, 0, 1, 2);
            }
            
            //Create the user options
            Rows.Add(TableLayoutSizeType.FIT, LINEHEIGHT);
            {
                Melmedex.UI.Toolkit.Label label = new Melmedex.UI.Toolkit.Label(Message.Format("User:"));
                label.Alignment = Alignment.RIGHT_CENTER;
                Controls.Add(label, Rows.Count - 1, 0);
            }
            this._userTypeComboBox = new ComboBox();
            // Item order defines the SearchUserType values: 0 Any, 1 Created by, 2 Modified by.
            // Index 0 keeps the User ID box disabled.
            this._userTypeComboBox.AddItem(Message.Format("Any"));
            this._userTypeComboBox.AddItem(Message.Format("Created by"));
            this._userTypeComboBox.AddItem(Message.Format("Modified by"));
            this._userTypeComboBox.SelectedIndex = 0;
            this._userTypeComboBox.SelectionChanged += new ComboBoxSelectionChangedEventDelegate(UserTypeComboBoxChangedDelegate);
            Controls.Add(this._userTypeComboBox, Rows.Count - 1, 1);
            Rows.Add(TableLayoutSizeType.FIT, LINEHEIGHT);
            {
                Melmedex.UI.Toolkit.Label label = new Melmedex.UI.Toolkit.Label(Message.Format("User ID:"));
                label.Alignment = Alignment.RIGHT_CENTER;
                Controls.Add(label, Rows.Count - 1, 0);
            }
            _userTextBox = new Melmedex.UI.Toolkit.TextBox();
            // The box starts disabled to match the default "Any" selection.
            // UserTypeComboBoxChangedDelegate enables it once a user type is chosen.
            _userTextBox.Enabled = false;
            Controls.Add(_userTextBox, Rows.Count - 1, 1);

            //Create the analysis type options
            Rows.Add(TableLayoutSizeType.EXACT, SEPARATOR_UNRELATED);
            Rows.Add(TableLayoutSizeType.FIT, LINEHEIGHT);
            {
                Melmedex.UI.Toolkit.Label label = new Melmedex.UI.Toolkit.Label(Message.Format("Analysis Type:"));
                label.Alignment = Alignment.BOTTOM_LEFT;
                Controls.Add(label, Rows.Count - 1, 0, 1, 2);
            }
            Rows.Add(TableLayoutSizeType.FIT, LINEHEIGHT);
            _analysisTypeComboBox = new ComboBox();
            _analysisTypeComboBox.AddItem(Message.Format("Any"));
            // This runs template queries synchronously during construction, so building the panel
            // waits until every display name has been fetched. The names come back sorted and
            // follow "Any" at index 0.
            foreach (String analysisType in GetAnalysisTypeNames())
            {
                _analysisTypeComboBox.AddItem(analysisType);
            }
            _analysisTypeComboBox.SelectedIndex = 0;
            Controls.Add(_analysisTypeComboBox, Rows.Count - 1, 0, 1, 2);

            //Create a row that is left empty
            Rows.Add(TableLayoutSizeType.PERCENTAGE, 100);

            //Create the search button
            Rows.Add(TableLayoutSizeType.EXACT, SEPARATOR_UNRELATED);
            {
                TableLayoutPanel buttonPanel = new TableLayoutPanel();
                // The 2-pixel top row offsets the button slightly. The second row is 30 - 4 = 26
                // pixels, so the button fits inside the 30-pixel outer row added below.
                buttonPanel.Rows.Add(TableLayoutSizeType.EXACT, 2);
                buttonPanel.Rows.Add(TableLayoutSizeType.EXACT, LINEHEIGHT - MARGIN);
                buttonPanel.Columns.Add(TableLayoutSizeType.PERCENTAGE, 50);
                buttonPanel.Controls.Add(new Melmedex.UI.Toolkit.Label(""), 0, buttonPanel.Columns.Count - 1);

                // The button column is sized from the measured caption width in the panel font.
                // For example, a caption measuring 40 pixels gives a column of (int)(40 * 1.5) =
                // 60. An empty label in the 50-percent column pushes the button to the right.
                SizeF size = Graphics.MeasureStringWithNonspecificGraphics(Message.Format("Search"), this.Font);
                int buttonwidth = (int)(size.Width * 1.5);
                buttonPanel.Columns.Add(TableLayoutSizeType.EXACT, buttonwidth);
                Button button = new Button(Message.Format("Search"));
                button.Click += new EventDelegate(AdvancedSearchButtonDelegate);
                // Row 1 is the 26-pixel row, and Columns.Count - 1 is 1, the fixed-width column
                // added just above.
                buttonPanel.Controls.Add(button, 1, buttonPanel.Columns.Count - 1);

                //Add the panel in columns 0..1
                Rows.Add(TableLayoutSizeType.EXACT, LINEHEIGHT);
                // The button row is added after the separator, so Rows.Count - 1 is the final row
                // of the panel.
                Controls.Add(buttonPanel, Rows.Count - 1, 0, 1, 2);
            }
        }
        #endregion

        internal void Refill()
        {
        }

        #region Get and Set
        /// <summary>
        /// Index 0 is Any Folder and 1 is Current Folder. The setter silently ignores any value
        /// outside 0 to Count - 1; for example, 2 leaves the selection unchanged.
        /// </summary>
        internal int SearchPathType
        {
            get { return _parentPathTypeComboBox.SelectedIndex; }
            set 
            {
                if (value >= 0 && value < _parentPathTypeComboBox.Count)
                {
                    _parentPathTypeComboBox.SelectedIndex = value; 
                }
            }
        }

        internal String SearchFileName
        {
            get { return _fileNameTextBox.Text; }
            set { _fileNameTextBox.Text = value; }
        }

        internal String SearchContent
        {
            get { return _searchContentTextBox.Text; }
            set { _searchContentTextBox.Text = value; }
        }

        /// <summary>
        /// The same bounds rule applies: only 0 (Any), 1 (Created by) and 2 (Modified by) are
        /// accepted, and any other value is ignored.
        /// </summary>
        internal int SearchUserType
        {
            get { return _userTypeComboBox.SelectedIndex; }
            set
            {
                if (value >= 0 && value < _userTypeComboBox.Count)
                {
                    _userTypeComboBox.SelectedIndex = value;
                }
            }
        }


        /// <summary>
        /// This returns the text even while the box is disabled, so callers should check
        /// SearchUserType before using it.
        /// </summary>
        internal String SearchUser
        {
            get { return _userTextBox.Text; }
            set { _userTextBox.Text = value; }
        }

        /// <summary>
        /// Values 0 to 3 follow the order of the date combo box items, and out-of-range values are
        /// ignored.
        /// </summary>
        internal int SearchDateType
        {
            get { return _dateTypeComboBox.SelectedIndex; }
            set
            {
                if (value >= 0 && value < _dateTypeComboBox.Count)
                {
                    _dateTypeComboBox.SelectedIndex = value;
                }
            }
        }

        /// <summary>
        /// The start and end date text can be read or set whether or not the boxes are enabled.
        /// </summary>
        internal String SearchStartDate
        {
            get { return _startDateTextBox.Text; }
            set { _startDateTextBox.Text = value; }
        }

        internal String SearchEndDate
        {
            get { return _endDateTextBox.Text; }
            set { _endDateTextBox.Text = value; }
        }

        /// <summary>
        /// This returns null for the "Any" entry, otherwise the selected display name. The check
        /// compares the selected text against the same localized string added at index 0, not the
        /// index itself. No setter exists, so the choice can only be changed through the combo box.
        /// </summary>
        internal String SearchAnalysisType
        {
            get
            {
                if (_analysisTypeComboBox.SelectedText.Equals(Message.Format("Any")))
                {
                    return null;
                }
                return _analysisTypeComboBox.SelectedText;
            }
        }
        #endregion
        #region Event Delegates
        private void AdvancedSearchButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // RegisterAdvancedSearchCallback must have been called before Search is clicked,
            // because the field is invoked without a null check.
            AdvancedSearchDelegate.Invoke();
        }

        private void CloseAdvancedSearchButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // The close callback is invoked the same way and must be registered before the arrow
            // button is clicked.
            CloseAdvancedSearchDelegate.Invoke();
        }

        private void DateTypeComboBoxChangedDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // Index 0 is "Any", which disables both date boxes. Each other date type enables them.
            // Their text is kept while they are disabled.
            if (_dateTypeComboBox.SelectedIndex != 0)
            {
                this._startDateTextBox.Enabled = true;
                this._endDateTextBox.Enabled = true;
            }
            else
            {
                this._startDateTextBox.Enabled = false;
                this._endDateTextBox.Enabled = false;
            }
        }

        private void UserTypeComboBoxChangedDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // Index 0 is "Any", which disables the User ID box. "Created by" and "Modified by"
            // enable it.
            if (_userTypeComboBox.SelectedIndex != 0)
            {
                this._userTextBox.Enabled = true;
            }
            else
            {
                this._userTextBox.Enabled = false;
            }
        }
        #endregion

        #region Register for CallBack
        /// <summary>
        /// The callback is stored by plain assignment, so registering again replaces the earlier
        /// delegate instead of adding to it.
        /// </summary>
        internal void RegisterAdvancedSearchCallback(SimpleDelegate simpleDelegate)
        {
            AdvancedSearchDelegate = simpleDelegate;
        }

        /// <summary>
        /// This also uses assignment: only the most recently registered close callback is invoked.
        /// </summary>
        internal void RegisterCloseAdvancedSearchCallback(SimpleDelegate simpleDelegate)
        {
            CloseAdvancedSearchDelegate = simpleDelegate;
        }
        #endregion

        #region Loaders
        private List<String> GetAnalysisTypeNames()
        {
            List<String> analaysisTypeNames = new List<String>();

            // The query is invoked synchronously. Each returned reference is then asked for its
            // "DisplayName" property, which is cast to String.
            ReadOnlyCollection<DataReference> analysisTypes = Melmedex.ProjectSchematic.Queries.GetAllVisibleTemplatesQuery.InvokeAndWait();
            foreach (DataReference dataReference in analysisTypes)
            {
                String templateDisplayName = (String)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(dataReference, "DisplayName");
                analaysisTypeNames.Add(templateDisplayName);
            }
            // List.Sort with no comparer orders the names by the default string comparison. The
            // returned list does not include "Any"; the constructor adds that entry first.
            analaysisTypeNames.Sort();
            return analaysisTypeNames;
        }
        #endregion
        #region Private Member
        private SimpleDelegate AdvancedSearchDelegate;
        private SimpleDelegate CloseAdvancedSearchDelegate;
        //gui controls
        #region Search Path Controls
        private ComboBox _parentPathTypeComboBox;
        #endregion
        #region File Name Controls
        private Melmedex.UI.Toolkit.TextBox _fileNameTextBox;
        #endregion
        #region Search Content Controls
        private Melmedex.UI.Toolkit.TextBox _searchContentTextBox;
        #endregion
        #region Project Date Controls
        private ComboBox _dateTypeComboBox;
        private Melmedex.UI.Toolkit.TextBox _startDateTextBox;
        private Melmedex.UI.Toolkit.TextBox _endDateTextBox;
        #endregion
        #region User Controls
        private ComboBox _userTypeComboBox;
        private ComboBox _analysisTypeComboBox;
        private Melmedex.UI.Toolkit.TextBox _userTextBox;
        #endregion
        #endregion
    }
}
