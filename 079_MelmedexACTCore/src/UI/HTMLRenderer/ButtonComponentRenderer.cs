using System;
using System.Globalization;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel.UI;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// The button renderer
    /// </summary>
    [UIComponent("buttonComponent", true)]
    public class ButtonComponentRenderer : ComponentRenderer, IButtonComponent
    {

        #region Filters

        /// <summary> Basic Filter for a button component and his childrens </summary>
        public static IFilter FiltersBase = new Filter("buttonComponent", Filter.Prefix.Class, Filter.Hierarchy.Children);

        /// <summary> Basic Filter for a button component and his childrens, but only when used </summary>
        public static IFilter FiltersUsedOnly = new Filter("used", Filter.Prefix.Class, Filter.Hierarchy.Same);

        /// <summary> Basic Filter for a button component and his childrens, but only when disabled </summary>
        public static IFilter FiltersDisabledOnly = new Filter("disabled", Filter.Prefix.Class, Filter.Hierarchy.Same);

        /// <summary> Basic Filter for a button component and his childrens, but only when used </summary>
        public static IFilter FiltersBaseUsed = new Filters(FiltersBase, FiltersUsedOnly);

        /// <summary> Basic Filter for a button component and his childrens, but only when disabled </summary>
        public static IFilter FiltersBaseDisabled = new Filters(FiltersBase, FiltersDisabledOnly);

        /// <summary> Filter for the icon of a button component and his childrens </summary>
        public static IFilter FiltersButtonDivOnly = new Filter("buttonDiv", Filter.Prefix.Class, Filter.Hierarchy.Children);

        /// <summary> Filter for the button and his icon </summary>
        public static IFilter FiltersAll = new Filters(FiltersBase, FiltersButtonDivOnly);

        /// <summary> Filter for the button and his icon, but only when used </summary>
        public static IFilter FiltersUsed = new Filters(FiltersBaseUsed, FiltersButtonDivOnly); 

        /// <summary> Filter for the button and his icon, but only when disabled </summary>
        public static IFilter FiltersDisabled = new Filters(FiltersBaseDisabled, FiltersButtonDivOnly); 

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for a ButtonComponentRenderer
        /// </summary>
        public ButtonComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
        {
        }

        #endregion

        #region Creation

        protected override DataWebObject InternalCreateData()
        {
            // Each data object gets its own three callbacks, and the handlers are attached here.
            // Replacing the data therefore needs this method to run again, or the events are not
            // wired.
            ButtonComponentWebObject data = new ButtonComponentWebObject(_componentWebObject.Name);
            data.Clicked = new CallbackWebObject("clicked", _container);
            data.Clicked.Called += ButtonClickedOnCalled;
            data.HoverStateChanged = new CallbackWebObject("hover", _container);
            data.HoverStateChanged.Called += HoverStateChangedOnCalled;
            // The hover callback is the only one with both of these flags turned off. The click
            // and right-click callbacks keep whatever defaults CallbackWebObject has.
            data.HoverStateChanged.LockOnCall = false;
            data.HoverStateChanged.AutoUnlock = false;
            data.RightClicked = new CallbackWebObject("rightClicked", _container);
            data.RightClicked.Called += ButtonRightClickedOnCalled;
            return data;
        }

        /// <summary>
        /// These Set* methods only update the stored data and send nothing to the page themselves.
        /// The property setters below send or refresh on their own.
        /// </summary>
        public void SetBasicDatas(string caption, string image, string tooltip)
        {
            ButtonComponentWebObject data = (ButtonComponentWebObject)_data;
            // A null caption is stored as an empty string. A null image is kept as null.
            data.Caption = caption ?? "";
            data.Image = image;
            this.Tooltip = tooltip;
        }

        public void SetSize(int w, int h)
        {
            ButtonComponentWebObject data = (ButtonComponentWebObject)_data;
            // Sizes are stored as text. The invariant culture keeps the text independent of the
            // current culture, for example 120 -> "120".
            data.TotalWidth = w.ToString(CultureInfo.InvariantCulture);
            data.TotalHeight = h.ToString(CultureInfo.InvariantCulture);
        }

        public void SetImageSize(int w, int h)
        {
            ButtonComponentWebObject data = (ButtonComponentWebObject)_data;
            data.ImageWidth = w.ToString(CultureInfo.InvariantCulture);
            data.ImageHeight = h.ToString(CultureInfo.InvariantCulture);
        }

        public void SetCaptionFontSize(int size)
        {
            ButtonComponentWebObject data = (ButtonComponentWebObject)_data;
            // The caption size stays an int, unlike the width and height values, which are stored
            // as strings.
            data.CaptionSize = size;
        }
       

        #endregion

        #region Settings        

        /// <summary>
        /// Get/set if the button is used
        /// </summary>
        public bool Used
        {
            get { return ((ButtonComponentWebObject)_data).Used; }
            set
            {
                // The early return means assigning the current value sends nothing to the page.
                if (value == Used) return;
                ((ButtonComponentWebObject)_data).Used = value;
                SendMessage("used", value, true);
            }
        }

        /// <summary>
        /// Get/set if the button is disabled
        /// </summary>
        public bool Disabled
        {
            get { return ((ButtonComponentWebObject)_data).Disabled; }
            set
            {
                // The early return means assigning the current value sends nothing to the page.
                if (value == Disabled) return;
                ((ButtonComponentWebObject)_data).Disabled = value;
                SendMessage("disabled", value, true);
            }
        }
        
        /// <summary>
        /// The background color css value of the buttn
        /// </summary>
        public string BackgroundColor
        {
            get { return ((ButtonComponentWebObject)_data).BackgroundColor; }
            set
            {
                ((ButtonComponentWebObject)_data).BackgroundColor = value;
                // There is no equality check here, so assigning the same colour still sends a
                // message.
                SendMessage("backgroundColor", value, true);
            }
        }

        /// <summary>
        /// The background color css value of the button when used
        /// </summary>
        public string UsedBackgroundColor
        {
            get { return ((ButtonComponentWebObject)_data).UsedBackgroundColor; }
            set
            {
                ((ButtonComponentWebObject)_data).UsedBackgroundColor = value;
                // There is no equality check here, so assigning the same colour still sends a
                // message.
                SendMessage("usedBackgroundColor", value, true);
            }
        }

        /// <summary>
        /// The text color css value of the button
        /// </summary>
        public string TextColor
        {
            get { return ((ButtonComponentWebObject)_data).TextColor; }
            set
            {
                ((ButtonComponentWebObject)_data).TextColor = value;
                SendMessage("textColor", value, true);
            }
        }

        /// <summary>
        /// The text color css value of the button when used
        /// </summary>
        public string UsedTextColor
        {
            get { return ((ButtonComponentWebObject)_data).UsedTextColor; }
            set
            {
                ((ButtonComponentWebObject)_data).UsedTextColor = value;
                SendMessage("usedTextColor", value, true);
            }
        }

        /// <summary>
        /// Get/set if the button fit it's width to the text (min, max and image is not taken in account)
        /// </summary>
        public bool FitWidthToText
        {
            get { return ((ButtonComponentWebObject)_data).FitWidthToText; }
            set
            {
                ((ButtonComponentWebObject)_data).FitWidthToText = value;
                // Layout-affecting settings call Refresh instead of sending a single named
                // message.
                Refresh();
            }
        }

        /// <summary>
        /// Get/set if the width and height of the button is fix
        /// </summary>
        public bool FixSize
        {
            get { return ((ButtonComponentWebObject)_data).FixSize; }
            set
            {
                ((ButtonComponentWebObject)_data).FixSize = value;
                Refresh();
            }
        }

        /// <summary>
        /// Get/set if the button allow the text to break in multiple line
        /// </summary>
        public bool AllowTextBreak
        {
            get { return ((ButtonComponentWebObject)_data).AllowTextBreak; }
            set
            {
                ((ButtonComponentWebObject)_data).AllowTextBreak = value;
                Refresh();
            }
        }

        /// <summary>
        /// Get/set if the button is a drop down button
        /// </summary>
        public bool IsDropDown
        {
            get { return ((ButtonComponentWebObject)_data).IsDropDown; }
            set
            {
                ((ButtonComponentWebObject)_data).IsDropDown = value;
                Refresh();
            }
        }

        /// <summary>
        /// Get/set text of the button 
        /// </summary>
        public string Caption
        {
            get { return ((ButtonComponentWebObject)_data).Caption; }
            set
            {
                ((ButtonComponentWebObject)_data).Caption = value;
                // Unlike Image, the caption refreshes even when the value is unchanged. Unlike
                // SetBasicDatas, a null caption is stored as null here.
                Refresh();
            }            
        }

        /// <summary>
        /// Get/set image file path 
        /// </summary>
        public string Image
        {
            get { return ((ButtonComponentWebObject)_data).Image; }
            set
            {
                // The refresh is skipped when the path is unchanged. A null path compared with
                // null also counts as unchanged.
                if (Image == value) return;
                ((ButtonComponentWebObject)_data).Image = value;
                Refresh();
            }
        }


        /// <summary>
        /// Get/set the full width of the button
        /// </summary>
        public string TotalWidth
        {
            get { return ((ButtonComponentWebObject)_data).TotalWidth; }
            set
            {
                ((ButtonComponentWebObject)_data).TotalWidth = value;
                // The string is stored as given, with no parsing or validation before the refresh.
                Refresh();
            }
        }


        /// <summary>
        /// Get/set the full height of the button
        /// </summary>
        public string TotalHeight
        {
            get { return ((ButtonComponentWebObject)_data).TotalHeight; }
            set
            {
                ((ButtonComponentWebObject)_data).TotalHeight = value;
                Refresh();
            }
        }


        /// <summary>
        /// Get/set the width of the image
        /// </summary>
        public string ImageWidth
        {
            get { return ((ButtonComponentWebObject)_data).ImageWidth; }
            set
            {
                ((ButtonComponentWebObject)_data).ImageWidth = value;
                Refresh();
            }
        }


        /// <summary>
        /// Get/set the height of the image
        /// </summary>
        public string ImageHeight
        {
            get { return ((ButtonComponentWebObject)_data).ImageHeight; }
            set
            {
                ((ButtonComponentWebObject)_data).ImageHeight = value;
                Refresh();
            }
        }
        #endregion

        #region ImageEvents        
        /// <summary>
        /// Occurs when the hover state of the button changed
        /// </summary>
        public event EventHandler<HoverStateChangedEventArgs> HoverStateChanged;

        private void HoverStateChangedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // Args[0] is unboxed straight to bool. Any other value type throws
            // InvalidCastException, and an empty argument list throws before any handler runs.
            if (HoverStateChanged != null) HoverStateChanged(this, new HoverStateChangedEventArgs() { Hovered = (bool)e.WebObject.Args[0] });
        }
        #endregion

        #region ButtonEvents

        /// <summary>
        /// Occurs when the button is clicked
        /// </summary>
        public event PositionDimensionButtonClickedEventHandler ButtonClicked;

        private void ButtonClickedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            // The arguments are converted only when someone is subscribed. A click with no handler
            // never reads Args, so malformed arguments cannot throw.
            if (ButtonClicked != null)
            {
                // The page sends x, y, width, height in that order. Convert.ToInt32 rounds
                // fractional numbers to the nearest even integer (10.5 -> 10, 11.5 -> 12) and
                // turns null into 0.
                var x = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
                var y = Convert.ToInt32(callbackEventArgs.WebObject.Args[1]);
                var width = Convert.ToInt32(callbackEventArgs.WebObject.Args[2]);
                var height = Convert.ToInt32(callbackEventArgs.WebObject.Args[3]);
                // ButtonName comes from the callback object that fired, not from the component's
                // own name.
                ButtonClicked(this, new PositionDimensionButtonClickedEventArgs() { ButtonName = sender.Name, X = x, Y = y, Width = width, Height = height });
            }
        }

        /// <summary>
        /// Occurs when the button is right clicked.
        /// </summary>
        public event PositionDimensionButtonClickedEventHandler ButtonRightClicked;

        private void ButtonRightClickedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            if (ButtonRightClicked != null)
            {
                // Same argument order and conversion rules as for the left click.
                var x = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
                var y = Convert.ToInt32(callbackEventArgs.WebObject.Args[1]);
                var width = Convert.ToInt32(callbackEventArgs.WebObject.Args[2]);
                var height = Convert.ToInt32(callbackEventArgs.WebObject.Args[3]);
                ButtonRightClicked(this, new PositionDimensionButtonClickedEventArgs() { ButtonName = sender.Name, X = x, Y = y, Width = width, Height = height });
            }
        }

        public override void ResetCallbacks()
        {
            // Clears every subscriber of the three events after the base reset. The web callbacks
            // stay attached to the private handlers, which then find no subscribers and do
            // nothing.
            base.ResetCallbacks();
            ButtonClicked = null; 
            HoverStateChanged = null; 
            ButtonRightClicked = null; 
        }

        public void TriggerClick()
        {
            ButtonComponentWebObject comp = (ButtonComponentWebObject)_data;
            // The flag is cleared again after TriggerAction returns. This way the stored data
            // never keeps TriggerClick true once this method ends, whatever TriggerAction did with
            // the second action.
            TriggerAction(() => comp.TriggerClick = true, () => comp.TriggerClick = false);
            comp.TriggerClick = false;
        }

        public void TriggerRightClick()
        {
            ButtonComponentWebObject comp = (ButtonComponentWebObject)_data;
            // The same set-then-clear sequence as TriggerClick, applied to the right-click flag.
            TriggerAction(() => comp.TriggerRightClick = true, () => comp.TriggerRightClick = false);
            comp.TriggerRightClick = false;
        }

        #endregion
    }
}
