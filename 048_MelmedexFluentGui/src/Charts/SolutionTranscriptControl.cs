/*
 * Shows a log file's text in a read-only rich text box and remembers, for each file path, whether
 * the view follows new text, its vertical scroll value and its selection. Callers' writes and
 * resets are passed through BeginInvoke to UpdateLog and ResetLog, and SubscribeToLog queues
 * RefreshLog, which reads the file from disk. Those methods and the focus, scroll, key and mouse
 * handlers read and store view state in a VerticalScrollBarManager keyed by InformationFile, so a
 * path that was viewed before gets back the scroll and selection saved for it. Text added through
 * AppendText is also kept in a StringBuilder, whose length RefreshLog uses as a read offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Melmedex.UI.Toolkit;

using Melmedex.UI.Toolkit.Drawing;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.Fluent.Gui.Charts
{
    /// <summary>
    /// displays solution information.
    /// </summary>
    public class SolutionTranscriptControl : RichTextBox
    {                
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public SolutionTranscriptControl()
            : base()
        {
            // The three delegates are created once here so Write, Reset and SubscribeToLog can
            // hand them to BeginInvoke instead of calling the methods directly.
            this.updateLog = new ModifyLogDelegate(UpdateLog);
            this.resetLog = new ModifyLogDelegate(ResetLog);
            this.refreshLog = new RefreshLogDelegate(RefreshLog);

            this.KeyDown += new KeyEventDelegate(SCFileMonitorKeyDown);
            this.MouseDown += new MouseEventDelegate(SCFileMonitorMouseDown);
            this.MouseUp += new MouseEventDelegate(SCFileMonitorMouseUp);
            this.FontChanged += new EventDelegate(this.SCFileMonitor_FontChanged);

            // Initialize sets this again, along with font and scroll bars, the first time each
            // file path is shown.
            this.IsReadOnly = true;
        }

        #endregion

        #region Control overrides

        /// <summary>
        /// Restores the view saved for the current file when the box takes focus: the bottom when
        /// tailing, otherwise the stored selection and scroll value.
        /// </summary>
        protected override void OnGotFocus(EventArgs args)
        {
            lock (this)
            {
                // The saved values are read before the base focus handling runs, and the values
                // set afterward replace whatever that call did to the selection or scroll
                // position.
                bool tail = scrollBarManager.GetShouldTail(InformationFile);

                // For a path with no stored entries the defaults are the maximum scroll value and
                // a caret at the end of the text, which is the same view as tailing.
                int scrollValue = scrollBarManager.GetScrollValue(InformationFile, VerticalScrollBarMaximumValue);
                int selStart = scrollBarManager.GetSelectionStart(InformationFile, this.TextLength);
                int selLength = scrollBarManager.GetSelectionLength(InformationFile, 0);

                base.OnGotFocus(args);

                if (tail)
                {
                    SelectionStart = this.TextLength;
                    SelectionLength = 0;
                    VerticalScrollBarValue = VerticalScrollBarMaximumValue;
                }
                else
                {
                    SelectionStart = selStart;
                    SelectionLength = selLength;
                    VerticalScrollBarValue = scrollValue;
                }

                scrollBarManager.SetSelectionStart(InformationFile, SelectionStart);
                scrollBarManager.SetSelectionLength(InformationFile, SelectionLength);
            }
        }

        /// <summary>
        /// Records each scroll position for the current file and decides tailing from it: reaching
        /// the maximum turns tailing on, and any lower value turns it off.
        /// </summary>
        protected override void OnVerticalScrollBarValueChanged(ScrollBarValueChangedEventArgs args)
        {
            lock (this)
            {
                base.OnVerticalScrollBarValueChanged(args);

                bool tail = this.VerticalScrollBarValue >= this.VerticalScrollBarMaximumValue;

                scrollBarManager.SetScrollValue(InformationFile, VerticalScrollBarValue);
                scrollBarManager.SetShouldTail(InformationFile, tail);

                // While tailing, the stored selection is moved to the end of the text so a later
                // restore puts the caret after the newest text.
                if (tail)
                {
                    scrollBarManager.SetSelectionStart(InformationFile, this.TextLength);
                    scrollBarManager.SetSelectionLength(InformationFile, 0);
                }
            }
        }

        #endregion

        #region Private implementation

        private delegate void ModifyLogDelegate(string log);
        private delegate void RefreshLogDelegate(bool clearData, string path1, string path2);
        private readonly ModifyLogDelegate updateLog ;
        private readonly ModifyLogDelegate resetLog ;
        private readonly RefreshLogDelegate refreshLog ;

        /// <summary>
        /// Passes changed log text to Write, which queues it to be appended.
        /// </summary>
        private void LogFile_LogModified(Object sender, String file)
        {
            this.Write(file);
        }

        /// <summary>
        /// Sets up font and scroll bars and loads the saved view once per file path; the
        /// initialized list prevents a second run for a path, and with no file subscribed nothing
        /// happens.
        /// </summary>
        private void Initialize()
        {
            if (InformationFile == null || initialized.Contains(InformationFile) == true)
            {
                return;
            }

            this.Font = this.PreferredFont;
            this.IsReadOnly = true;
            this.WordWrapEnabled = false; 
            this.ScrollBarPolicy =
                RichTextBoxScrollBars.BothVertical | RichTextBoxScrollBars.BothHorizontal;
            lock (this)
            {
                // With no saved scroll value for this path, the default is the current maximum, so
                // the view starts at the bottom.
                this.VerticalScrollBarValue = scrollBarManager.GetScrollValue(InformationFile,
                    this.VerticalScrollBarMaximumValue);
                // Tailing is switched on for each newly initialized path, whatever was stored for
                // it before.
                scrollBarManager.SetShouldTail(InformationFile, true);

                this.SelectionStart = scrollBarManager.GetSelectionStart(InformationFile, this.TextLength);
                this.SelectionLength = scrollBarManager.GetSelectionLength(InformationFile, 0);
            }

            initialized.Add(InformationFile);
        }
        /// <summary>
        /// Handles Ctrl+End and Ctrl+Home; when Alt or Shift is also held the key is ignored, and
        /// other keys fall through the switch unchanged.
        /// </summary>
        private void SCFileMonitorKeyDown(object sender, KeyEventArgs args)

        {
            if (args.Alt || args.Shift)
            {
                return;
            }
            switch (args.KeyCode)
            {
                case Keys.End:
                    if (args.Control)
                    {
                        this.VerticalScrollBarValue = this.VerticalScrollBarMaximumValue;
                        // Raising the scroll event by hand reports the jump to listeners, since
                        // the value here is set in code.
                        this.OnVerticalScrollBarScroll(new RichTextBoxScrollBarScrollEventArgs(this.VerticalScrollBarValue, this.VerticalScrollBarMaximumValue));
                        SelectionStart = this.TextLength;
                        // Storing the caret at the end with zero length makes the next restore
                        // land at the bottom.
                        scrollBarManager.SetSelectionStart(InformationFile, this.TextLength);
                        scrollBarManager.SetSelectionLength(InformationFile, 0);
                    }
                    break;
                case Keys.Home:
                    if (args.Control)
                    {
                        this.VerticalScrollBarValue = 0;
                        // Ctrl+Home is the mirror case: scroll to the top and store the caret at
                        // position zero.
                        this.OnVerticalScrollBarScroll(new RichTextBoxScrollBarScrollEventArgs(this.VerticalScrollBarValue, 0));
                        SelectionStart = 0;
                        scrollBarManager.SetSelectionStart(InformationFile, 0);
                        scrollBarManager.SetSelectionLength(InformationFile, 0);
                    }
                    break;
            }
        }

        /// <summary>
        /// Stores the selection both when the button is pressed and when it is released, so a
        /// drag-selection is kept for the current file; with no file subscribed the manager ignores
        /// the call.
        /// </summary>
        private void SCFileMonitorMouseDown(object sender, MouseEventArgs args)
        {
            scrollBarManager.SetSelectionStart(InformationFile, this.SelectionStart);
            scrollBarManager.SetSelectionLength(InformationFile, this.SelectionLength);
        }

        private void SCFileMonitorMouseUp(object sender, MouseEventArgs args)
        {
            scrollBarManager.SetSelectionStart(InformationFile, this.SelectionStart);
            scrollBarManager.SetSelectionLength(InformationFile, this.SelectionLength);
        }

        #region Private implementation

        /// <summary>
        /// Appends text on behalf of Write, keeping the user's place: the saved state is read
        /// before appending, because AppendText always moves the scroll bar to the maximum.
        /// </summary>
        private void UpdateLog(string log)
        {
            lock (this)
            {
                Initialize();

                bool tail = scrollBarManager.GetShouldTail(InformationFile);

                int scrollValue = scrollBarManager.GetScrollValue(InformationFile, this.VerticalScrollBarMaximumValue);
                int selStart = scrollBarManager.GetSelectionStart(InformationFile, this.TextLength);
                int selLength = scrollBarManager.GetSelectionLength(InformationFile, 0);

                AppendText(log);
                // When not tailing, the view is put back to the selection and scroll value saved
                // before the append, so incoming text does not move what the user was reading.
                if (tail)
                {
                    this.SelectionStart = this.TextLength;
                    this.SelectionLength = 0;
                    this.VerticalScrollBarValue = this.VerticalScrollBarMaximumValue;
                }
                else
                {
                    this.SelectionStart = selStart;
                    this.SelectionLength = selLength;
                    this.VerticalScrollBarValue = scrollValue;
                }

                scrollBarManager.SetSelectionStart(InformationFile, this.SelectionStart);
                scrollBarManager.SetSelectionLength(InformationFile, this.SelectionLength);
            }

            // Update and Invalidate run outside the lock, after all state changes, to repaint the
            // new text.
            this.Update();
            this.Invalidate();
        }

        /// <summary>
        /// Replaces the whole text with the given log, using the same save-and-restore steps as
        /// UpdateLog.
        /// </summary>
        private void ResetLog(string log)
        {
            lock (this)
            {
                Initialize();

                bool tail = scrollBarManager.GetShouldTail(InformationFile);

                int scrollValue = scrollBarManager.GetScrollValue(InformationFile, this.VerticalScrollBarMaximumValue);
                int selStart = scrollBarManager.GetSelectionStart(InformationFile, this.TextLength);
                int selLength = scrollBarManager.GetSelectionLength(InformationFile, 0);

                // Setting Text directly empties the box without touching the StringBuilder;
                // AppendText then adds the new log to both.
                this.Text = string.Empty;
                AppendText(log);

                if (tail)
                {
                    this.SelectionStart = this.TextLength;
                    this.SelectionLength = 0;
                    this.VerticalScrollBarValue = this.VerticalScrollBarMaximumValue;
                }
                else
                {
                    this.SelectionStart = selStart;
                    this.SelectionLength = selLength;
                    this.VerticalScrollBarValue = scrollValue;
                }

                scrollBarManager.SetSelectionStart(InformationFile, this.SelectionStart);
                scrollBarManager.SetSelectionLength(InformationFile, this.SelectionLength);
            }

            this.Update();
            this.Invalidate();
        }

        #endregion

        private Font preferredFont = null;
        /// <summary>
        /// Built once and cached: Courier 11 is the default, then the installed families are
        /// checked in order, Lucida Console at 8 before Courier at 11, and the first match wins.
        /// For example, with only Courier installed the result is Courier 11; with no family list,
        /// the default stays.
        /// </summary>
        private Font PreferredFont
        {
            get
            {
                if (this.preferredFont == null)
                {
                    this.preferredFont = new Font("Courier", 11f);

                    string[] fonts = { "Lucida Console", "Courier" };
                    float[] fontSizes = { 8, 11 };
                    string[] fontFams = InstalledFontCollection.Families;
                    List<string> availableFonts = new List<string>();
                    if (fontFams != null)
                    {
                        availableFonts.AddRange(fontFams);
                    }
                    for (int i = 0; i < fonts.Length; i++)
                        if (availableFonts.Contains(fonts[i]))
                        {
                            this.preferredFont = new Font(fonts[i], fontSizes[i]);
                            break;
                        }
                }

                return this.preferredFont;
            }
        } 

        /// <summary>
        /// Any change of font is replaced by the preferred font, so the box keeps a fixed-width
        /// face.
        /// </summary>
        private void SCFileMonitor_FontChanged(Object sender, EventArgs args)
        {
            this.Font = this.PreferredFont;
        }
        /// <summary>
        /// Paths Initialize has already run for; entries are added and never removed here.
        /// </summary>
        private List<string> initialized = new List<string>();
        #endregion

        #region Log updates

        /// <summary>
        /// receives data from the subscribed log file.
        /// </summary>
        /// <param name="data">data received</param>
        public void Write(string data)
        {
            // Replaces the builder with the new data, queues a string copy of it to UpdateLog,
            // then empties the builder; the queued string is separate, so emptying the builder
            // does not change what gets appended.
            lock (this)
            {
                this.cachedUnwrittenText = new StringBuilder(data);
                this.BeginInvoke(this.updateLog, new object[] { this.cachedUnwrittenText.ToString() });
                cachedUnwrittenText.Remove(0, cachedUnwrittenText.Length);
            }
        }

        /// <summary>
        /// Same steps as Write, but the queued call is ResetLog, which replaces the text instead of
        /// appending.
        /// </summary>
        public void Reset(string data)
        {
            lock (this)
            {
                this.cachedUnwrittenText = new StringBuilder(data);
                this.BeginInvoke(this.resetLog, new object[] { this.cachedUnwrittenText.ToString() });
                cachedUnwrittenText.Remove(0, cachedUnwrittenText.Length);
            }
        }

        #endregion
        #region Private implementation
        /// <summary>
        /// Filled by AppendText and emptied by Clear, Write and Reset; its length at refresh time
        /// is the read offset in RefreshLog.
        /// </summary>
        private StringBuilder cachedUnwrittenText = new StringBuilder();

        /// <summary>
        /// Reads path1, or path2 when path1 is missing, and shows its text; when neither exists,
        /// the text is replaced by a not-available message.
        /// </summary>
        private void RefreshLog(bool clearData, string path1, string path2)
        {
            lock (this)
            {
                string fileToOpen = null;

                if (File.Exists(path1))
                {
                    fileToOpen = path1;
                }
                else if (File.Exists(path2))
                {
                    fileToOpen = path2;
                }

                if (fileToOpen != null)
                {
                    FileStream file = null;
                    StreamReader reader = null;
                    try
                    {
                        // The sharing flags let other processes keep writing to or deleting the
                        // file while it is open here.
                        file = new FileStream(fileToOpen, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                        reader = new StreamReader(file);

                        // The limit is 512,000,000 bytes of stream length; a larger file is not
                        // read, and a message is shown instead.
                        if (reader.BaseStream.Length < 512 * 1000 * 1000)
                        {
                            if (clearData)
                            {
                                this.Clear();
                            }

                            // The offset skipped, in characters, is the length of the text held so
                            // far, so a refresh after a non-clearing subscribe reads and appends only
                            // what lies past it. When clearData was set, Clear has just emptied the
                            // buffer and the file is read from the start.
                            int offset = this.cachedUnwrittenText.Length;

                            String str = reader.ReadToEnd();
                            // A 100-character file with an offset of 60 appends its last 40
                            // characters; with an offset of 120 nothing is appended.
                            str = str.Length > offset ? str.Substring(offset) : string.Empty;
                            this.AppendText(str);
                        }
                        else
                        {
                            this.Clear();
                            AppendText("File :- " + this.InformationFile + " is too large to show in the editor...");
                        }
                        // Any exception while opening or reading is caught and dropped, so the
                        // text stays as it was when the exception occurred.
                        reader.Close();
                        file.Close();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Closing the StreamReader also closes the FileStream under it, so the
                        // stream is closed on its own only when the reader was never created.
                        if (reader != null)
                        {
                            reader.Close();
                        }
                        else if (file != null)
                        {
                            file.Close();
                        }
                    }
                }
                else
                {
                    this.Clear();
                    AppendText("File :- " + this.InformationFile + " is not available");
                }

            }
        }

        /// <summary>
        /// The text is cleared only when the path differs from the current one; a repeat subscribe
        /// to the same path reads and appends only past the offset.
        /// </summary>
        internal void SubscribeToLog(string filePath, string filePath1)
        {
            bool clearData = false;
            if (this.InformationFile != filePath)
            {
                this.InformationFile = filePath;
                clearData = true;
            }

            this.BeginInvoke(this.refreshLog, new object[] { clearData, filePath, filePath1 });

        }
        #endregion


        internal string InformationFile { get; private set; }
        /// <summary>
        /// After this, InformationFile is null, so Initialize returns at once and the manager
        /// ignores every get and set, giving back the defaults.
        /// </summary>
        internal void Unsubscribe()
        {
            if (this.InformationFile != null)
            {
                this.InformationFile = null;
            }
        }


        /// <summary>
        /// Keeps the view state for all paths this box has shown, for as long as the box exists.
        /// </summary>
        private VerticalScrollBarManager scrollBarManager = new VerticalScrollBarManager();

        /// <summary>
        /// Empties the builder and the visible text together, so a following refresh reads from
        /// offset zero.
        /// </summary>
        public void Clear()
        {
            cachedUnwrittenText.Clear();
            this.Text = cachedUnwrittenText.ToString();
        }

        /// <summary>
        /// Each call also jumps the scroll bar to the maximum; callers that want to keep their
        /// place must save the scroll value first and set it again afterward.
        /// </summary>
        public override void AppendText(string text)
        {
            cachedUnwrittenText.Append(text);
            base.AppendText(text);
            base.VerticalScrollBarValue = VerticalScrollBarMaximumValue;
        }
    }

    /// <summary>
    /// Four dictionaries keyed by file path hold the view state; each getter gives back its default
    /// when the path is null or has no entry, and each setter ignores a null path and adds or
    /// overwrites the entry.
    /// </summary>
    internal class VerticalScrollBarManager
    {
        public bool GetShouldTail(string solInfo)
        {
            // Tailing defaults to true, so a path never seen before follows new text.
            bool shouldTail = true;
            if (solInfo != null && tailSettings.ContainsKey(solInfo))
            {
                shouldTail = tailSettings[solInfo];
            }
            return shouldTail;
        }

        public void SetShouldTail(string solInfo, bool tail)
        {
            if (solInfo != null)
            {
                if (tailSettings.ContainsKey(solInfo))
                {
                    tailSettings[solInfo] = tail;
                }
                else
                {
                    tailSettings.Add(solInfo, tail);
                }
            }
        }

        public int GetScrollValue(string solInfo, int defaultValue)
        {
            int scrollValue = defaultValue;
            if (solInfo != null && scrollValues.ContainsKey(solInfo))
            {
                scrollValue = scrollValues[solInfo];
            }
            return scrollValue;
        }

        public void SetScrollValue(string solInfo, int value)
        {
            if (solInfo != null)
            {
                if (scrollValues.ContainsKey(solInfo))
                {
                    scrollValues[solInfo] = value;
                }
                else
                {
                    scrollValues.Add(solInfo, value);
                }
            }
        }

        public int GetSelectionStart(string solInfo, int defaultValue)
        {
            int selStart = defaultValue;
            if (solInfo != null && selectionPositions.ContainsKey(solInfo))
            {
                selStart = selectionPositions[solInfo];
            }
            return selStart;
        }

        public void SetSelectionStart(string solInfo, int start)
        {
            if (solInfo != null)
            {
                if (selectionPositions.ContainsKey(solInfo))
                {
                    selectionPositions[solInfo] = start;
                }
                else
                {
                    selectionPositions.Add(solInfo, start);
                }
            }
        }

        public int GetSelectionLength(string solInfo, int defaultValue)
        {
            int selLength = defaultValue;
            if (solInfo != null && selectionLengths.ContainsKey(solInfo))
            {
                selLength = selectionLengths[solInfo];
            }
            return selLength;
        }

        public void SetSelectionLength(string solInfo, int length)
        {
            if (solInfo != null)
            {
                if (selectionLengths.ContainsKey(solInfo))
                {
                    selectionLengths[solInfo] = length;
                }
                else
                {
                    selectionLengths.Add(solInfo, length);
                }
            }
        }


        private Dictionary<string, bool> tailSettings = new Dictionary<string, bool>();
        private Dictionary<string, int> scrollValues = new Dictionary<string, int>();
        private Dictionary<string, int> selectionPositions = new Dictionary<string, int>();

        private Dictionary<string, int> selectionLengths = new Dictionary<string, int>();

    }
}
