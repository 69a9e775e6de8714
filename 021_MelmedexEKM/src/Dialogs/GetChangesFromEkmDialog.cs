/*
 * Asks the user whether to get changes for a repository project, with wording and options that
 * depend on who holds the project's lock. PromptGetChangesDialog reads the project's
 * version-control state and lock owner, maps them to one of three statuses, then builds the dialog
 * for that status and shows it modally. The constructor lays out the message, checkboxes and
 * buttons, and sets the dialog height from a running total it updates alongside every row it adds.
 * On OK the checkbox states are written to RepositoryModel.Instance.Setting, which also presets
 * the checkboxes the next time the dialog is built; Cancel leaves those settings unchanged.
 */
using System;
using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI;

using Melmedex.EKM.Models;
using com.melmedex.ingress.connector.model;

namespace Melmedex.EKM.Dialogs
{
  class GetChangesFromEkmDialog : Dialog
  {
    private int DIALOGWIDTH = 480;
    private int DIALOGHEIGHT = 340;
    private int ICONWIDTH = 64;
    private int BUTTONWIDTH = 96;
    /// <summary>
    /// Height of one row of controls; it is also what the checkout and button rows add to the
    /// running height total.
    /// </summary>
    private int LINEHEIGHT = 30;
    private int MARGIN = 6;

    private TableLayoutPanel _messagePanel = null;
    private Label _messageLabel = null;
    private Label _noteLab = null;
    /// <summary>
    /// Row and column of the backup checkbox and of the note label inside _messagePanel, recorded
    /// when those controls are placed.
    /// </summary>
    private int _checkRow;
    private int _checkCol;
    private int _noteRow;
    private int _noteCol;
    
    private CheckBox _backupCheckbox = null;
    private CheckBox _checkoutCheckbox = null;

