using System;
using System.Collections.Generic;
using Melmedex.ACT.Console.History;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// IOStream components.
    /// </summary>
    [UIComponent("ioStreamComponent", true)]
    public class IOStreamComponentRenderer : ComponentRenderer, IIOStreamComponent
    {
        /// <summary>
        /// Set in Initialize from the base data object; every member that reads it assumes
        /// Initialize has already run.
        /// </summary>
        private IOStreamWebObject _ioStreamWebObject;
        private PopupMenuComponentRenderer _contextMenu;

        /// <summary>
        /// Definition reused for the context menu that Initialize attaches to the parent panel.
        /// </summary>
        private readonly Component popupMenuComponentDef = new Component { Name = "popupMenuComponent", ComponentType = "popupMenuComponent" };

        public IOStreamComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {

        }

        public event EventHandler<PopupMenuEventArgs> OnPopupMenuCalled;

        /// <summary>
        /// The base class calls this to build the data object, so Initialize can cast it to
        /// IOStreamWebObject.
        /// </summary>
        protected override DataWebObject InternalCreateData()
        {
            return new IOStreamWebObject(_componentWebObject.Name);
        }
        public override void Initialize()
        {
            base.Initialize();
            // The cast holds because InternalCreateData returns an IOStreamWebObject.
            _ioStreamWebObject = (IOStreamWebObject)_data;

            _ioStreamWebObject.HideInputs = false;
            _ioStreamWebObject.HideOutputs = false;
            _ioStreamWebObject.HideErrors = false;

            // The context menu is added to the parent as an independent component and cast to the
            // popup renderer type; a different returned type throws here.
            _contextMenu = (PopupMenuComponentRenderer)Parent.AddIndependantComponent(popupMenuComponentDef, true);
            // The callback is named ShowPopupMenu so the page can call back into
            // ShowPopupMenuOnCalled.
            _ioStreamWebObject.ShowPopupMenu = new CallbackWebObject("ShowPopupMenu", Container);
            _ioStreamWebObject.ShowPopupMenu.Called += ShowPopupMenuOnCalled;

            // Setting this through the property also refreshes the view once all fields above are
            // ready.
            DisplayPopupMenu = true;
        }

        private void ShowPopupMenuOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            // Args must hold at least four entries: x, y, then two tag values; fewer makes
            // GetRange throw.
            int x = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
            int y = Convert.ToInt32(callbackEventArgs.WebObject.Args[1]);

            // Entries 2 and 3 are passed on together as the tag, e.g. Args [10, 20, a, b] gives
            // tag [a, b].
            List<object> tagObj = callbackEventArgs.WebObject.Args.GetRange(2, 2);

            // Copying the handler to a local avoids a null call if the last subscriber detaches
            // between the check and the call.
            var tmpHandler = OnPopupMenuCalled;

            if (tmpHandler != null)
            {
                tmpHandler(sender, new PopupMenuEventArgs(x, y, tagObj));
            }
        }

        /// <summary>
        /// Display PopupMenu.
        /// </summary>
        public bool DisplayPopupMenu
        {
            get { return _ioStreamWebObject.DisplayPopupMenu; }
            // Each assignment triggers a refresh so the page sees the flag at once.
            set { _ioStreamWebObject.DisplayPopupMenu = value; Refresh(); }
        }

        /// <summary>
        /// Write an input.
        /// </summary>
        /// <param name="input">Input to be written.</param>
        public void WriteInput(string input)
        {
            // Each helper sends one stream with only one of Input, Output or Error set.
            Write(new Melmedex.ACT.Core.Messages.IOStream(String.Empty, string.Empty, String.Empty) { Input = input });
        }

        /// <summary>
        /// Write an output.
        /// </summary>
        /// <param name="output">Output to be written.</param>
        public void WriteOutput(string output)
        {
            Write(new Melmedex.ACT.Core.Messages.IOStream(String.Empty, string.Empty, String.Empty) { Output = output });
        }

        /// <summary>
        /// Write an Error.
        /// </summary>
        /// <param name="error">Error to be written.</param>
        public void WriteError(string error)
        {
            Write(new Melmedex.ACT.Core.Messages.IOStream(String.Empty, string.Empty, String.Empty) { Error = error });
        }

        /// <summary>
        /// Write a multi stream.
        /// </summary>
        /// <param name="stream">Stream to be written.</param>
        public void Write(IIOStream stream)
        {
            List<IIOStream> streams = new List<IIOStream>();
            streams.Add(stream);
            Write(streams);
        }

        /// <summary>
        /// Write a list of streams
        /// </summary>
        /// <param name="streams">List of streams to be written</param>
        public void Write(IList<IIOStream> streams)
        {
            // Streams are sent once during Refresh and then cleared, so later refreshes do not
            // resend the same lines.
            _ioStreamWebObject.Streams = streams;
            Refresh();
            _ioStreamWebObject.Streams = null;
        }

        /// <summary>
        /// Set wether Input are to be shown.
        /// </summary>
        /// <param name="filterValue">Wether Input are to be shown.</param>
        public void HideInputs(bool filterValue)
        {
            _ioStreamWebObject.HideInputs = filterValue;
            Refresh();
        }

        /// <summary>
        /// Set whether Output is to be shown.
        /// </summary>
        /// <param name="filterValue">Wether Output is to be shown.</param>
        public void HideOutputs(bool filterValue)
        {
            _ioStreamWebObject.HideOutputs = filterValue;
            Refresh();
        }

        /// <summary>
        /// Set whether Error are to be shown.
        /// </summary>
        /// <param name="filterValue">Wether Error are to be shown.</param>
        public void HideErrors(bool filterValue)
        {
            _ioStreamWebObject.HideErrors = filterValue;
            Refresh();
        }

        /// <summary>
        /// Clear content of IOSTream.
        /// </summary>
        public void ClearContent()
        {
            // ClearContent is a one-shot flag: true only for this refresh, then reset so later
            // refreshes keep the content.
            _ioStreamWebObject.ClearContent = true;
            Refresh();
            _ioStreamWebObject.ClearContent = false;
        }
    }
}
