/*
 * Shows a modal Yes/No question about one of three repository checks and can remember the answer
 * as a preference. The category given at construction picks the title, the message and which
 * preference is written. When the dialog closes with the save checkbox ticked, BeforeCloseDelegate
 * stores Always for Yes and Never otherwise. PromptDialogInMainThread lets other threads show the
 * dialog by marshalling the call onto the main window's thread.
 */
using System;

using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Toolkit;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;
using Melmedex.Core.Locale;
using Melmedex.EKM.Models;
using Melmedex.Core.Commands;

namespace Melmedex.EKM.Dialogs
{
    internal class RepositoryWarningDialog : Dialog
    {
        internal enum WarningCategory
        {
            GetProject,
            SendProject,
            GetFiles
        }

        /// <summary>
        /// Matches PromptDialogInMainThread's signature so that method can pass itself to Invoke.
        /// </summary>
        internal delegate DialogResult PromptDialogInMainThreadDelegate(WarningCategory category);


        private WarningCategory _checkedCategory;

        private const int BUTTONWIDTH = 80;
        private const int LINEHEIGHT = 30;
        private const int PADDING = 8;

        private CheckBox _checkbox;

        private int _dialogWidth = 420;
        private int _iconWidth = 48;

        internal RepositoryWarningDialog(WarningCategory category)
        {
            _checkedCategory = category;

            InitializeComponent();
        }
        
        /// <summary>
        /// Parents the dialog to the main window when one exists; otherwise shows it without an
        /// owner.
        /// </summary>
        internal DialogResult ShowDialog()
        {
            if (null != UI.UIManager.Instance && null != UI.UIManager.Instance.MainWindow &&
                null != UI.UIManager.Instance.MainWindow.Window)
            {
                return base.ShowDialog(UI.UIManager.Instance.MainWindow.Window);
            }
            else
            {
                return base.ShowDialog();
            }
        }

        /// <summary>
        /// A null parent falls back to the main-window logic of the parameterless overload.
        /// </summary>
        internal DialogResult ShowDialog(Window parent)
        {
            if (null == parent)
            {
                return ShowDialog();
            }
            else
            {
                return base.ShowDialog(parent);
            }
        }

        /// <summary>
        /// When called off the main window's thread, Invoke re-enters this method on that thread
        /// and blocks until the user answers, then returns the unboxed result. On the main thread
        /// it builds and shows the dialog directly.
        /// </summary>
        internal static DialogResult PromptDialogInMainThread(WarningCategory category)
        {
            if (UI.UIManager.Instance.MainWindow.Window.InvokeRequired)
            {
                return (DialogResult)UI.UIManager.Instance.MainWindow.Window.Invoke(new PromptDialogInMainThreadDelegate(PromptDialogInMainThread), category);
            }
            else // already in main thread
            {
                RepositoryWarningDialog dialog = new RepositoryWarningDialog(category);
                return dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Height is summed from the rows: 48 for the icon, 8 top padding, 60 for the message, 60
        /// for the checkbox, 30 for the buttons and 8 bottom padding. That gives 214, with a width
        /// of 420.
        /// </summary>
        private void InitializeComponent()
        {
            Width = _dialogWidth;
            int height = _iconWidth;
            if (WarningCategory.GetProject == _checkedCategory)
            {
                Text = Message.Format("Check Repository for the Project");
            }
            else if (WarningCategory.SendProject == _checkedCategory)
            {
                Text = Message.Format("Send Project Changes to Repository");
            }
            else
            {
                Text = Message.Format("Check Repository for Imported Files");
            }
            BeforeClose += BeforeCloseDelegate;

            TableLayoutPanel panel = new TableLayoutPanel();
            panel.Columns.Add(TableLayoutSizeType.Absolute, _iconWidth);
            panel.Columns.Add(TableLayoutSizeType.Weighted, 100);
            panel.Columns.Add(TableLayoutSizeType.Absolute, PADDING);
            panel.Rows.Add(TableLayoutSizeType.Absolute, PADDING);
            height += PADDING;

            panel.Rows.Add(TableLayoutSizeType.Weighted, 100);
            Label icon = new Label();
            icon.Alignment = Alignment.VCenter;
            icon.Icon = SystemIcons.Question;
            panel.Controls.Add(icon, panel.Rows.Count - 1, 0);

            string message;
            if (WarningCategory.GetProject == _checkedCategory)
            {
                message = Message.Format("This project is a repository project. Do you want to check the repository for update?");
            }
            else if (WarningCategory.SendProject == _checkedCategory)
            {
                message = Message.Format("This project is locally modified. Do you want to send changes to the repository?");
            }
            else
            {
                message = Message.Format("Some files in the project are imported from repository. Do you want to check the repository for file updates?");
            }
            Label label = new Label(message);
            label.Alignment = Alignment.North;
            panel.Controls.Add(label, panel.Rows.Count - 1, 1);
            height += LINEHEIGHT * 2;

            panel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT * 2);
            height += LINEHEIGHT * 2;
            _checkbox = new CheckBox(Message.Format("Save my choice and don't ask this question again"));
            _checkbox.IsChecked = false;
            panel.Controls.Add(_checkbox, panel.Rows.Count - 1, 1);

            panel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            height += LINEHEIGHT;
            TableLayoutPanel buttonPanel = new TableLayoutPanel();
            panel.Controls.Add(buttonPanel, panel.Rows.Count - 1, 1);
            buttonPanel.Rows.Add(TableLayoutSizeType.Weighted, 100);
            buttonPanel.Columns.Add(TableLayoutSizeType.Weighted, 100);
            buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            Button yesButton = new Button(Message.Format("&Yes"));
            yesButton.Click += YesButtonDelegate;
            buttonPanel.Controls.Add(yesButton, 0, 1);
            buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            Button noButton = new Button(Message.Format("&No"));
            noButton.Click += NoButtonDelegate;
            buttonPanel.Controls.Add(noButton, 0, 2);

            panel.Rows.Add(TableLayoutSizeType.Absolute, PADDING);
            height += PADDING;

            Height = height;
            SetControl(panel);
        }

        private void YesButtonDelegate(object sender, EventArgs args)
        {
            DialogResult = DialogResult.Ok;
            Close();
        }

        private void NoButtonDelegate(object sender, EventArgs args)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// Nothing is saved unless the checkbox is ticked. When it is, Yes stores Always, and any
        /// other result, including No, stores Never under the preference for this dialog's
        /// category.
        /// </summary>
        private void BeforeCloseDelegate(object sender, WindowCloseEventArgs args) 
        {
            if (!_checkbox.IsChecked) 
            {
                return;
            }

            string answer = string.Empty;
            if (DialogResult.Ok == DialogResult) 
            {
                answer = RepositoryPreferenceSystem.Always;
            } 
            else 
            {
                answer = RepositoryPreferenceSystem.Never;
            }

            if (WarningCategory.GetProject == _checkedCategory) 
            {
                RepositoryPreferenceSystem.SetStringPreferenceValue(CurrentContext.AsCommandContext, RepositoryPreferenceSystem.CheckRepositoryForProjectUpdate, answer);
            } 
            else if (WarningCategory.SendProject == _checkedCategory) 
            {
                RepositoryPreferenceSystem.SetStringPreferenceValue(CurrentContext.AsCommandContext, RepositoryPreferenceSystem.SendProjectChangesToRepository, answer);
            } 
            else 
            {
                RepositoryPreferenceSystem.SetStringPreferenceValue(CurrentContext.AsCommandContext, RepositoryPreferenceSystem.CheckRepositoryForFilesUpdate, answer);
            }
        }
    }
}
