/*
 * Builds a closable 800×500 dialog that lists extensions as clickable components above a Cancel
 * button. UpdateExtensionList rebuilds the list, creating one DevExtensionComponentRenderer per
 * extension through the parent's UIRenderer. Clicking an entry hides the dialog, loads the
 * extension through the application's load service if it is not already loaded, and raises
 * OnExtensionSelected only when the extension ends up loaded. Show and Hide simply toggle the
 * dialog.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interop;
using Melmedex.Core.Locale;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.AppBuilder.DeveloperPage
{
    class SelectExtensionDialog
    {
        private readonly DialogComponentRenderer _dialog;
        private readonly PanelComponentRenderer _parent;

        public SelectExtensionDialog(PanelComponentRenderer parent)
        {
            _parent = parent;
            _dialog = parent.CreateDialog("SelectExtensionDialog", Message.Format("Select Extension"), 800, 500);
            _dialog.Icon = "images/ChangeActiveExtension-48x48.png";
            _dialog.Closable = true;

            // define layout for dialog
            var layout = new LayoutDefinition();
            var xaml = new Layout
            {
                Name = "selectExtensionDialog",
                Components = new List<Component>
                {             
                    new Component
                    {
                        // The list is attached above the button row and fills the remaining space,
                        // with a 10-pixel margin on each side.
                        Name ="List",
                        TopAttachment = "", BottomAttachment = "selectButtons", LeftAttachment = "", RightAttachment = "",
                        LeftOffset = 10, RightOffset = 10, TopOffset = 10, BottomOffset = 10,
                        WidthType = ComponentLengthType.Percentage, WidthValue = 100,
                        HeightType = ComponentLengthType.Percentage, HeightValue = 100,
                        ComponentType = "componentListComponent"
                    },
                    new Component
                    {
                        Name = "selectButtons",
                        TopAttachment = "List", BottomAttachment = "", LeftAttachment = "", RightAttachment = "",
                        WidthType = ComponentLengthType.Percentage, WidthValue = 100,
                        HeightType = ComponentLengthType.FitToContent,
                        ComponentType = "buttonsComponent"
                    }
                }
            };
            layout.Layout = xaml;
            _dialog.SetLayout(layout);
            ((ButtonsComponentRenderer)_dialog.GetComponent("selectButtons")).AddButton("Cancel", Message.Format("Cancel"), ButtonPositionType.Right);
            ((ButtonsComponentRenderer)_dialog.GetComponent("selectButtons")).ButtonClicked +=
                (renderer, args) => Hide();
        }

        public void Hide()
        {
            _dialog.Hide();
        }

        public void Show()
        {
            _dialog.Show();
        }


        private string CreateExtensionManagerComponentName(IExtensionDefinition extension)
        {
            // Joins the parts with underscores. For example, Name "Demo" and ShortId "dm" give
            // "ExtensionComponent_Demo_<version>_<GUID>_dm", so each version and identifier of an
            // extension gets a distinct component name.
            return new List<string>() { "ExtensionComponent", extension.Name, extension.Version.AsString(), extension.Identifier.GUID, extension.Identifier.ShortId }.Join("_");
        }


        public delegate void ExtensionSelectedEventHandler(object sender, IExtensionDefinition extension);
        public event ExtensionSelectedEventHandler OnExtensionSelected;

        /// <summary>
        /// Create a DevExtensionComponentRenderer for an IExtensionDefinition
        /// </summary>
        /// <param name="extension">Extension</param>
        /// <returns>Extension Manager Component</returns>
        private DevExtensionComponentRenderer CreateExtensionManagerComponent(IExtensionDefinition extension)
        {
            string componentName = CreateExtensionManagerComponentName(extension);
            Component componentDefinition = new Component()
            {
                Name = componentName,
                ComponentType = "devExtensionComponent",
                WidthType = ComponentLengthType.FitToContent,
                HeightType = ComponentLengthType.FitToContent
            };
            var uiContainer = (UIContainer)_parent.Container;
            var renderer = (UIRenderer)uiContainer.Renderer;
            // The renderer is created with no layout definition and is made clickable before the
            // extension is attached.
            var componentRenderer = (DevExtensionComponentRenderer)renderer.CreateComponentRenderer(_parent.Container,
                _parent, null,
                componentDefinition);
            componentRenderer.WithClickAction = true;
            componentRenderer.SetExtension(extension);
            // The dialog is hidden first. If no load service is available or loading fails, Loaded
            // stays false and no selection event is raised.
            componentRenderer.ButtonClicked += ((buttSender, args) =>
            {
                Hide();
                ILoadUnloadExtensions loader = renderer.ApplicationContext.Manager.GetLoadServices();
                if (loader != null && !extension.Loaded)
                {
                    loader.LoadExtension(extension);
                }
                if (extension.Loaded)
                {
                    OnExtensionSelected(this, extension);
                }
            });
            return componentRenderer;
        }

        public void UpdateExtensionList(IEnumerable<IExtensionDefinition> extensions)
        {
            ComponentListComponentRenderer component = _dialog.GetComponent("List") as ComponentListComponentRenderer;
            component.SetOffset(10, 10);
            component.Alignment = ComponentListAlignment.Full;
            component.SetWidth(90, ComponentLengthType.Percentage);
            // Existing entries are cleared before the new ones are added, and the list is
            // refreshed once after all of them are in place.
            component.ClearComponents(true);
            foreach (IExtensionDefinition extension in extensions)
            {
                component.AddComponent(CreateExtensionManagerComponent(extension), -1);
            }
            component.Refresh();
        }

        /// <summary>
        /// The dialog component 
        /// </summary>
        public DialogComponentRenderer Dialog
        {
            get { return _dialog; }
        }

    }
}
