/*
 * Renders a button with a drop-down menu as a web data object and turns the client's callbacks
 * into .NET events. InternalCreateData builds the ButtonWithMenuWebObject and registers two named
 * callbacks on the container. SetDatas and the properties then read and write that same object
 * through _data, so they rely on it holding a ButtonWithMenuWebObject. A "menuEntryClicked" call
 * raises MenuEntryClicked with the chosen entry, and a "mainClicked" call raises MainClicked with
 * the button name and the mouse position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core.XmlDataModel.UI;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("buttonWithMenuComponent", true)]
    public class ButtonWithMenuComponentRenderer : ComponentRenderer, IButtonWithMenuComponent
    {
        public static string ENTRY_SEPARATOR = "__SEP__";

        public event ButtonClickedEventHandler MenuEntryClicked;
        public event ButtonClickedEventHandler MainClicked;

        public ButtonWithMenuComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Core.XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {

        }

        protected override DataWebObject InternalCreateData()
        {
            var data = new ButtonWithMenuWebObject(_componentWebObject.Name);
            // Name starts empty until SetDatas supplies one, and the dropdown image is only a
            // default that the OpenMenuImage property can replace.
            data.Name = "";
            data.OpenMenuImage = "images/dropdown.png";
            // These callback names are what the client must call; each callback is bound to
            // Container and subscribed here, so the handlers below are wired only to callbacks
            // created by this method.
            data.MenuEntryClicked = new CallbackWebObject("menuEntryClicked", Container);
            data.MenuEntryClicked.Called += MenuEntryOnCalled;
            data.MainClicked = new CallbackWebObject("mainClicked", Container);
            data.MainClicked.Called += MainClickOnCalled;
            return data;
        }

        public void SetDatas(string name, string icon, IEnumerable<string> menuEntries = null)
        {
            var data = (ButtonWithMenuWebObject)_data;
            data.Name = name;
            data.Icon = icon;
            // A null sequence becomes an empty list, and any other sequence is copied with ToList,
            // so later changes to the caller's collection do not reach the data object.
            data.MenuEntries = (menuEntries == null) ? new List<string>() : menuEntries.ToList();
        }

        /// <summary>
        /// This and the following properties pass straight through to the data object; the cast
        /// throws InvalidCastException if _data holds any other type.
        /// </summary>
        public string KeyWords
        {
            get
            {
                return ((ButtonWithMenuWebObject)_data).KeyWords;
            }
            set
            {
                ((ButtonWithMenuWebObject)_data).KeyWords = value;
            }
        }

        public string TopRightInformation
        {
            get
            {
                return ((ButtonWithMenuWebObject)_data).TopRightInformation;
            }
            set
            {
                ((ButtonWithMenuWebObject)_data).TopRightInformation = value;
            }
        }

        public string BackgroundColor
        {
            get
            {
                return ((ButtonWithMenuWebObject)_data).BackgroundColor;
            }
            set
            {
                ((ButtonWithMenuWebObject)_data).BackgroundColor = value;
            }
        }

        public string HoverBackgroundColor
        {
            get
            {
                return ((ButtonWithMenuWebObject)_data).HoverBackgroundColor;
            }
            set
            {
                ((ButtonWithMenuWebObject)_data).HoverBackgroundColor = value;
            }
        }

        public string TextColor
        {
            get
            {
                return ((ButtonWithMenuWebObject)_data).TextColor;
            }
            set
            {
                ((ButtonWithMenuWebObject)_data).TextColor = value;
            }
        }

        public string OpenMenuImage
        {
            get
            {
                return ((ButtonWithMenuWebObject)_data).OpenMenuImage;
            }
            set
            {
                ((ButtonWithMenuWebObject)_data).OpenMenuImage = value;
            }
        }

        protected virtual void MenuEntryOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // With no subscribers the callback is ignored and its arguments are never read.
            if (this.MenuEntryClicked != null)
            {
                // The first callback argument is taken as the clicked entry's text and passed on
                // as ButtonName; a non-string argument makes this cast throw.
                var buttonName = (string)e.WebObject.Args[0];
                this.MenuEntryClicked(this, new ButtonClickedEventArgs()
                {
                    ButtonName = buttonName
                });
            }
        }

        protected virtual void MainClickOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            if (this.MainClicked != null)
            {
                // Args[0] and Args[1] carry the mouse X and Y; Convert.ToInt32 accepts numbers or
                // numeric strings, so "12" becomes 12.
                var x = Convert.ToInt32(e.WebObject.Args[0]);
                var y = Convert.ToInt32(e.WebObject.Args[1]);
                // ButtonName here comes from the data object's current Name, not from the client's
                // arguments.
                this.MainClicked(this, new ButtonClickedEventArgs()
                {
                    ButtonName = ((ButtonWithMenuWebObject)_data).Name,
                    MouseX = x,
                    MouseY = y
                });
            }
        }

        public void TriggerClick()
        {
            // The first delegate sets TriggerClick and the second clears it, and TriggerAction
            // decides when each one runs.
            ButtonWithMenuWebObject comp = (ButtonWithMenuWebObject)_data;
            TriggerAction(() => { comp.TriggerClick = true; }, () => { comp.TriggerClick = false; });
        }

    }
}
