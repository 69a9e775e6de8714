/*
 * Streams the application log into a web page component. The constructor subscribes to
 * Log.LogChanged, and each change or refresh reads the stream from the last sent id onward. The
 * result goes to the page as a "Clear" message that replaces the text or a "Content" message that
 * appends to it, and LogWebObject.Content is kept in step.
 */
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core.UI.Style;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Log Component.
    /// </summary>
    [UIComponent("logComponent", true)]
    public class LogComponentRenderer : ComponentRenderer
    {
        /// <summary>
        /// Id of the log stream's read already sent; reset to zero when the page signals Started.
        /// </summary>
        private int _logId;
        /// <summary>
        /// Set by the page's Started callback and never cleared here; until then Refresh returns
        /// without sending anything or calling the base refresh.
        /// </summary>
        private bool _started;

        public LogComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // Subscribing in the constructor means log changes call UpdateLogWithLastContent even
            // before Initialize or Started, since that path does not check _started.
            Log.LogChanged += LogOnLogChanged;
        }

        protected override DataWebObject InternalCreateData()
        {
            return new LogWebObject(_componentWebObject.Name);
        }

        public override void Initialize()
        {
            base.Initialize();
            ((LogWebObject)_data).ButtonClicked = new CallbackWebObject("ButtonClicked", Container);
            ((LogWebObject)_data).ButtonClicked.Called += ButtonClickedOnCalled;

            ((LogWebObject)_data).Started = new CallbackWebObject("Started", Container);
            ((LogWebObject)_data).Started.Called += StartedOnCalled;
        }

        private void StartedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            // The next read then uses id 0 instead of the last id sent.
            _logId = 0;
            _started = true;
            Refresh();
        }

        private void ButtonClickedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            // The log is reset, cleared and then logged again, in that order.
            Log.ResetState();
            Log.Clear();
            Log.LogSession();
        }

        private void UpdateLogWithLastContent()
        {
            bool changed;
            string lastContent = Log.Stream.GetLastContent(_logId, out changed);

            // A changed stream replaces the page text and Content; otherwise the new text is
            // appended to both.
            if (changed)
            {
                SendMessage("Clear", lastContent, true);
                ((LogWebObject)_data).Content = lastContent;
            }
            else
            {
                SendMessage("Content", lastContent, true);
                ((LogWebObject)_data).Content += lastContent;
            }
            // Stores the stream's current id so the next read starts from it.
            _logId = Log.Stream.Id;
        }


        private void LogOnLogChanged(object sender, System.EventArgs eventArgs)
        {
            UpdateLogWithLastContent();
        }

        public override void Refresh()
        {
            if (!_started)
                return;
            UpdateLogWithLastContent();
            base.Refresh();
        }

        /// <summary>
        /// Return Filters.
        /// </summary>
        public static IFilter FiltersAll
            = new Filter("logComponent", Filter.Prefix.Class, Filter.Hierarchy.Children);
    }
}
