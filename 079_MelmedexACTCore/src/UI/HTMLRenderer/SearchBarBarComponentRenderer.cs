/*
 * Configures a search bar by reading and writing a SearchBarWebObject kept in the base class's
 * _data. InternalCreateData builds it with a WidthPC of 40 and a localized hint.
 * SetTargetListComponentName links it by name to a list component and to the attribute to search
 * on, and the properties pass values through to it. Setting WidthPC or HintText also calls
 * Refresh, while setting HtmlHelp or the target does not.
 */
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Core;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    //================================================================================
    /// <summary>
    ///     HTML renderer for a search bar component.
    /// </summary>
    [UIComponent("searchBarComponent", product: true)]
    public class SearchBarBarComponentRenderer : ComponentRenderer, ISearchBarComponent
    {
        public static string IgnoreClass = "__IGNORE_SEARCH__";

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
        public SearchBarBarComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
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
            // Sets the defaults at creation: WidthPC is 40 and the hint text comes from
            // Locale.Message.Format applied to "Search". Setting the properties later overrides
            // them.
            return new SearchBarWebObject(_componentWebObject.Name) {WidthPC = 40, HintText = Melmedex.Core.Locale.Message.Format("Search")};
        }

        /// <summary>
        /// With one argument the search attribute name is "keywords"; both values are stored
        /// together and overwrite any earlier target.
        /// </summary>
        public void SetTargetListComponentName(string listComponentName, string searchAttributeName = "keywords")
        {
            var searchBarData = (SearchBarWebObject)_data;
            searchBarData.TargetListComponentName = listComponentName;
            searchBarData.SearchAttributeName = searchAttributeName;
        }

        public string HtmlHelp
        {
            get
            {
                return ((SearchBarWebObject)_data).Help;
            }
            set
            {
                ((SearchBarWebObject)_data).Help = value;
            }
        }

        public float WidthPC
        {
            get
            {
                return ((SearchBarWebObject)_data).WidthPC;
            }
            set
            {
                ((SearchBarWebObject)_data).WidthPC = value;
                // Refresh runs after the value is stored, so it sees the new width; HtmlHelp's
                // setter makes no such call.
                Refresh();
            }
        }

        public string HintText
        {
            get
            {
                return ((SearchBarWebObject)_data).HintText;
            }
            set
            {
                ((SearchBarWebObject)_data).HintText = value;
                // Follows the same order as WidthPC: the hint is stored first, then Refresh runs.
                Refresh();
            }
        }
    }
}
