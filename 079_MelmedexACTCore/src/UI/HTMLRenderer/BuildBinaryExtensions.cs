using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Timers;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Represents output messages sent while building an extension and which will display in the add-in manager.
    /// </summary>
    public class BuildBinaryOutputMessage
    {
        /// <summary>
        /// The message to display.
        /// </summary>
        public string Value { set; get; }
        /// <summary>
        /// The percentage of the build process.
        /// </summary>
        public int Progression { set; get; }
        /// <summary>
        /// Type od the message, can display different colors and icons depending on the type.
        /// </summary>
        public ProgressTypeMessage Type { set; get; }
    }
    /// <summary>
    /// Implementation of <see cref="IBuildBinaryExtensions"/> for HTML5 (the web interface of the add-in manager).
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class BuildBinaryExtensionWebObject : DataWebObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BuildBinaryExtensionWebObject"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public BuildBinaryExtensionWebObject(string name)
            : base(name)
        {
            this.Outputs = new List<BuildBinaryOutputMessage>();
        }
        /// <summary>
        /// Gets or sets the extension name.
        /// </summary>
        /// <value>The extension name.</value>
        [JsonProperty]
        public string ExtensionName { set; get; }
        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        [JsonProperty]
        public string OutputFolder { set; get; }
        /// <summary>
        /// Gets or sets the outputs messages.
        /// </summary>
        /// <value>The outputs messages.</value>
        [JsonProperty]
        public List<BuildBinaryOutputMessage> Outputs { set; get; }
        /// <summary>
        /// Gets or sets the open folder clicked.
        /// </summary>
        /// <value>The open folder clicked.</value>
        [JsonProperty]
        public CallbackWebObject OpenFolderClicked { get; set; }
        /// <summary>
        /// Gets or sets the close clicked.
        /// </summary>
        /// <value>The close clicked.</value>
        [JsonProperty]
        public CallbackWebObject CloseClicked { get; set; }
        /// <summary>
        /// Gets or sets the build clicked.
        /// </summary>
        /// <value>The build clicked.</value>
        [JsonProperty]
        public CallbackWebObject BuildClicked { get; set; }
        /// <summary>
        /// Gets or sets the cancel clicked.
        /// </summary>
        /// <value>The cancel clicked.</value>
        [JsonProperty]
        public CallbackWebObject CancelClicked { get; set; }
    }
    /// <summary>
    /// Implementation of <see cref="IBuildBinaryExtensions"/> for HTML5 (the web interface of the add-in manager).
    /// </summary>
    [UIComponent("buildBinaryExtensionComponent", true)]
    public class BuildBinaryExtensionComponentRenderer : ComponentRenderer, IProgressComponent
    {
        #region Attributes
        /// <summary>
        /// The extension
        /// </summary>
        private IExtensionDefinition _extension;
        /// <summary>
        /// The is cancel
        /// </summary>
        private bool _isCancel;
        /// <summary>
        /// The building
        /// </summary>
        private bool _building;
        /// <summary>
        /// The timer
        /// </summary>
        private readonly Timer _timer;
        /// <summary>
        /// The update progress called
        /// </summary>
        private bool _updateProgressCalled;
        /// <summary>
        /// The update progress called lock
        /// </summary>
        private readonly object _updateProgressCalledLock = new object();
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildBinaryExtensionComponentRenderer"/> class.
        /// </summary>
        /// <param name="container">The container used to create this <see cref="IComponentRenderer"/>.</param>
        /// <param name="parent">The parent <see cref="IPanelComponentRenderer "/>.</param>
        /// <param name="layoutDefinition">The layout definition.</param>
        /// <param name="definition">The definition.</param>
        /// <param name="component">The component definition.</param>
        public BuildBinaryExtensionComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
          : base(container, parent, layoutDefinition, definition, component)
        {
            // The panel refreshes at most once every 50 ms, however many progress messages arrive
            // in between, so a busy build does not trigger one refresh per message.
            _timer = new Timer(50);
            // Elapsed runs on a thread-pool thread, so it takes the same lock as UpdateProgress
            // before it reads or clears the flag.
            _timer.Elapsed += (obj, args) =>
            {
                lock (_updateProgressCalledLock)
                {
                    // The panel refreshes only if a message was added since the last tick.
                    if (_updateProgressCalled)
                    {
                        this.Refresh();
                        // The timer stops only after the final refresh that follows the end of a
                        // build, so the last message, at 100 percent or cancelled, is still shown.
                        if (!_building) _timer.Stop();
                    }
                    // The flag is cleared on every tick, so the next refresh waits for a new
                    // message.
                    _updateProgressCalled = false;
                }
            };
        }
        /// <inheritdoc />
        protected override DataWebObject InternalCreateData()
        {
            // The four callbacks are named OpenFolder, Build, Cancel and Close, and each one is
            // wired to its handler here.
            BuildBinaryExtensionWebObject buildBinaryExtensionWebObject = new BuildBinaryExtensionWebObject(_componentWebObject.Name);
            buildBinaryExtensionWebObject.OpenFolderClicked = new CallbackWebObject("OpenFolder", this.Container);
            buildBinaryExtensionWebObject.OpenFolderClicked.Called += this.OpenFolderOnCalled;
            buildBinaryExtensionWebObject.BuildClicked = new CallbackWebObject("Build", this.Container);
            buildBinaryExtensionWebObject.BuildClicked.Called += this.BuildOnCalled;
            buildBinaryExtensionWebObject.CancelClicked = new CallbackWebObject("Cancel", this.Container);
            buildBinaryExtensionWebObject.CancelClicked.Called += this.CancelOnCalled;
            buildBinaryExtensionWebObject.CloseClicked = new CallbackWebObject("Close", this.Container);
            buildBinaryExtensionWebObject.CloseClicked.Called += this.CloseOnCalled;
            // The panel reads these labels by key, so the keys must not change unless the page
            // script changes with them.
            buildBinaryExtensionWebObject.TranslatedTexts = new Dictionary<string, string>();
            buildBinaryExtensionWebObject.TranslatedTexts["Build"] = Melmedex.Core.Locale.Message.Format("Build");
            buildBinaryExtensionWebObject.TranslatedTexts["Cancel"] = Melmedex.Core.Locale.Message.Format("Cancel");
            buildBinaryExtensionWebObject.TranslatedTexts["Close"] = Melmedex.Core.Locale.Message.Format("Close");
            buildBinaryExtensionWebObject.TranslatedTexts["Folder"] = Melmedex.Core.Locale.Message.Format("Output folder : ");
            buildBinaryExtensionWebObject.TranslatedTexts["Legend"] = Melmedex.Core.Locale.Message.Format("Security Option For Sharing");
            // The three option labels name the security values that BuildOnCalled maps to 0, 1 and
            // 2.
            buildBinaryExtensionWebObject.TranslatedTexts["OptA"] = Melmedex.Core.Locale.Message.Format("Can copy extension to project (security=\"cancopy\").");
            buildBinaryExtensionWebObject.TranslatedTexts["OptB"] = Melmedex.Core.Locale.Message.Format("Can copy extension to project but locked to this one (security=\"cancopylocked\").");
            buildBinaryExtensionWebObject.TranslatedTexts["OptC"] = Melmedex.Core.Locale.Message.Format("Can't copy extension to project (security=\"notcopied\").");
            return buildBinaryExtensionWebObject;
        }
        /// <summary>
        /// Sets the extension.
        /// </summary>
        /// <param name="extension">The extension.</param>
        public void SetExtension(IExtensionDefinition extension)
        {
            _extension = extension;
            // This cast assumes _data was created by InternalCreateData.
            var data = (BuildBinaryExtensionWebObject)(_data);
            data.ExtensionName = extension.Name;
            // The folder and messages are cleared so that nothing from the previously selected
            // extension remains visible.
            data.OutputFolder = "";
            data.Outputs.Clear();
            this.Refresh();
        }
        /// <summary>
        /// Handle the clic on the select button
        /// </summary>
        /// Display a dialog that allow the user to select a new ACT script folder
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Interfaces.UserInterface.CallbackEventArgs" /> instance containing the event data.</param>
        private void OpenFolderOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // An empty or null result means the dialog was dismissed, and the folder already
            // chosen is kept.
            string extensionOutputDefault = this._container.Renderer.ShowFolderOpenDialog("");
            if (!string.IsNullOrEmpty(extensionOutputDefault))
            {
                ((BuildBinaryExtensionWebObject)_data).OutputFolder = extensionOutputDefault;
                this.Refresh();
            }
        }
        /// <summary>
        /// Builds the on called.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Interfaces.UserInterface.CallbackEventArgs"/> instance containing the event data.</param>
        private void BuildOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            if (_extension == null)
                return;
            var data = (BuildBinaryExtensionWebObject)(_data);
            // While a build is running, further Build clicks are ignored, which prevents two
            // builds at once.
            if (_building) return; 
            _isCancel = false;
            // The timer starts before _building is set and before any message is sent, so the
            // messages from the missing-GUID path below are also shown.
            _timer.Start();
            _building = true;

            var webService = ((UIRenderer)this.Container.Renderer).ApplicationContext.Manager.GetBuildServices();
            data.Outputs.Clear();
            string message;
            // In this case nothing is built. Each message here is sent at 100 percent, which marks
            // the build as finished and lets the timer stop after it refreshes.
            if (!this._extension.Identifier.HasGUID)
            {
                message = Melmedex.Core.Locale.Message.Format("The extension does not have a unique identifier (GUID). You have to define a GUID before building the extension.\n\n");
                this.UpdateProgress(message, 100, false, ProgressTypeMessage.Error);
                message = Melmedex.Core.Locale.Message.Format("You could copy (Ctrl+C) and add the following auto-generated lines (including the comments) to the xml extension definition file.\n") + Melmedex.Core.Locale.Message.Format("The block must be added just under the <extension> tag: \n\n");
                this.UpdateProgress(message, 100, false, ProgressTypeMessage.Information);
                message = "<!--";
                message += string.Format("This is the GUID for the {0} extension. It must remain the same independently of \nthe extension version or name. It is used to uniquely identify this extension. The shortId \nattribute is needed for compatibility with old projects, it is the name of the extension \nbefore adding this GUID.", _extension.Name);
                message += "-->";
                this.UpdateProgress(message, 100, false, ProgressTypeMessage.Normal);
                // A new GUID is generated on every click, so pressing Build again shows a
                // different value.
                message = $"<guid shortid=\"{_extension.Name}\">{Guid.NewGuid().ToString().ToUpper()}</guid>";
                this.UpdateProgress(message, 100, false, ProgressTypeMessage.Normal);
                return;
            }
            // Args[0] is the output folder and Args[1] is the security option chosen on the page.
            // The code assumes both are present and are strings.
            var securityOutput = (string)e.WebObject.Args[0];
            var securityOption = (string)e.WebObject.Args[1];
            // An option not listed below stays at -1 and is passed on to the build service
            // unchanged.
            var securityOptionInt = -1;
            switch (securityOption)
            {
                case "cancopy":
                    securityOptionInt = 0;
                    break;
                case "cancopylocked":
                    securityOptionInt = 1;
                    break;
                case "notcopied":
                    securityOptionInt = 2;
                    break;
            }

            //get the "AppStoreId" from the extension's DataModel
            var appStoreId = ((UIRenderer)this.Container.Renderer).ApplicationContext.Manager.GetExtensionReader(_extension).GetOriginalDataModel().AppStoreId;
            // A null or blank store id is sent as an empty string.
            if (String.IsNullOrWhiteSpace(appStoreId))
            {
                appStoreId = "";
            }

            // The build service reports progress back through this panel's UpdateProgress.
            webService.BuildBinaryExtension(this._extension.Identifier, securityOutput, securityOptionInt, appStoreId, this);
        }
        /// <summary>
        /// Cancels the on called.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Interfaces.UserInterface.CallbackEventArgs"/> instance containing the event data.</param>
        private void CancelOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // This only raises a flag. The running build sees it through the return value of its
            // next UpdateProgress call and ends when that call sees the flag.
            _isCancel = true;
        }

        /// <summary>
        /// Occurs when the close button is clicked.
        /// </summary>
        public event ButtonClickedEventHandler CloseClicked;

        /// <summary>
        /// Handles the clic on the close button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Interfaces.UserInterface.CallbackEventArgs"/> instance containing the event data.</param>
        private void CloseOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // When nothing has subscribed to CloseClicked, the click does nothing.
            if (CloseClicked != null)
                this.CloseClicked(this, new ButtonClickedEventArgs() { ButtonName = sender.Name });
        }
        /// <summary>
        /// Update the progress.
        /// </summary>
        /// <param name="message">The messages to display.</param>
        /// <param name="pct">The percentage of progress.</param>
        /// <param name="handleCancel">If set to <c>true</c> handles the cancel state.</param>
        /// <param name="type">The type (Warning,Error...).</param>
        /// <returns></returns>
        public bool UpdateProgress(string message, int pct, bool handleCancel, ProgressTypeMessage type)
        {
            // Build progress may arrive off the UI thread, so adding messages and setting the flag
            // share a lock with the timer.
            lock (_updateProgressCalledLock)
            {
                var data = (BuildBinaryExtensionWebObject)(_data);
                data.Outputs.Add(new BuildBinaryOutputMessage() { Value = message, Type = type, Progression = pct });
                // A build ends at 100 percent or on cancel, and the timer then stops after its
                // next refresh.
                if (_isCancel || pct == 100)
                {
                    _building = false;
                }
                _updateProgressCalled = true;
            }
            // A true result tells the caller to stop building.
            return _isCancel;
        }
        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Reset does not clear earlier messages. It adds an empty Info entry at 0 percent,
            // which also schedules a refresh.
            this.UpdateProgress("", 0, false, ProgressTypeMessage.Information);
        }
    }
}