    /// <summary>
    /// status is one of the RepositoryCheckOutController.Status values cast to int; user is shown
    /// only for LOCKED_BY_SOMEONE_ELSE. The height starts from a base of 64, and every row added to
    /// either panel also adds its size to height, so a new row needs a matching height update or
    /// the final Height will not include it.
    /// </summary>
    public GetChangesFromEkmDialog(string repositroyProject, int status, string user)
    {
      Text = Melmedex.Core.Locale.Message.Format("Get Changes from Repository");
      Width = DIALOGWIDTH;
      MinimizeBox = false;
      MaximizeBox = false;

      TableLayoutPanel mainPanel = new TableLayoutPanel();
      base.SetControl(mainPanel);

      mainPanel.Columns.Add(TableLayoutSizeType.Percent, 100);

      int height = 64;
      mainPanel.Rows.Add(TableLayoutSizeType.AutoSize, 2 * this.MARGIN );
      height += (2 * this.MARGIN);

      mainPanel.Rows.Add(TableLayoutSizeType.Percent, 100);

      _messagePanel = new TableLayoutPanel();
      mainPanel.Controls.Add(_messagePanel, mainPanel.Rows.Count - 1, mainPanel.Columns.Count - 1);
      // For NOT_LOCKED the message row takes 55% and the note row added later takes the remaining
      // 45%; for other statuses the message row gets all of the percent height.
      if (status == (int)RepositoryCheckOutController.Status.NOT_LOCKED)
      {
        _messagePanel.Rows.Add(TableLayoutSizeType.Percent, 55);
      }
      else
      {
        _messagePanel.Rows.Add(TableLayoutSizeType.Percent, 100);
      }
      _messagePanel.Columns.Add(TableLayoutSizeType.AutoSize, ICONWIDTH);

      Label iconLabel = new Label();
      iconLabel.Alignment = Melmedex.UI.Toolkit.Alignment.TopLeft;
      iconLabel.Icon = Melmedex.UI.Toolkit.Drawing.SystemIcons.Warning;
      // The icon is placed before the text column exists, so it sits in column 0 and every later
      // control lands in column 1.
      _messagePanel.Controls.Add(iconLabel,  _messagePanel.Rows.Count - 1, _messagePanel.Columns.Count - 1);

      _messagePanel.Columns.Add(TableLayoutSizeType.Percent, 100);
      _messageLabel = new Label();
      _messageLabel.Alignment = Melmedex.UI.Toolkit.Alignment.MiddleLeft;
      string message = Melmedex.Core.Locale.Message.Format(
        "{0} has recent modifications. Would you like to get changes? ", 
        repositroyProject);
      height += 48;

      // LOCKED only needs extra room for the message itself; LOCKED_BY_SOMEONE_ELSE appends a note
      // naming the lock owner and needs a taller label.
      if (status == (int)RepositoryCheckOutController.Status.LOCKED)
      {
        height += 16;
      }
      else if (status == (int)RepositoryCheckOutController.Status.LOCKED_BY_SOMEONE_ELSE)
      {
        message += Melmedex.Core.Locale.Message.Format("Note: the project is currently locked by another user {0}. You will not be able to send changes.", user);
        height += 32;
      }
      _messageLabel.Text = message;
      _messagePanel.Controls.Add(_messageLabel, _messagePanel.Rows.Count - 1, _messagePanel.Columns.Count - 1);

      // If project is not locked
      if (status == (int)RepositoryCheckOutController.Status.NOT_LOCKED)
      {
        // Only an unlocked project offers a checkout checkbox, so _checkoutCheckbox stays null for
        // the other statuses. It goes into column 1, under the message text rather than the icon,
        // because the margin column is added only at the end.
        _messagePanel.Rows.Add(TableLayoutSizeType.AutoSize, LINEHEIGHT);
        height += LINEHEIGHT;
        _checkoutCheckbox = new CheckBox(Melmedex.Core.Locale.Message.Format("Check out the project"));
        _checkoutCheckbox.IsChecked = RepositoryModel.Instance.Setting.CheckedOut;
        _messagePanel.Controls.Add(_checkoutCheckbox, _messagePanel.Rows.Count - 1, _messagePanel.Columns.Count - 1);
      }
      
      _messagePanel.Rows.Add(TableLayoutSizeType.AutoSize, 2 * MARGIN);
      height += (2 * this.MARGIN);

      _messagePanel.Rows.Add(TableLayoutSizeType.AutoSize, LINEHEIGHT + 6);
      height += (LINEHEIGHT + 6);
      _backupCheckbox = new CheckBox(Melmedex.Core.Locale.Message.Format("Create backup of local project (The backup of the project won't keep repository information.)"));
      _backupCheckbox.IsChecked = RepositoryModel.Instance.Setting.Backup;
      _messagePanel.Controls.Add(_backupCheckbox, _messagePanel.Rows.Count - 1, _messagePanel.Columns.Count - 1);

      _checkRow = _messagePanel.Rows.Count - 1;
      _checkCol = _messagePanel.Columns.Count - 1;

      _messagePanel.Rows.Add(TableLayoutSizeType.AutoSize, 2 * this.MARGIN);
      height += (2 * this.MARGIN);

      if (status == (int)RepositoryCheckOutController.Status.NOT_LOCKED)
      {
        _messagePanel.Rows.Add(TableLayoutSizeType.Percent, 45);
        _noteLab = new Label(Melmedex.Core.Locale.Message.Format("Note: This project is currently under version control. If you wish to send changes to repository, you will need to check out the project."));
        _messagePanel.Controls.Add(_noteLab, _messagePanel.Rows.Count - 1, _messagePanel.Columns.Count - 1);
        _noteRow = _messagePanel.Rows.Count - 1;
        _noteCol = _messagePanel.Columns.Count - 1;
        height += 48;
      }

      // The right margin column is added after all controls are placed, so no control ends up in
      // it.
      _messagePanel.Columns.Add(TableLayoutSizeType.AutoSize, this.MARGIN);


      mainPanel.Rows.Add(TableLayoutSizeType.AutoSize, 3 * MARGIN);
      height += 3 * MARGIN;

      mainPanel.Rows.Add(TableLayoutSizeType.AutoSize, LINEHEIGHT);
      TableLayoutPanel buttonPanel = new TableLayoutPanel();
      mainPanel.Controls.Add(buttonPanel, mainPanel.Rows.Count - 1, mainPanel.Columns.Count - 1);
      height += LINEHEIGHT;

      buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 100);

      // Add Buttons
      buttonPanel.Columns.Add(TableLayoutSizeType.AutoSize, this.MARGIN * 2);
      // This 100% column stretches ahead of the fixed-width buttons, pushing OK and Cancel to the
      // right.
      buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
      buttonPanel.Columns.Add(TableLayoutSizeType.AutoSize, BUTTONWIDTH);
      Button okButton = new Button(Melmedex.Core.Locale.Message.Format("&OK"));
      buttonPanel.Controls.Add(okButton, buttonPanel.Rows.Count - 1, buttonPanel.Columns.Count - 1);
      okButton.Click += OkButtonDelegate;
      okButton.KeyDown += KeyDownDelegate;

      buttonPanel.Columns.Add(TableLayoutSizeType.AutoSize, BUTTONWIDTH);
      Button cancelButton = new Button(Melmedex.Core.Locale.Message.Format("&Cancel"));
      buttonPanel.Controls.Add(cancelButton, buttonPanel.Rows.Count - 1, buttonPanel.Columns.Count - 1);
      cancelButton.Click += CancelButtonDelegate;
      cancelButton.KeyDown += KeyDownDelegate;
      buttonPanel.Columns.Add(TableLayoutSizeType.AutoSize, MARGIN);

