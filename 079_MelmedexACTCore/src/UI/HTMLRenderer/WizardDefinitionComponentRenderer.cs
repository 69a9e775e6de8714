/*
 * Button with a drop-down menu that shows one wizard definition: its caption and icon on the
 * button, and a menu with an execute entry, a separator and an about entry. SetWizardDefinition
 * stores the definition and fills the display data. Clicks from the page come back through the
 * overridden callbacks and are turned into ButtonClicked events named after the chosen entry. The
 * about entry also loads the definition into the about component given by SetAboutComponent, which
 * must be set before that entry is used.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.CustomApplication;

using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Core.XmlDataModel.Application;

using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("wizardDefinitionComponent", false)]
    public class WizardDefinitionComponentRenderer : ButtonWithMenuComponentRenderer
    {
        /// <summary>
        /// Formatted once. Menu clicks are matched by comparing the returned entry text with these
        /// exact strings.
        /// </summary>
        public static readonly string EntryStartWizardName = Message.Format("Execute wizard");
        public static readonly string EntryAboutName = Message.Format("About");

        ApplicationContext _context;

        IApplicationDefinition _definition;

        AboutWizardComponentRenderer _aboutComp;

        #region IButtonComponent Members
        public event ButtonClickedEventHandler ButtonClicked;
        #endregion

        public WizardDefinitionComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // Assumes that the container's renderer is a UIRenderer.
            _context = (Container.Renderer as UIRenderer).ApplicationContext;
            _definition = null;
        }

        /// <summary>
        /// Perform the setup of the wizard definition
        /// </summary>
        /// <param name="definition">The wizard definition to setup</param>
        public void SetWizardDefinition(IApplicationDefinition definition)
        {
            _definition = definition;
            UpdateData();
        }

        public void SetAboutComponent(AboutWizardComponentRenderer aboutComp)
        {
            _aboutComp = aboutComp;
        }

        /// <summary>
        /// Get the wizard definition associated to this component
        /// </summary>
        public IApplicationDefinition WizardDefinition
        {
            get
            {
                return _definition;
            }
        }

        public void UpdateData()
        {
            // There is nothing to show until a definition is set; SetWizardDefinition then calls
            // this again.
            if(_definition == null)
                return;

            BaseApplication baseDataModel = _definition.BaseDataModel;

            // Fallback icon used when the base data model has no icon; otherwise the definition
            // supplies the path.
            string iconURL = "images/custom-template.png";
            if(!string.IsNullOrEmpty(baseDataModel.Icon))
            {
                iconURL = _definition.GetIconPath();
            }

            SetDatas(
                baseDataModel.Caption,
                iconURL,
            new List<string>(){
                    EntryStartWizardName,
                    ButtonWithMenuComponentRenderer.ENTRY_SEPARATOR,
                    EntryAboutName
                }
                );

            // Joins caption, name, description and author with spaces. A null part becomes an
            // empty string in C# concatenation.
            KeyWords = baseDataModel.Caption + " " + baseDataModel.Name + " " + baseDataModel.Description + " " + _definition.Extension.DataModel.Author;
            Tooltip = Message.Format("Click to execute wizard");
        }

        /// <summary>
        /// A click on the button itself acts like choosing the execute entry.
        /// </summary>
        protected override void MainClickOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            StartClickedOnCalled(sender, e);
        }

        protected override void MenuEntryOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // The first callback argument is the entry text. Text that matches neither entry is
            // ignored.
            string entryName = (string)e.WebObject.Args[0];
            if(entryName == EntryAboutName)
            {
                AboutClickedOnCalled(sender, e);
            }
            else if(entryName == EntryStartWizardName)
            {
                StartClickedOnCalled(sender, e);
            }
        }

        public void StartClickedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // No event is raised when nothing is subscribed.
            if(ButtonClicked != null)
            {
                ButtonClicked(this, new ButtonClickedEventArgs { ButtonName = EntryStartWizardName });
            }
        }

        private void AboutClickedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // The about component is updated and refreshed before listeners hear about the click.
            _aboutComp.SetExtension(_definition);
            _aboutComp.Refresh();

            if(ButtonClicked != null)
            {
                ButtonClicked(this, new ButtonClickedEventArgs { ButtonName = EntryAboutName });
            }
        }
    }
}
