/*
 * Lets the user pick one of the xml-format extension definitions, an existing output folder and a
 * sharing security option, then starts a binary build through CommandHelper.BuildBinaryExtension.
 * While a build runs, the dialog is subscribed to the UI event manager, and Receive routes each
 * "ACTProgressEvent" to a writer that appends coloured text to the log and moves the progress bar.
 * A report at 100 percent ends build mode. The _buildInProgress flag is shared by every handler:
 * it blocks closing, keeps CheckState from changing the button, and turns the Build button into a
 * Cancel button that sets StopRequired. Show disables the main window, and Close and the Closed
 * handler enable it again.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Interop;
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.Core.Events;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.ACT.WorkBench.UI
{
  public class ExtensionBuilderDialog : Dialog, IEventObserver
  {
    private readonly NativeManager _manager;

    private readonly TableLayoutPanel _topPanel          = new TableLayoutPanel      ();
    private readonly TableLayoutPanel _inputPanel        = new TableLayoutPanel      ();
    private readonly Label            _extLabel          = new Label                 (Melmedex.Core.Locale.Message.Format ("Scripted Extension to Build:"));
    private readonly ComboBox         _extSel            = new ComboBox              ();
    private readonly Label            _labelFolder       = new Label                 (Melmedex.Core.Locale.Message.Format ("Output Folder for Binary Extension:"));
    private readonly TableLayoutPanel _folderPanel       = new TableLayoutPanel      ();
    private readonly TextBox          _folder            = new TextBox               ();
    private readonly Button           _selFolder         = new Button                ("...");
    private readonly TableLayoutPanel _buttonPanel       = new TableLayoutPanel      ();
    private readonly RichTextBox      _log               = new RichTextBox           ();
    private readonly Button           _buildButton       = new Button                (Melmedex.Core.Locale.Message.Format ("Build"));
    private readonly Button           _closeButton       = new Button                (Melmedex.Core.Locale.Message.Format ("Close"));
    private readonly TableLayoutPanel _progressPanel     = new TableLayoutPanel      ();
    private readonly Label            _progressLabel     = new Label                 (Melmedex.Core.Locale.Message.Format ("Building extension..."));
    private readonly ProgressBar      _progress          = new ProgressBar           ();
    private readonly GroupBox         _securityGroup     = new GroupBox              (Melmedex.Core.Locale.Message.Format ("Security Option For Sharing"));
    private readonly TableLayoutPanel _securityPanel     = new TableLayoutPanel      ();
    private readonly RadioButton      _secCanCopy        = new RadioButton           (Melmedex.Core.Locale.Message.Format ("Can copy extension to project (security=\"cancopy\")."));
    private readonly RadioButton      _secCanCopyLocked  = new RadioButton           (Melmedex.Core.Locale.Message.Format ("Can copy extension to project but locked to this one (security=\"cancopylocked\")."));
    private readonly RadioButton      _secNotCopied      = new RadioButton           (Melmedex.Core.Locale.Message.Format ("Can't copy extension to project (security=\"notcopied\")."));

    /// <summary>
    /// Filled once in the constructor and never changed. Combo box items are added in the same
    /// order, so a combo box index is also an index into this list.
    /// </summary>
    private readonly List<IExtensionDefinition> _definitions;
    /// <summary>
    /// Set true only when a build starts in BuildButtonClick. Cleared only by
    /// InternalProgressFunction when a report arrives at 100 percent.
    /// </summary>
    private bool                       _buildInProgress;
    /// <summary>
    /// The last percentage written to the progress bar, so the bar is set only when the value
    /// changes. It is reset to 0 when each build starts.
    /// </summary>
    private int                        _previousPct;

    public ExtensionBuilderDialog( NativeManager manager )
    {
      _manager  = manager;
      _definitions = _manager.ExtensionManager.ExtensionDefinitions().Where (def => def.Format == "xml").OrderBy(def => def.Name).ToList();
      Initialize();
    }

    private void Initialize()
    {
      Text            = Melmedex.Core.Locale.Message.Format ("Binary Extension Builder");
      Size            = new Size (700, 400);

      _topPanel.Margins = new Padding(10, 10, 10, 10);
      // Read as row then column, every Controls.Add pair below fits the declared counts. The four
      // rows hold the inputs, the security group, the log (which takes the remaining height) and a
      // 25-pixel button row.
      _topPanel.Rows.Add(TableLayoutSizeType.AutoSize, 0);
      _topPanel.Rows.Add(TableLayoutSizeType.AutoSize, 0);
      _topPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
      _topPanel.Rows.Add(TableLayoutSizeType.Absolute, 25);
      _topPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
      
      _securityPanel.Rows.Add(TableLayoutSizeType.Percent, 33);
      _securityPanel.Rows.Add(TableLayoutSizeType.Percent, 33);
      _securityPanel.Rows.Add(TableLayoutSizeType.Percent, 33);
      _securityPanel.Columns.Add(TableLayoutSizeType.Percent, 100);

      // All three options share one handler, which only recomputes whether Build can be enabled.
      _secCanCopy.Toggled       += SecCanCopyToggled;
      _secCanCopyLocked.Toggled += SecCanCopyToggled;
      _secNotCopied.Toggled     += SecCanCopyToggled;

      _securityGroup.SetControl       (_securityPanel);
      _securityPanel.Controls.Add     (_secCanCopy       , 0, 0);
      _securityPanel.Controls.Add     (_secCanCopyLocked , 1, 0);
      _securityPanel.Controls.Add     (_secNotCopied     , 2, 0);

      _topPanel.Controls.Add(_inputPanel   , 0, 0);
      _topPanel.Controls.Add(_securityGroup, 1, 0);
      _topPanel.Controls.Add(_log          , 2, 0);
      _topPanel.Controls.Add(_buttonPanel  , 3, 0);

      _inputPanel.Margins = new Padding(10, 10, 10, 10);
      _inputPanel.Rows.Add(TableLayoutSizeType.AutoSize, 50);
      _inputPanel.Rows.Add(TableLayoutSizeType.AutoSize, 50);
      _inputPanel.Columns.Add(TableLayoutSizeType.AutoSize, 0);
      _inputPanel.Columns.Add(TableLayoutSizeType.Percent, 100);

      _extLabel.Alignment = Alignment.BottomLeft;
      _inputPanel.Controls.Add(_extLabel  , 0, 0);

      foreach (IExtensionDefinition defInfo in _definitions)
      {
        string text = String.Format ("{0} ({1})", defInfo.Name, defInfo.Version.AsString());
        _extSel.AddItem (text);
      }
      _extSel.SelectionChanged += ExtSelSelectionChanged;
      _inputPanel.Controls.Add(_extSel, 0, 1);

      _labelFolder.Alignment = Alignment.BottomLeft;
      _inputPanel.Controls.Add(_labelFolder, 1, 0);

      _folderPanel.Rows.Add(TableLayoutSizeType.AutoSize, 0);
      _folderPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
      _folderPanel.Columns.Add(TableLayoutSizeType.AutoSize, 0);
      _folder.TextChanged += FolderTextChanged;
      _folderPanel.Controls.Add(_folder   , 0, 0);
      _selFolder.Click += SelFolderClick;
      _folderPanel.Controls.Add(_selFolder, 0, 1);
      _inputPanel.Controls.Add (_folderPanel , 1, 1);
      
      _log.IsReadOnly = true;

      _buttonPanel.Rows.Add(TableLayoutSizeType.AutoSize, 0);
      _buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
      _buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, 110);
      _buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, 110);

      _progressPanel.Rows.Add(TableLayoutSizeType.AutoSize, 0);
      _progressPanel.Columns.Add(TableLayoutSizeType.AutoSize, 0);
      _progressPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
      _progressLabel.Visible = false;
      _progressPanel.Controls.Add(_progressLabel, 0, 0 );
      _progress.Visible = false;
      _progress.Minimum = 0;
      _progress.Maximum = 100;
      _progress.Value   = 0;
      _progressPanel.Controls.Add(_progress, 0, 1 );
      _buttonPanel.Controls.Add(_progressPanel, 0, 0 );

      _buildButton.MinimumSize = new Size (100, 0);
      _buildButton.Size = new Size (100, 25);
      // Build stays disabled until CheckState finds an extension, an existing folder and a
      // security option.
      _buildButton.Enabled = false;
      _buildButton.Click  += BuildButtonClick;
      _buttonPanel.Controls.Add (_buildButton   , 0, 1);
      
      _closeButton.Click += CloseButtonClick;
      _closeButton.MinimumSize = new Size (100, 0);
      _closeButton.Size = new Size (100, 25);
      _buttonPanel.Controls.Add (_closeButton   , 0, 2);

      SetControl( _topPanel );
      VisibilityChanged += ExtensionBuilderDialogVisibilityChanged;
      // Enables the main window again after the dialog closes, which undoes the disabling done in
      // Show.
      Closed            += (sender, args) => { AfterClose(); };
      // Cancels any close request while a build is running, so the window cannot go away while
      // progress events are still arriving.
      BeforeClose       += OnBeforeClose;
    }

    void OnBeforeClose(object sender, WindowCloseEventArgs args)
    {
      if (_buildInProgress)
        args.InterruptClose = true;
    }

    /// <summary>
    /// Disabling the main window after showing makes the dialog behave as modal until it closes.
    /// </summary>
    public override void Show()
    {
      base.Show();
      ((Control)((FrameWindow)UIManager.Instance.MainWindow).Window).Enabled = false;
    }

    /// <summary>
    /// Every progress writer ends here. A report at 100 percent restores the idle controls, whether
    /// a build was running or the value came from the missing-GUID message in BuildButtonClick.
    /// </summary>
    private void InternalProgressFunction( int pct )
    {
      // we set the vertical scroll value to the maximum value, to have the
      // text area always scrolled to bottom
      _log.VerticalScrollBarValue = _log.VerticalScrollBarMaximumValue;

      if (pct == 100)
      {
        // Stops further progress events from reaching Receive once the build has reported
        // completion.
        UIManager.Instance.EventManager.Unsubscribe( this );
        _buildInProgress = false;
        _progressLabel.Visible = false;
        _progress.Visible      = false;
        _extSel.Enabled        = true;
        _folder.Enabled        = true;
        _selFolder.Enabled     = true;
        _closeButton.Enabled   = true;
        _buildButton.Text      = Melmedex.Core.Locale.Message.Format ("Build");
        // Recomputes whether Build is enabled now that _buildInProgress is false; the button text
        // is back to "Build".
        CheckState();
      }
    }

    /// <summary>
    /// Writes an informational message in black.
    /// </summary>
    private void ProgressFunction( string message, int pct )
    {
      if (pct != _previousPct)
      {
        _progress.Value  = pct;
        _previousPct = pct;
      }
      // Putting the caret at the end and setting the colour first makes the appended text take
      // that colour.
      _log.SelectionStart  = _log.TextLength;
      _log.SelectionColor  = new Melmedex.Utilities.Color (0, 0, 0, 255);
      _log.AppendText(message);
      InternalProgressFunction(pct);
    }

    /// <summary>
    /// Same as ProgressFunction, but the message is written in green.
    /// </summary>
    private void ProgressFunctionWarning( string message, int pct )
    {
      if (pct != _previousPct)
      {
        _progress.Value  = pct;
        _previousPct = pct;
      }

      _log.SelectionStart  = _log.TextLength;
      _log.SelectionColor  = new Melmedex.Utilities.Color (100, 200, 100, 255);
      _log.AppendText(message);
      InternalProgressFunction(pct);
    }

    /// <summary>
    /// Colours by selecting the text after it has been appended. For example, with 10 characters
    /// already in the log and a 5-character message, characters 10 to 14 are selected and turned
    /// red.
    /// </summary>
    private void ProgressFunctionError( string message, int pct )
    {
      if (pct != _previousPct)
      {
        _progress.Value  = pct;
        _previousPct = pct;
      }
      // We first add the text at the end of the output area
      int initialPos = _log.TextLength;
      _log.AppendText(message);

      // We select the last characters added, and change the color
      _log.SelectionStart  = initialPos;
      _log.SelectionLength = message.Length;
      _log.SelectionColor  = new Melmedex.Utilities.Color (250, 70, 70, 255);

      // We are done, we set the selection lenght back to 0
      _log.SelectionLength = 0;
      InternalProgressFunction(pct);
    }

    /// <summary>
    /// Writes monospaced dark grey text without touching the progress bar. It is used only for the
    /// GUID snippet the user is meant to copy.
    /// </summary>
    private void LogCodeMessage( string message )
    {
      _log.SelectionStart  = _log.TextLength;
      _log.SelectionColor  = new Melmedex.Utilities.Color (40, 40, 40, 255);
      _log.SelectionFont   = new Font ("Courier New", 8);
      _log.AppendText(message);

      // we set the vertical scroll value to the maximum value, to have the
      // text area always scrolled to bottom
      _log.VerticalScrollBarValue = _log.VerticalScrollBarMaximumValue;
    }

    private void SecCanCopyToggled(object sender, EventArgs args)
    {
      CheckState();
    }

    private void ExtensionBuilderDialogVisibilityChanged(object sender, EventArgs args)
    {
      ClientSize = new Size (700, 400);
    }

    /// <summary>
    /// Does two jobs. During a build it only asks the manager to stop, and the build ends through
    /// the usual 100 percent report; otherwise it validates the inputs and starts a build.
    /// </summary>
    private void BuildButtonClick(object sender, EventArgs args)
    {
      if (_buildInProgress)
      {
        _manager.StopRequired = true;
        return;
      }

      if (CheckState() == false)
        return;
      
      _log.Text = "";

      int selectedIndex = _extSel.SelectedIndex;
      // Safe to index directly because CheckState returned true, which needs a non-empty
      // selection.
      IExtensionDefinition extensionToBuild = _definitions[selectedIndex];

      // An extension without a GUID is not built. Instead, the log explains the problem and shows
      // a ready-made guid element holding a fresh upper-case GUID, with the extension's name as
      // shortid.
      if (!extensionToBuild.Identifier.HasGUID)
      {
        string message;

        message = Melmedex.Core.Locale.Message.Format ("The extension does not have a unique identifier (GUID). You have to define a GUID before building the extension.\n\n");
        // Passing 100 sends the call through InternalProgressFunction, which leaves the dialog in
        // its idle state.
        ProgressFunctionError(message, 100);

        message = Melmedex.Core.Locale.Message.Format ("You could copy (Ctrl+C) and add the following auto-generated lines (including the comments) to the xml extension definition file.\n") +
                  Melmedex.Core.Locale.Message.Format ("The block must be added just under the <extension> tag: \n\n");
        ProgressFunction(message, 100);

        LogCodeMessage ("<!-- ");
        LogCodeMessage (string.Format ("This is the GUID for the {0} extension. It must remain the same independently of \nthe extension version or name. It is used to uniquely identify this extension. The shortId \nattribute is needed for compatibility with old projects, it is the name of the extension \nbefore adding this GUID.", extensionToBuild.Name));
        LogCodeMessage (" -->\n");
        var line = string.Format ("<guid shortid=\"{0}\">{1}</guid>", extensionToBuild.Name, Guid.NewGuid().ToString().ToUpper());
        LogCodeMessage (line);
        LogCodeMessage ("\n");
        return;
      }

      // Clears any earlier cancel request so that it cannot stop the new build.
      _manager.StopRequired = false;

      _log.Text = "";
      _extSel.Enabled        = false;
      _folder.Enabled        = false;
      _selFolder.Enabled     = false;
      _closeButton.Enabled   = false;
      _progressLabel.Visible = true;
      _progress.Value        = 0;
      _progress.Visible      = true;
      _previousPct           = 0;
      _buildButton.Text      = Melmedex.Core.Locale.Message.Format ("Cancel");
      _buildInProgress       = true;

      // Uses the same 0/1/2 codes that ExtSelSelectionChanged reads from SecurityOption. The 255
      // value cannot be reached here because CheckState needs one option checked.
      int secOption = 255;  //  unknown option.
      if (_secCanCopy.IsChecked)
        secOption = 0;      //  cancopy
      else if (_secCanCopyLocked.IsChecked)
        secOption = 1;      //  cancopylocked
      else if (_secNotCopied.IsChecked)
        secOption = 2;      //  notcopied

      // Subscribing before the build command is issued means the first progress reports reach
      // Receive.
      UIManager.Instance.EventManager.Subscribe(this);
      CommandHelper.BuildBinaryExtension (extensionToBuild.Identifier, _folder.Text, secOption);
    }

    private void FolderTextChanged(object sender, TextBoxTextChangedEventArgs args)
    {
      CheckState();
    }

    /// <summary>
    /// Sets the radio buttons from the selected definition's SecurityOption. A value other than 0,
    /// 1 or 2 leaves all three unchecked, so Build stays disabled until the user picks one.
    /// </summary>
    private void ExtSelSelectionChanged(object sender, ComboBoxSelectionChangedEventArgs args)
    {
      if (sender != _extSel)
        return;

      int selectedIndex = _extSel.SelectedIndex;
      IExtensionDefinition selectedExt = _definitions[selectedIndex];

      _secCanCopy.IsChecked       = false;
      _secCanCopyLocked.IsChecked = false;
      _secNotCopied.IsChecked     = false;
      switch(selectedExt.SecurityOption)
      {
        case 0:
          _secCanCopy.IsChecked = true;
          break;
        case 1:
          _secCanCopyLocked.IsChecked = true;
          break;
        case 2:
          _secNotCopied.IsChecked = true;
          break;

      }

      CheckState();
    }

    /// <summary>
    /// Does nothing during a build; the button is also disabled then.
    /// </summary>
    void CloseButtonClick(object sender, EventArgs args)
    {
      if (_buildInProgress == false)
      {
        Close();
      }
    }

    /// <summary>
    /// Changes the folder only when the browser returns OK with a non-empty path, so a cancelled
    /// browser leaves the old text in place.
    /// </summary>
    void SelFolderClick(object sender, EventArgs args)
    {
      String folder;
      var ret = FolderBrowserDialog.ShowFolderBrowserDialog(null, "", out folder);
      if (ret == DialogResult.OK)
      {
        if (!String.IsNullOrEmpty( folder ))
        {
          _folder.Text = folder;
          CheckState();
        }
      }
    }

    /// <summary>
    /// Decides whether Build is enabled and returns the result. During a build it returns true and
    /// leaves the button alone, so Cancel stays clickable.
    /// </summary>
    private bool CheckState()
    {
      bool buildState = false;

      if (_buildInProgress == true)
        return true;

      if (_secCanCopy.IsChecked == false && _secCanCopyLocked.IsChecked == false && _secNotCopied.IsChecked == false)
      {
        _buildButton.Enabled = false;
        return buildState;
      }

      // Any exception from the existence check is treated as a folder that does not exist, which
      // disables Build.
      bool existing = false;
      try
      {
        existing = System.IO.Directory.Exists(_folder.Text);
      }
      catch
      { }

      // Needs both a selected extension and an existing folder.
      if (!string.IsNullOrEmpty(_extSel.SelectedText))
      {
        if (existing)
          buildState = true;
      }

      _buildButton.Enabled = buildState;
      return buildState;
    }

    /// <summary>
    /// Called from the Closed handler; it can also run after Close has already enabled the main
    /// window.
    /// </summary>
    public void AfterClose()
    {
      ((Control)((FrameWindow)UIManager.Instance.MainWindow).Window).Enabled = true;
    }

    /// <summary>
    /// Refuses to close during a build. Otherwise it enables the main window before the base class
    /// raises Closed, which then calls AfterClose again.
    /// </summary>
    public override void Close()
    {
      if (_buildInProgress)
        return;
      
      ((Control)((FrameWindow)UIManager.Instance.MainWindow).Window).Enabled = true;

      // Will rise the Closed Event.
      base.Close();
    }

    /// <summary>
    /// Only "ACTProgressEvent" is handled. The "Type" value I, W or E picks the info, warning or
    /// error writer, and any other type is ignored.
    /// </summary>
    public void Receive(IEvent eventInformation)
    {
      if (eventInformation.Name == "ACTProgressEvent") {
        string type    = eventInformation.GetData("Type")    as string;
        string message = eventInformation.GetData("Message") as string;
        int    pct     = (int)eventInformation.GetData("Pct");
        if (type == "I")
        {
          ProgressFunction (message, pct);
        }
        else if (type == "W")
        {
          ProgressFunctionWarning (message, pct);
        }
        else if (type == "E")
        {
          ProgressFunctionError (message, pct);
        }
      }
    }
  }
}