      mainPanel.Rows.Add(TableLayoutSizeType.AutoSize, MARGIN);
      // Worked totals: NOT_LOCKED gives 64+12+48+30+12+36+12+48+18+30+6 = 316; LOCKED gives
      // 64+12+48+16+12+36+12+18+30+6 = 254; LOCKED_BY_SOMEONE_ELSE gives 270, using 32 in place of
      // LOCKED's 16.
      height += MARGIN;

      // Calculate Height
      Height = height;
    }

    /// <summary>
    /// Makes the application's main window the owner when UIManager has one, so the dialog opens
    /// over it; otherwise the dialog is shown without an owner.
    /// </summary>
    public DialogResult ShowDialog()
    {
      if (UIManager.Instance == null || UIManager.Instance.MainWindow == null || UIManager.Instance.MainWindow.Window == null)
      {
        return base.ShowDialog();
      }
      else
      {
        return base.ShowDialog(UIManager.Instance.MainWindow.Window);
      }
    }

    /// <summary>
    /// A null parent falls back to the parameterless overload, which tries the main window before
    /// showing the dialog unowned.
    /// </summary>
    public Melmedex.UI.Toolkit.DialogResult ShowDialog(Melmedex.UI.Toolkit.Window parent)
    {
      if (parent == null)
      {
        return ShowDialog();
      }
      else
      {
        return base.ShowDialog(parent);
      }
    }

    /// <summary>
    /// Prompt Get Changes Dialog
    /// </summary>
    internal static DialogResult PromptGetChangesDialog(string repositoryProject)
    {
      string username = RepositoryModel.Instance.User;

      GetChangesFromEkmDialog dialog = null;
      Melmedex.UI.Toolkit.DialogResult result = DialogResult.OK;
      ModelObject obj = RepositoryModel.Instance.GetObject(repositoryProject, true);
      // A versioned project maps to NOT_LOCKED when it has no lock owner, LOCKED when the current
      // user holds the lock, and LOCKED_BY_SOMEONE_ELSE otherwise. An unversioned project gets
      // LOCKED_BY_SOMEONE_ELSE only when it is locked by another user and LOCKED otherwise, so it
      // is never offered a checkout. Usernames are compared with ==, which is case-sensitive.
      string lockedUser = Repository.GetCheckedOutUserName(obj);

      //Check if project is versioned by EKM
      if (obj.IsUnderVersionControl())
      {
        //check if the project is checked out
        if (string.IsNullOrEmpty(lockedUser))
        {
          dialog = new GetChangesFromEkmDialog(repositoryProject,
            (int)RepositoryCheckOutController.Status.NOT_LOCKED, null);
        }
        else if (lockedUser == username)
        {
          dialog = new GetChangesFromEkmDialog(repositoryProject,
            (int)RepositoryCheckOutController.Status.LOCKED, null);
        }
        else
        {
          dialog = new GetChangesFromEkmDialog(repositoryProject,
            (int)RepositoryCheckOutController.Status.LOCKED_BY_SOMEONE_ELSE, lockedUser);
        }
      }
      else
      {
        // No need to check out, but the project was checked out by someone else
        if (Repository.IsLocked(obj) && lockedUser != username)
        {
          dialog = new GetChangesFromEkmDialog(repositoryProject,
            (int)RepositoryCheckOutController.Status.LOCKED_BY_SOMEONE_ELSE, lockedUser);
        }
        else
        {
          dialog = new GetChangesFromEkmDialog(repositoryProject,
            (int)RepositoryCheckOutController.Status.LOCKED, null);
        }
      }

      if (dialog != null)
      {
        result = dialog.ShowDialog();
      }
      return result;
    }

    /// <summary>
    /// Saves the checkbox states as settings before closing with OK; the null check leaves
    /// CheckedOut unchanged when the dialog was built without a checkout box.
    /// </summary>
    private void OkButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {
      if (_backupCheckbox != null)
      {
        RepositoryModel.Instance.Setting.Backup = _backupCheckbox.IsChecked;
      }
      if (_checkoutCheckbox != null)
      {
        RepositoryModel.Instance.Setting.CheckedOut = _checkoutCheckbox.IsChecked;
      }

      this.DialogResult = Melmedex.UI.Toolkit.DialogResult.OK;

      Close();
    }

    /// <summary>
    /// Closes without saving either checkbox, so the settings keep their earlier values.
    /// </summary>
    private void CancelButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {
      this.DialogResult = Melmedex.UI.Toolkit.DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Hooked to both buttons: pressing Escape while either button has focus sets the result to
    /// Cancel, and no settings are saved.
    /// </summary>
    private void KeyDownDelegate(object sender, Melmedex.UI.Toolkit.KeyEventArgs args)
    {
      if (args.KeyCode == Melmedex.UI.Toolkit.Keys.Escape)
      {
        this.DialogResult = Melmedex.UI.Toolkit.DialogResult.Cancel;
      }
    }
  }
}
