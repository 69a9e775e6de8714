/*
 * Renders a dialog component on top of the panel renderer and keeps every dialog setting in a
 * DialogWebObject, which InternalCreateData builds with "show" and "hide" callbacks. The
 * properties, SetDatas and SetPosition read and write that object, so they need _data to be it.
 * Show and Hide set its Visible flag and call Refresh. The callback handlers only copy the
 * visibility reported by the "show" and "hide" calls and raise OnShow or OnHide. A modal dialog
 * locks the container's current panel under ModalLockKey in Show, and OnHideOnCalled releases that
 * lock.
 */
using System;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("dialogComponent", true)]
    public class DialogComponentRenderer : PanelComponentRenderer, IDialogComponent
    {
        public DialogComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component) 
        : base(container, parent, layoutDefinition, definition, component)
        {

        }

        /// <summary>
        /// Class-based filter matching child elements with class "realDialogComponent".
        /// </summary>
        public static IFilter FiltersAll = new Filter("realDialogComponent", Filter.Prefix.Class, Filter.Hierarchy.Children);
        /// <summary>
        /// Combines a child filter on "dialogHeader" with a same-level filter on
        /// "jqx-widget-header".
        /// </summary>
        public static IFilter FiltersHeader = new Filters(
            new Filter("dialogHeader", Filter.Prefix.Class, Filter.Hierarchy.Children),
            new Filter("jqx-widget-header", Filter.Prefix.Class, Filter.Hierarchy.Same));

        /// <summary>
        /// Names the data after _componentWebObject and wires both callbacks to this renderer's
        /// handlers, so calls on the container update the dialog's state.
        /// </summary>
        protected override DataWebObject InternalCreateData()
        {
            DialogWebObject data = new DialogWebObject(_componentWebObject.Name);
            data.OnShow = new CallbackWebObject("show", Container);
            data.OnShow.Called += OnShowOnCalled;
            // With AutoUnlock and LockOnCall off for both callbacks, the only lock this class
            // manages around showing and hiding is ModalLockKey in Show and OnHideOnCalled.
            data.OnShow.AutoUnlock = false;
            data.OnShow.LockOnCall = false;

            data.OnHide = new CallbackWebObject("hide", Container);
            data.OnHide.Called += OnHideOnCalled;
            data.OnHide.AutoUnlock = false;
            data.OnHide.LockOnCall = false;

            return data;
        }

        public void SetDatas(string title, int width, int height)
        {
            DialogWebObject obj = (DialogWebObject) _data;
            obj.Title = title;
            // Width and height go through the inherited properties rather than onto the
            // DialogWebObject directly.
            Width = width;
            Height = height;
        }

        public void SetPosition(int x, int y, DialogAlignement alignement = DialogAlignement.TopLeft)
        {
            DialogWebObject obj = (DialogWebObject)_data;
            // Clears the string position so only the coordinates and alignment describe where the
            // dialog goes; for example, SetPosition(100, 50) stores {100, 50} with TopLeft.
            obj.PositionStr = null;
            obj.PositionCoordinate = new[] { x, y };
            obj.Alignement = alignement;
        }

        /// <summary>
        /// Sets only the string form and leaves any earlier coordinates and alignment as they were.
        /// </summary>
        public void SetPosition(string positionStr)
        {
            DialogWebObject obj = (DialogWebObject)_data;
            obj.PositionStr = positionStr;
        }

        /// <summary>
        /// These members hide or override the panel versions and store everything on the
        /// DialogWebObject; if _data is any other type, the cast throws.
        /// </summary>
        public new bool Closable { get { return ((DialogWebObject)_data).Closable; } set { ((DialogWebObject)_data).Closable = value; } }
        public new string Title { get { return ((DialogWebObject)_data).Title; } set { ((DialogWebObject)_data).Title = value; } }
        public new bool Resizable { get { return ((DialogWebObject)_data).Resizable; } set { ((DialogWebObject)_data).Resizable = value; } }
        public override bool Draggable { get { return ((DialogWebObject)_data).Draggable; } set { ((DialogWebObject)_data).Draggable = value; } }
        public new bool Collapsable { get { return ((DialogWebObject)_data).Collapsable; } set { ((DialogWebObject)_data).Collapsable = value; } }
        public new bool Modal { get { return ((DialogWebObject) _data).Modal; } set { ((DialogWebObject) _data).Modal = value; } }
        public new string PositionStr { get { return ((DialogWebObject)_data).PositionStr; } set { ((DialogWebObject)_data).PositionStr = value; } }
        public new bool CloseWhenClickOutside { get { return ((DialogWebObject)_data).CloseWhenClickOutside; } set { ((DialogWebObject) _data).CloseWhenClickOutside = value; } }
        public new bool ShowHeader { get { return ((DialogWebObject) _data).ShowHeader; } set { ((DialogWebObject) _data).ShowHeader = value; } }
        public new string Icon { get { return ((DialogWebObject) _data).Icon; } set { ((DialogWebObject) _data).Icon = value; } }
        public new bool KeepPosition { get { return ((DialogWebObject) _data).KeepPosition; } set { ((DialogWebObject) _data).KeepPosition = value; } }
        public new bool KeepDimension { get { return ((DialogWebObject) _data).KeepDimension; } set { ((DialogWebObject) _data).KeepDimension = value; } }
        public new double Opacity { get { return ((DialogWebObject) _data).Opacity; } set { ((DialogWebObject) _data).Opacity = value; } }
        public new DialogAnimation Animation { get { return ((DialogWebObject) _data).Animation; } set { ((DialogWebObject) _data).Animation = value; } }

        public override bool IsVisible { get { return ((DialogWebObject)_data).Visible; } set { ((DialogWebObject)_data).Visible = value; } }


        /// <summary>
        /// The same key is used to lock the current panel in Show and to unlock it in
        /// OnHideOnCalled.
        /// </summary>
        private const string ModalLockKey = "Dialog no modal";

        public override void Show(bool bubbleCall = true)
        {
            ((DialogWebObject) _data).Visible = true;
            Refresh();
            // The modal lock is taken only after the dialog is marked visible and refreshed; if
            // the container has no current panel, nothing is locked.
            if (this.Modal)
            {
                if (_container.CurrentPanel == null) return;
                (_container.CurrentPanel as PanelComponentRenderer).Lock(ModalLockKey);
                // The same key is released on this dialog itself.
                this.Unlock(ModalLockKey);
            }
        }

        protected override void ChildNeedToShow(ComponentRenderer child)
        {
            // The visibility check stops a child from showing an already visible dialog again,
            // which would refresh it and take the modal lock once more.
            if (!((DialogWebObject)_data).Visible)
                this.Show();
        }

        public override void Hide()
        {
            ((DialogWebObject)_data).Visible = false;
            // Only the visibility changes here; the modal lock on the current panel is released in
            // OnHideOnCalled, not here.
            Refresh();
        }

        public event EventHandler OnShow;
        protected virtual void OnShowOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            ((DialogWebObject)_data).Visible = true;
            if (OnShow != null)
            {
                OnShow(sender, e);
            }
        }

        public event EventHandler OnHide;
        protected virtual void OnHideOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            ((DialogWebObject)_data).Visible = false;
            if (OnHide != null)
            {
                OnHide(sender, e);
            }
            // Runs after the OnHide subscribers, so they still see the current panel locked; the
            // unlock is skipped if the current panel is not a PanelComponentRenderer.
            if (this.Modal)
            {
                PanelComponentRenderer currentPanel = _container.CurrentPanel as PanelComponentRenderer;
                if (currentPanel != null)
                    currentPanel.Unlock(ModalLockKey);
            }
        }

        /// <summary>
        /// Turns on both the position and dimension flags in one call.
        /// </summary>
        public void KeepDimensionAndPosition()
        {
            this.KeepPosition = true;
            this.KeepDimension = true;
        }
    }
}
