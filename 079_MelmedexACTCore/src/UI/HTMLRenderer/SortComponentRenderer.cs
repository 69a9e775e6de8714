/*
 * Drives a sort bar that reorders a component list: a select property lists named sort types, and
 * two toggle buttons pick ascending or descending order. Callers register comparisons with
 * AddSortType and attach the list with SetTargetList. Button clicks, a non-null type change, the
 * first AddSortType and SetTargetList all end in SortList, which looks up the selected entry and
 * hands direction, comparison and range to the list's Sort. Initialize must run before
 * AddSortType, Clear or SetTargetList, since it creates the dictionary and property they use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Core.UI.Style;

using Melmedex.Core.Locale;


namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  [UIComponent("sortComponent", false)]
  public class SortComponentRenderer : PanelComponentRenderer
  {    
    private class SortInfo
    {
      /// <summary>
      /// Start and Count bound the part of the list that is sorted; the default Count of -1 is
      /// passed to the target list's Sort unchanged.
      /// </summary>
      public int Start;
      public int Count = -1;
      public Comparison<ComponentRenderer> Comparison;
    }

    /// <summary>
    /// Null until SetTargetList and reset by Clear; SortList does nothing while it is null.
    /// </summary>
    private ComponentListComponentRenderer _targetList = null;

    /// <summary>
    /// Its Options are the registered sort names and its Value is the key SortList looks up in
    /// _sortFunctions.
    /// </summary>
    private LightProperty _typeSortProperty = null;
    private PropertiesComponentRenderer _propertiesComponent;
    
    public event EventHandler<SimPropertyValueChangedEventArgs> TypeSortChanged;
    
    private ButtonComponentRenderer _ascButton;
    private ButtonComponentRenderer _dscButton;

    /// <summary>
    /// Names must be unique, because Dictionary.Add throws on a duplicate key.
    /// </summary>
    private Dictionary<string, SortInfo> _sortFunctions;

    #region FILTERS

    public new static IFilter FiltersAll = new Filter("sortComponent", Filter.Prefix.Class, Filter.Hierarchy.Children);

    public static IFilter FiltersAscButton = new Filters(new[] { FiltersAll, new Filter("sortOrderASC", Filter.Prefix.Class, Filter.Hierarchy.Children), ButtonComponentRenderer.FiltersButtonDivOnly });
    public static IFilter FiltersDscButton = new Filters(new[] { FiltersAll, new Filter("sortOrderDSC", Filter.Prefix.Class, Filter.Hierarchy.Children), ButtonComponentRenderer.FiltersButtonDivOnly });
    #endregion
    public SortComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
      : base(container, parent, layoutDefinition, definition, component)
    {
      SetLayout(new SortLayout());
    }

    public override void Initialize()
    {
      base.Initialize();
      
      // The cast relies on the SortLayout set in the constructor.
      SortLayout layout = (SortLayout)LayoutObject;
      _sortFunctions = new Dictionary<string, SortInfo>();

      _propertiesComponent = layout.SortBy;
      _propertiesComponent.ControlsHeight = 32;

      _typeSortProperty = new LightProperty(null, null, null, true);
      _typeSortProperty.Mandatory = false;
      _typeSortProperty.Control = "select";
      _typeSortProperty.DefaultValue = _typeSortProperty.Options.FirstOrDefault();

      _typeSortProperty.Caption = Message.Format("Sort by:");

      _typeSortProperty.ValueChanged += TypeSortChange;
      _propertiesComponent.SetProperties(new ISimProperty[] { _typeSortProperty });

      _ascButton = layout.SortOrderASC;
      _ascButton.Caption = Message.Format("Ascending");
      _ascButton.Tooltip = "Change sort criteria to ascending order";

      _dscButton = layout.SortOrderDSC;
      _dscButton.Caption = Message.Format("Descending");
      _dscButton.Tooltip = "Change sort criteria to descending order";

      _propertiesComponent.AddCSSProperty("background-color", "transparent");

      ButtonComponentRenderer[] buttons = new[]{ _ascButton, _dscButton };
      foreach(ButtonComponentRenderer button in buttons)
      {
        button.UsedBackgroundColor = "#E0E0E0";
        button.BackgroundColor = "#FFFFFF";
        button.SetSize(125, 30);
      }

      _ascButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => OnAscClick();
      _dscButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => OnDscClick();

      // SortList reads only the ascending button's Used flag, so this makes ascending the starting
      // direction.
      _ascButton.Used = true;
    }

    private void SortList()
    {
      // Sorting waits until both a target list and a selected type exist.
      if (_targetList == null || _typeSortProperty.Value == null)
        return;
      
      // Value must be a name registered through AddSortType, or the lookup throws.
      var sortInfo = _sortFunctions[(string)_typeSortProperty.Value];

      // After OnDscClick, for example, the list gets false with the same comparison and range.
      _targetList.Sort(_ascButton.Used, sortInfo.Comparison, sortInfo.Start, sortInfo.Count, true);      
    }

    private void OnAscClick()
    {
      // Both flags are set so that only one button shows as used before the list is re-sorted.
      _ascButton.Used = true;
      _dscButton.Used = false;
      SortList();
    }

    private void OnDscClick()
    {
      _ascButton.Used = false;
      _dscButton.Used = true;
      SortList();
    }

    private void TypeSortChange(object sender, SimPropertyValueChangedEventArgs e)
    {
      // Clearing the selection neither notifies listeners nor re-sorts.
      if (e.NewValue == null)
        return;

      // Outside listeners hear of the change before the list is re-sorted.
      if (TypeSortChanged != null)
        TypeSortChanged(this, e);
      SortList();
    }

    public void AddSortType(string name, Comparison<ComponentRenderer> comparison, int start = 0, int count = -1)
    {
      // The entry is stored before Value is set below, so the SortList lookup can find it.
      _sortFunctions.Add(name, new SortInfo() { Comparison = comparison, Start = start, Count = count });

      // Only the first name added becomes the selected type and sorts at once; later names are
      // only appended as options.
      if (!_typeSortProperty.Options.Any())
      {
        _typeSortProperty.Value = name;
        SortList();
      }

      _typeSortProperty.Options.Add(name);
      // UpdateData followed by Refresh pushes the changed option list to the rendered select.
      _propertiesComponent.UpdateData();
      _propertiesComponent.Refresh();
    }

    /// <summary>
    /// Leaves the control empty without sorting; AddSortType and SetTargetList must be called again
    /// before sorting resumes.
    /// </summary>
    public void Clear()
    {
      _sortFunctions.Clear();
      _targetList = null;

      _typeSortProperty.Options.Clear();
      _typeSortProperty.Value = null;

      _propertiesComponent.UpdateData();
      _propertiesComponent.Refresh();
    }

    public void SetTargetList(ComponentListComponentRenderer list)
    {
      // The new list is sorted at once with the current type and direction, if a type is selected.
      _targetList = list;

      SortList();
    }
  }
}
