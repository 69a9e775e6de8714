/*
 * Three page components, each registered under a name through UIComponent and each overriding
 * InternalCreateData to build its own web object subtype. Their public setters cast _data to that
 * subtype and write fields on it. The steps list needs SetWizard before UpdateData, which copies
 * the wizard's steps into its web object.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    #region SPLITTER
    [UIComponent("splitterComponent", true)]
    public class SplitterComponentRenderer : ComponentRenderer
    {
        public SplitterComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component) : base(container, parent, layoutDefinition, definition, component) { }


        protected override DataWebObject InternalCreateData()
        {
            return new SplitterWebObject(_componentWebObject.Name);
        }
        /// <summary>
        /// Stores on the splitter web object which side it attaches to: true sets Left, false
        /// clears it.
        /// </summary>
        public void SetAttach(bool left)
        {
            (_data as SplitterWebObject).Left = left;
        }
    }
    #endregion

    #region StartPageHeader component
    [UIComponent("startPageHeaderComponent", true)]
    public class StartPageHeaderComponentRenderer : ComponentRenderer
    {
        public StartPageHeaderComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component) : base(container, parent, layoutDefinition, definition, component) { }
        protected override DataWebObject InternalCreateData()
        {
            return new StartPageHeaderWebObject(_componentWebObject.Name);
        }

        /// <summary>
        /// Because icon defaults to an empty string, a call with only a title also clears any icon
        /// set before.
        /// </summary>
        public void SetData(string title, string icon = "")
        {
            StartPageHeaderWebObject myData = _data as StartPageHeaderWebObject;
            myData.Title = title;
            myData.Icon = icon;

        }
        /// <summary>
        /// One shared filter that selects the children of elements with the
        /// startPageHeaderComponent class.
        /// </summary>
        public static Melmedex.ACT.Core.UI.Style.IFilter FiltersAll = new Melmedex.ACT.Core.UI.Style.Filter("startPageHeaderComponent", Melmedex.ACT.Core.UI.Style.Filter.Prefix.Class, Melmedex.ACT.Core.UI.Style.Filter.Hierarchy.Children);

    }
    #endregion
    #region StepsList
    [UIComponent("stepsListComponent", true)]
    public class StepsListComponentRenderer : ComponentRenderer
    {
        /// <summary>
        /// Held until UpdateData reads it, so SetWizard has to be called first.
        /// </summary>
        protected Wizards.Wizard _wizard;
        public StepsListComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component) : base(container, parent, layoutDefinition, definition, component) { }

        protected override DataWebObject InternalCreateData()
        {
            return new StepsWebObject(_componentWebObject.Name);
        }

        public void SetWizard(Wizards.Wizard wizard)
        {
            _wizard = wizard;
        }

        /// <summary>
        /// Clears the list before adding, so each call rebuilds it from the wizard instead of
        /// appending, e.g. three calls on a three-step wizard still leave three entries.
        /// </summary>
        public void UpdateData()
        {
            (_data as StepsWebObject).Steps.Clear();
            StepWebObject wo;
            foreach (Wizards.Step s in _wizard.Steps)
            {
                wo = new StepWebObject()
                {
                    Name = s.Caption,
                    Description = s.Description,
                    Current = (object)s == (object)_wizard.CurrentStep,
                    Enabled = s.Enabled,
                };
                (_data as StepsWebObject).Steps.Add(wo);
            }
        }
    }
    #endregion
}
