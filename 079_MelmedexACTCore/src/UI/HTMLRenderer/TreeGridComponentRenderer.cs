using System;
using Melmedex.ACT.Core.XmlDataModel.UI;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("treeGridComponent", true)]
    public class TreeGridComponentRenderer : ComponentRenderer, Interfaces.UserInterface.Components.ITreeGridComponent, Interfaces.UserInterface.IComponentRenderer
    {
        private TreeGridWebObject _webObject;
        /// <summary>
        /// Occurs when [cell changed].
        /// </summary>
        public event EventHandler<Interfaces.UserInterface.CellChangedEventArgs> CellChanged;
        /// <summary>
        /// Occurs when [row checked].
        /// </summary>
        public event EventHandler<TreeGridRowEventArgs> RowChecked;
        /// <summary>
        /// Occurs when [row un checked].
        /// </summary>
        public event EventHandler<TreeGridRowEventArgs> RowUnChecked;
        /// <summary>
        /// Occurs when [row double clicked].
        /// </summary>
        public event EventHandler<TreeGridRowEventArgs> RowDoubleClicked;

        public TreeGridComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
        {
        }
        protected override DataWebObject InternalCreateData()
        {
            return new TreeGridWebObject(_componentWebObject.Name);
        }
        public override void Initialize()
        {
            base.Initialize();

            // The cast relies on _data holding the TreeGridWebObject that InternalCreateData made.
            _webObject = (TreeGridWebObject)_data;

            // Each callback object is created and hooked up here. The row and cell handlers below
            // only run for a component that has been initialized.
            _webObject.OnCellChanged = new CallbackWebObject("OnCellChanged", Container);
            _webObject.OnCellChanged.Called += OnCellChanged;

            _webObject.OnRowChecked = new CallbackWebObject("OnRowChecked", Container);
            _webObject.OnRowChecked.Called += OnRowChecked;

            _webObject.OnRowUnChecked = new CallbackWebObject("OnRowUnChecked", Container);
            _webObject.OnRowUnChecked.Called += OnRowUnChecked;

            _webObject.OnRowDoubleClicked = new CallbackWebObject("OnRowDoubleClicked", Container);
            _webObject.OnRowDoubleClicked.Called += OnRowDoubleClicked;

        }

        public void SetModel(Interfaces.UserInterface.ITreeGridModel model)
        {
            // A new model replaces the old one and the whole view is refreshed to show its rows.
            _webObject.TreeGridModel = model;
            Refresh();
        }

        public bool IsEditable
        {
            get { return _webObject.IsEditable; }
            set
            {
                // The stored flag is set before the view is told, so any later cell edit is
                // checked against the new state.
                _webObject.IsEditable = value;
                SendMessage(TreeGridWebObject.MessageType.IsEditable, value);
            }
        }

        /// <summary>
        /// Called when [cell changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="callbackEventArgs">The <see cref="CallbackEventArgs"/> instance containing the event data.</param>
        protected void OnCellChanged(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            // The view sends the row id, the column index and the new value as Args 0, 1 and 2, in
            // that order.
            var rid = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
            var cid = Convert.ToInt32(callbackEventArgs.WebObject.Args[1]);
            var val = callbackEventArgs.WebObject.Args[2].ToString();

            // Edits from the view are dropped unless editing is on and a model is set. A negative
            // column index is dropped too. All three arguments are parsed before this check runs.
            if (!_webObject.IsEditable || _webObject.TreeGridModel == null || cid < 0)
            {
                return;
            }

            Interfaces.UserInterface.ITreeGridRow row = _webObject.TreeGridModel.ItemById(rid);
            // A column index past the end of the row is dropped.
            if (row == null || row.Columns == null || cid >= System.Linq.Enumerable.Count(row.Columns))
            {
                return;
            }
            // The model keeps the string form of the value. For example, a number 7 from the view
            // is stored as "7".
            row.Columns[cid] = val;              
        }

        /// <summary>
        /// Called when [row checked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="callbackEventArgs">The <see cref="CallbackEventArgs"/> instance containing the event data.</param>
        protected void OnRowChecked(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            var rid = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
            // Listeners get whatever row ItemById returns for the id the view sent.
            Interfaces.UserInterface.ITreeGridRow row = _webObject.TreeGridModel.ItemById(rid);
            if (RowChecked != null)
            {
                RowChecked(this, new TreeGridRowEventArgs(row));
            }
        }
        /// <summary>
        /// Called when [row un checked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="callbackEventArgs">The <see cref="CallbackEventArgs"/> instance containing the event data.</param>
        protected void OnRowUnChecked(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            var rid = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
            Interfaces.UserInterface.ITreeGridRow row = _webObject.TreeGridModel.ItemById(rid);
            if (RowUnChecked != null)
            {
                RowUnChecked(this, new TreeGridRowEventArgs(row));
            }
        }
        /// <summary>
        /// Called when [row double clicked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="callbackEventArgs">The <see cref="CallbackEventArgs"/> instance containing the event data.</param>
        protected void OnRowDoubleClicked(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            var rid = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
            Interfaces.UserInterface.ITreeGridRow row = _webObject.TreeGridModel.ItemById(rid);
            if (RowDoubleClicked != null)
            {
                RowDoubleClicked(this, new TreeGridRowEventArgs(row));
            }
        }
        private void SendMessage(TreeGridWebObject.MessageType messageType, object obj)
        {
            // The message name is the enum member's name. For example, MessageType.IsEditable is
            // sent as "IsEditable".
            SendMessage(messageType.ToString(), obj, true);
        }
    }
}
