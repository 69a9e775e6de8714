/*
 * Ok/cancel dialog whose body is a properties editor. Initialize finds the first
 * PropertiesComponentRenderer in the dialog and re-checks the OK button on every property change.
 * Setting Properties also refreshes the editor and re-checks. OK stays enabled only while no
 * property that is both visible and displayed is invalid.
 */
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserObject;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.UI.Panels
{
    [UIComponent("propertiesOkCancelDialog", false)]
    public class PropertiesOkCancelDialog : AdvancedOkCancelDialog
    {
        public PropertiesComponentRenderer PropertiesComponent { get; set; }

        public PropertiesOkCancelDialog(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            HeightType = ComponentLengthType.FitToContent;
        }

        public override void Initialize()
        {
            base.Initialize();

            // The layout must contain a properties component; otherwise the event subscription
            // below has nothing to attach to.
            PropertiesComponent = this.GetFirstComponentOfType<PropertiesComponentRenderer>();

            PropertiesComponent.PropertyChanged += (s, a) => UpdateEnabilityOkButton();
        }

        private void UpdateEnabilityOkButton()
        {
            var ok = true;

            if (Properties != null)
            {
                // Hidden or undisplayed properties never block OK; one visible, displayed, invalid
                // property disables it.
                ok = !Properties.Any(prop => prop.Visible && prop.Displayed && !prop.IsValid);
            }

            SetEnableOkButton(ok);
        }
        public IEnumerable<ISimProperty> Properties
        {
            get
            {
                return PropertiesComponent.GetProperties();
            }
            set
            {
                PropertiesComponent.SetProperties(value);
                PropertiesComponent.Refresh();
                UpdateEnabilityOkButton();
            }
        }
    }
}
