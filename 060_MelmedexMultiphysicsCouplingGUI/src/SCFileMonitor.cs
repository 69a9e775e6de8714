namespace Melmedex.MultiphysicsCoupling.GUI
{
using System;
using UI = Melmedex.UI.Toolkit;
using Core = Melmedex.MultiphysicsCoupling.Core;

/// <summary>
/// Allows to display and monitor the document specified in the SolutionInformation view.
/// </summary>
public class SCFileMonitor : UI.RichTextBox
{
        /// <summary>
        /// A string of unwritten text before the SCFileMonitor wants to update modified text.
        /// </summary>
        private System.Text.StringBuilder cachedUnwrittenText = new System.Text.StringBuilder();

        /// <summary>
        /// Helper class that hides details of controlling scroll bar.
        /// </summary>
        private VerticalScrollBarManager scrollBarManager = new VerticalScrollBarManager();

        /// <summary>
        /// Delegate to update the log.
        /// </summary>
        /// <param name="log">Text to modify to log.</param>
        private delegate void ModifyLogDelegate(string log);

        /// <summary>
        /// Delegate to update the log.
        /// </summary>
        private readonly ModifyLogDelegate updateLog;

        /// <summary>
        /// Delegate to reset the log.
        /// </summary>
        private readonly ModifyLogDelegate resetLog;

        /// <summary>
        /// Backing field for PreferredFont.
        /// </summary>
        private UI.Drawing.Font preferredFont;

        /// <summary>
        /// Gets the solution information model.
        /// </summary>
        internal Core.Core.SolutionInformationModel InformationFile { get; private set; }

        /// <summary>
        /// File paths for which the viewer state has been initialized.
        /// </summary>
        private System.Collections.Generic.List<string> initialized = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SCFileMonitor"/> class.
        /// </summary>
        public SCFileMonitor()
        {
            // The delegates are built once so BeginInvoke can marshal updates to the UI thread
            // without allocating a delegate per write.
            this.updateLog = new ModifyLogDelegate(this.UpdateLog);
            this.resetLog = new ModifyLogDelegate(this.ResetLog);

            // Ctrl+Home and Ctrl+End are handled here so the saved tail and selection state
            // follows keyboard jumps.
            this.KeyDown += this.SCFileMonitorKeyDown;

            this.MouseDown += this.SCFileMonitorMouseDown;
            this.MouseUp += this.SCFileMonitorMouseUp;
            // Any outside font change is pushed back to the preferred monospace font.
            this.FontChanged += this.SCFileMonitor_FontChanged;
        }

        /// <summary>
        /// Gets the installed font closest to our preferred font.
        /// </summary>
        private UI.Drawing.Font PreferredFont
        {
            get
            {
                if (this.preferredFont == null)
                {
                    // This is the fallback when neither preferred family is installed or the
                    // family list is null.
                    this.preferredFont = new UI.Drawing.Font("Courier", 11);

                    // The two arrays are parallel and ordered by preference, e.g. Lucida Console
                    // at 8 points before Courier at 11 points.
                    string[] preferredFonts = new string[] { "Lucida Console", "Courier" };
                    float[] preferredSizes = new float[] { 8, 11 };

                    var installedFonts = UI.Drawing.InstalledFontCollection.Families;

                    System.Collections.Generic.List<string> foundFonts = new System.Collections.Generic.List<string>();
                    if (installedFonts != null)
                    {
                        // Family names are compared as plain strings, so an exact name match is
                        // needed.
                        foundFonts.AddRange(installedFonts);
                    }

                    for (int i = 0; i < preferredFonts.Length; i++)
                    {
                        if (foundFonts.Contains(preferredFonts[i]))
                        {
                            this.preferredFont = new UI.Drawing.Font(preferredFonts[i], preferredSizes[i]);
                            break;
                        }
                    }
                }

                return this.preferredFont;
            }
        }

        // ------------------------ Public Api ------------------------ //

        /// <summary>
        /// A method that writes important changes to the end of the log.
        /// </summary>
        /// <param name="data">The text to be updated on the display.</param>
        public void Write(string data)
        {
            lock (this)
            {
                // Each write replaces the buffer with only the new chunk, so text from an earlier
                // chunk is never sent twice.
                this.cachedUnwrittenText = new System.Text.StringBuilder(data);
                // BeginInvoke returns at once, so the buffer is copied to a string before it is
                // cleared on the next line.
                this.BeginInvoke(updateLog, new object[] { this.cachedUnwrittenText.ToString() });
                this.cachedUnwrittenText.Remove(0, this.cachedUnwrittenText.Length);
            }
        }

        /// <summary>
        /// Resets the entire log.
        /// </summary>
        /// <param name="data">The text to be reset on the display.</param>
        public void Reset(string data)
        {
            lock (this)
            {
                // Reset appends to the buffer instead of replacing it, so any text still held
                // there is sent along with the reset contents.
                this.cachedUnwrittenText.Append(data);
                this.BeginInvoke(this.resetLog, new object[] { this.cachedUnwrittenText.ToString() });
                this.cachedUnwrittenText.Remove(0, this.cachedUnwrittenText.Length);
            }
        }

        /// <summary>
        /// Creates a new connection to the log to provide updates.
        /// </summary>
        /// <param name="file">The log being updated.</param>
        internal void SubscribeToLog(Core.Core.SolutionInformationModel file)
        {
            this.InformationFile = file;
            // The subscription check prevents a second handler when the same model is subscribed
            // again, which would otherwise append each chunk twice.
            if (!this.InformationFile.IsSubscribed(this.LogFile_LogModified))
            {
                this.InformationFile.LogModified += this.LogFile_LogModified;
            }
        }

        /// <summary>
        /// Unsubscribes from events passing updates about the log.
        /// </summary>
        internal void Unsubscribe()
        {
            if (this.InformationFile != null)
            {
                // The model is cleared after the handler is detached, so later state saves go
                // against a null model.
                this.InformationFile.LogModified -= this.LogFile_LogModified;
                this.InformationFile = null;
            }
        }

        /// <summary>
        /// Restores our scroll and selection state when we gain focus.
        /// </summary>
        /// <param name="args">Handler args.</param>
        protected override void OnGotFocus(UI.EventArgs args)
        {
            // The saved state is read before base focus handling, which may move the caret or
            // scroll position.
            bool shouldTail;
            int scrollValue, selectionStart, selectionLength;

            lock (this)
            {
                shouldTail = this.scrollBarManager.GetShouldTail(this.InformationFile);
                scrollValue = this.scrollBarManager.GetScrollValue(this.InformationFile, this.VerticalScrollBarMaximumValue);
                selectionStart = this.scrollBarManager.GetSelectionStart(this.InformationFile, this.TextLength);
                selectionLength = this.scrollBarManager.GetSelectionLength(this.InformationFile, 0);

                base.OnGotFocus(args);

                if (shouldTail)
                {
                    // In tail mode the caret and scroll go to the end so the newest text stays
                    // visible.
                    this.SelectionStart = this.TextLength;
                    this.SelectionLength = 0;
                    this.VerticalScrollBarValue = this.VerticalScrollBarMaximumValue;
                }
                else
                {
                    this.SelectionStart = selectionStart;
                    this.SelectionLength = selectionLength;
                    this.VerticalScrollBarValue = scrollValue;
                }

                // The applied selection is written back so the next focus or update restores the
                // same values.
                this.scrollBarManager.SetSelectionStart(this.InformationFile, this.SelectionStart);
                this.scrollBarManager.SetSelectionLength(this.InformationFile, this.SelectionLength);
            }
        }

        /// <summary>
        /// Detects when the scroll bar position has changed.
        /// </summary>
        /// <param name="args">Please see UI.RichTextBox documentation.</param>
        protected override void OnVerticalScrollBarValueChanged(UI.ScrollBarValueChangedEventArgs args)
        {
            lock (this)
            {
                base.OnVerticalScrollBarValueChanged(args);

                // Scrolling to the maximum turns tail mode on, and any scroll above it turns tail
                // mode off.
                bool shouldTail = this.VerticalScrollBarValue >= this.VerticalScrollBarMaximumValue;
                this.scrollBarManager.SetScrollValue(this.InformationFile, this.VerticalScrollBarValue);
                this.scrollBarManager.SetShouldTail(this.InformationFile, shouldTail);
                if (shouldTail)
                {
                    // While tailing, the saved selection is pinned to the end of the text so later
                    // appends keep following it.
                    this.scrollBarManager.SetSelectionStart(this.InformationFile, this.TextLength);
                    this.scrollBarManager.SetSelectionLength(this.InformationFile, 0);
                }
            }
        }

        /// <summary>
        /// Handles updating log files.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="eventArgs">Passes are the mutation.</param>
        private void LogFile_LogModified(object sender, Core.Core.SolutionInformationEventArgs eventArgs)
        {
            if (eventArgs.Reset)
            {
                this.Reset(eventArgs.Data);
                // A reset repaints the whole control because the earlier text is replaced rather
                // than extended.
                this.Invalidate();
            }
            else
            {
                this.Write(eventArgs.Data);
            }
        }

        /// <summary>
        /// Initialize the state of this solution file viewer.
        /// </summary>
        private void Initialize()
        {
            // Setup runs once per log file path, so each file gets its display settings and
            // initial tail state once. A model without a path is never set up here.
            if (this.InformationFile == null || this.InformationFile.SolutionInformation == null || this.InformationFile.SolutionInformation.FilePath == null ||
                this.initialized.Contains(this.InformationFile.SolutionInformation.FilePath))
            {
                return;
            }

            // The font setter raises FontChanged, whose handler assigns the same cached font
            // again.
            this.Font = this.PreferredFont;

            this.IsReadOnly = true;
            this.WordWrapEnabled = false;
            this.ScrollBarPolicy = UI.RichTextBoxScrollBars.Both;

            lock (this)
            {
                this.VerticalScrollBarValue = this.scrollBarManager.GetScrollValue(this.InformationFile, this.VerticalScrollBarMaximumValue);
                // A newly set up file always starts in tail mode, whatever scroll value was
                // restored just before.
                this.scrollBarManager.SetShouldTail(this.InformationFile, true);
                this.SelectionStart = this.scrollBarManager.GetSelectionStart(this.InformationFile, this.TextLength);
                this.SelectionLength = this.scrollBarManager.GetSelectionLength(this.InformationFile, 0);
            }

            this.initialized.Add(this.InformationFile.SolutionInformation.FilePath);
        }

        /// <summary>
        /// Handles Ctrl+Home and Ctrl+End navigation.
        /// </summary>
        /// <param name="sender">Sender event.</param>
        /// <param name="args">Event args.</param>
        private void SCFileMonitorKeyDown(object sender, UI.KeyEventArgs args)
        {
            if (args.Alt || args.Shift)
            {
                return;
            }
            else if (args.KeyCode == UI.Keys.End && args.Control)
            {
                // The scroll event is raised by hand because setting the value in code does not
                // report it as a user scroll.
                this.VerticalScrollBarValue = this.VerticalScrollBarMaximumValue;
                this.OnVerticalScrollBarScroll(new UI.RichTextBoxScrollBarScrollEventArgs(this.VerticalScrollBarValue, this.VerticalScrollBarMaximumValue));
                this.SelectionStart = this.TextLength;

                this.scrollBarManager.SetSelectionStart(this.InformationFile, this.TextLength);
                this.scrollBarManager.SetSelectionLength(this.InformationFile, 0);
            }
            else if (args.KeyCode == UI.Keys.Home && args.Control)
            {
                this.VerticalScrollBarValue = 0;
                this.OnVerticalScrollBarScroll(new UI.RichTextBoxScrollBarScrollEventArgs(this.VerticalScrollBarValue, 0));
                this.SelectionStart = 0;

                this.scrollBarManager.SetSelectionStart(this.InformationFile, 0);
                this.scrollBarManager.SetSelectionLength(this.InformationFile, 0);
            }
        }

        /// <summary>
        /// Handles mouse down event.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="args">Event args for event.</param>
        private void SCFileMonitorMouseDown(object sender, UI.MouseEventArgs args)
        {
            // Mouse down and mouse up both save the selection, so a click and a drag selection are
            // remembered.
            this.scrollBarManager.SetSelectionStart(this.InformationFile, this.SelectionStart);
            this.scrollBarManager.SetSelectionLength(this.InformationFile, this.SelectionLength);
        }

        /// <summary>
        /// Handles mouse up event.
        /// </summary>
        /// <param name="sender">Sender event.</param>
        /// <param name="args">Event args.</param>
        private void SCFileMonitorMouseUp(object sender, UI.MouseEventArgs args)
        {
            this.scrollBarManager.SetSelectionStart(this.InformationFile, this.SelectionStart);
            this.scrollBarManager.SetSelectionLength(this.InformationFile, this.SelectionLength);
        }

        /// <summary>
        /// Appends new text to the displayed log.
        /// </summary>
        /// <param name="log">Log contents.</param>
        private void UpdateLog(string log)
        {
            try
            {
                lock (this)
                {
                    // Setup has to run first so a new file is in tail mode before its saved state
                    // is read.
                    this.Initialize();

                    // State is captured before appending, because AppendText changes the text
                    // length and the scroll maximum.
                    bool shouldTail = this.scrollBarManager.GetShouldTail(this.InformationFile);
                    int scrollValue = this.scrollBarManager.GetScrollValue(this.InformationFile, this.VerticalScrollBarMaximumValue);
                    int selectionStart = this.scrollBarManager.GetSelectionStart(this.InformationFile, this.TextLength);
                    int selectionLength = this.scrollBarManager.GetSelectionLength(this.InformationFile, 0);

                    this.AppendText(log);

                    if (shouldTail)
                    {
                        this.SelectionStart = this.TextLength;
                        this.SelectionLength = 0;
                        this.VerticalScrollBarValue = this.VerticalScrollBarMaximumValue;
                    }
                    else
                    {
                        this.SelectionStart = selectionStart;
                        this.SelectionLength = selectionLength;
                        this.VerticalScrollBarValue = scrollValue;
                    }

                    this.scrollBarManager.SetSelectionStart(this.InformationFile, this.SelectionStart);
                    this.scrollBarManager.SetSelectionLength(this.InformationFile, this.SelectionLength);
                }

                // Update forces an immediate paint before the invalidate, so text shows even while
                // the UI thread stays busy.
                this.Update();
                this.Invalidate();
            }
            catch
            {
                // Doesn't matter throwing these errors away.
            }
        }

        /// <summary>
        /// Resets the log to contain fresh updates.
        /// </summary>
        /// <param name="log">Log contents.</param>
        private void ResetLog(string log)
        {
            try
            {
                lock (this)
                {
                    this.Initialize();

                    bool shouldTail = this.scrollBarManager.GetShouldTail(this.InformationFile);
                    int scrollValue = this.scrollBarManager.GetScrollValue(this.InformationFile, this.VerticalScrollBarMaximumValue);
                    int selectionStart = this.scrollBarManager.GetSelectionStart(this.InformationFile, this.TextLength);
                    int selectionLength = this.scrollBarManager.GetSelectionLength(this.InformationFile, 0);

                    // The text is cleared and then appended so the same caret and scroll restore
                    // logic as UpdateLog applies.
                    this.Text = string.Empty;
                    this.AppendText(log);

                    // A saved non-tail selection is reapplied against the new text, so it can
                    // point elsewhere when the new contents differ.
                    if (shouldTail)
                    {
                        this.SelectionStart = this.TextLength;
                        this.SelectionLength = 0;
                        this.VerticalScrollBarValue = this.VerticalScrollBarMaximumValue;
                    }
                    else
                    {
                        this.SelectionStart = selectionStart;
                        this.SelectionLength = selectionLength;
                        this.VerticalScrollBarValue = scrollValue;
                    }

                    this.scrollBarManager.SetSelectionStart(this.InformationFile, this.SelectionStart);
                    this.scrollBarManager.SetSelectionLength(this.InformationFile, this.SelectionLength);
                }

                this.Update();
                this.Invalidate();
            }
            catch
            {
                // Doesn't matter throwing these errors away.
            }
        }

        /// <summary>
        /// Resets the font to preferred font.
        /// </summary>
        /// <param name="sender">The object sending the calling.</param>
        /// <param name="args">Additional event arguments.</param>
        private void SCFileMonitor_FontChanged(object sender, UI.EventArgs args)
        {
            this.Font = this.PreferredFont;
        }
}
}
