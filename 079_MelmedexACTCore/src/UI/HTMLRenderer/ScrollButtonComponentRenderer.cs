/*
 * Exposes a scroll button's settings by reading and writing the fields of a
 * ScrollButtonComponentWebObject held in the base class's _data. InternalCreateData builds that
 * object under the component's web object name. SetTargetComp, the colour properties and SetSpeed
 * then cast _data back to that type and store values in it, so they depend on _data holding such
 * an object.
 */
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Core;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    //================================================================================
    /// <summary>
    ///     HTML renderer for a scroll button component.
    /// </summary>
    [UIComponent("scrollButtonComponent", product: true)]
    public class ScrollButtonComponentRenderer : ComponentRenderer
    {
        //--------------------------------------------------------------------------------
        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="container">
        ///     The container.
        /// </param>
        /// <param name="parent">
        ///     The parent.
        /// </param>
        /// <param name="layoutDefinition">
        ///     The layout definition.
        /// </param>
        public ScrollButtonComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
                                             XmlDataModel.UI.ComponentDefinition definition, Component component) :
            base(container, parent, layoutDefinition, definition, component)
        {
        }


        //--------------------------------------------------------------------------------
        /// <summary>
        ///     Create data.
        /// </summary>
        /// <returns>
        ///     The data.
        /// </returns>
        protected override DataWebObject InternalCreateData()
        {
            // The new data object takes the name of the component's web object, so both share one
            // name.
            return new ScrollButtonComponentWebObject(_componentWebObject.Name);
        }


        /// <summary>
        /// Stores only the target renderer's Name string, not the renderer itself, so a later
        /// change to that renderer's name is not reflected here.
        /// </summary>
        public void SetTargetComp(ComponentRenderer comp)
        {
            ((ScrollButtonComponentWebObject)_data).TargetCompName = comp.Name;
        }

        public bool Forward
        {
            // Passes straight through to the data object; the cast throws InvalidCastException if
            // _data is of another type, as in every member below.
            get { return ((ScrollButtonComponentWebObject)_data).Forward; }
            set { ((ScrollButtonComponentWebObject)_data).Forward = value; }
        }

        public string ArrowColor
        {
            get { return ((ScrollButtonComponentWebObject)_data).ArrowColor; }
            set { ((ScrollButtonComponentWebObject)_data).ArrowColor = value; }
        }

        public string ArrowHoverColor
        {
            get { return ((ScrollButtonComponentWebObject)_data).ArrowHoverColor; }
            set { ((ScrollButtonComponentWebObject)_data).ArrowHoverColor = value; }
        }

        /// <summary>
        /// x goes to VerticalSpeed and y to HorizontalSpeed, so calling SetSpeed(5) sets
        /// VerticalSpeed to 5 and HorizontalSpeed to -1.
        /// </summary>
        public void SetSpeed(int x, int y = -1)
        {
            var scrollButtonData = (ScrollButtonComponentWebObject)_data;
            scrollButtonData.VerticalSpeed = x;
            scrollButtonData.HorizontalSpeed = y;
        }
    }
}
