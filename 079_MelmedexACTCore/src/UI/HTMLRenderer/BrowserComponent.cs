/*
 * Shows a one-level file-and-folder browser. SetRootElement turns each child of the given
 * IBrowserElement into a BrowserElementWebObject with an icon and its own selection callback. When
 * the client triggers that callback, the element raises Selected. If the selected element has
 * children, the renderer clears the list, lists those children and refreshes, moving one level
 * down. A selected element without children does nothing.
 */
using System;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UI;
using Melmedex.Core.Locale;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class BrowserElementWebObject : WebObject
    {
        public BrowserElementWebObject(UIContainer container)
        {
            // The callback name is built from this object's Id, so each element raises its own
            // callback. The handler forwards it as the Selected event.
            SelectedCB = new CallbackWebObject("selected_" + Id, container);
            SelectedCB.Called += new CallbackWebObject.CalledEventHandler(SelectedCB_Called);
        }

        void SelectedCB_Called(CallbackWebObject sender, CallbackEventArgs e)
        {
            // With no subscribers the callback is ignored.
            if (Selected != null)
                Selected(this, new EventArgs());
        }

        [JsonProperty]
        public String Caption { get; set; }

        [JsonProperty]
        public String Icon { get; set; }

        [JsonProperty]
        public CallbackWebObject SelectedCB { get; set; }

        public event EventHandler Selected;

        public IBrowserElement Element { get; set; }
    }

    [UIComponent("browserComponent", true)]
    public class BrowserComponentRenderer : ComponentRenderer
    {
        public BrowserComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
        }

        protected override DataWebObject InternalCreateData()
        {
            BrowserComponentWebObject o = new BrowserComponentWebObject(_componentWebObject.Name);

            return o;
        }

        public void ClearElements()
        {
            BrowserComponentWebObject browser = (_data as BrowserComponentWebObject);
            browser.Elements.Clear();
        }

        public void SetRootElement(IBrowserElement rootElement)
        {
            BrowserComponentWebObject browser = (_data as BrowserComponentWebObject);

            // Only the direct children are listed; the root itself is not shown. This method does
            // not clear the list, so callers must call ClearElements first or the entries are
            // appended to the old ones.
            foreach (IBrowserElement element in rootElement.Children)
            {
                string icon = "images/folder.png";

                // Only the type "file" gets the file icon. Every other type is shown as a folder.
                if (element.Type == "file")
                {
                    icon = "images/file.gif";
                }

                BrowserElementWebObject item = new BrowserElementWebObject(Container as UIContainer) { Caption = element.Caption, Icon = icon };
                item.Element = element;

                item.Selected += delegate(object sender, EventArgs args)
                {
                    // The element is read back from the sender, the web object that raised the
                    // event, rather than from the loop variable.
                    IBrowserElement fe = (sender as BrowserElementWebObject).Element;
                    if (fe.Children.Any() == true)
                    {
                        // Clearing first keeps the previous level's entries out of the new
                        // listing. Refresh then pushes the replaced list to the page.
                        ClearElements();
                        SetRootElement(fe);
                        Refresh();
                    }
                };

                browser.Elements.Add(item);
            }
        }
    }
}
