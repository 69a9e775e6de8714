using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Component = Melmedex.ACT.Core.XmlDataModel.UI.Component;
using System.Linq;

namespace Melmedex.ACT.Core.UI.UIPanels
{
    [UIComponent("tabsComponent", false)]
    public class TabsComponent : PanelComponentRenderer
    {
        /// <summary>
        /// All filters for this type of component.
        /// </summary>
        public static new IFilter FiltersAll = new Filter("tabsComponent", Filter.Prefix.Class, Filter.Hierarchy.Children);

        #region Fields

        /// <summary>
        /// A dictionnary to map each tab name with tab component.
        /// </summary>
        private readonly Dictionary<string, TabComponent> _tabs;
        /// <summary>
        /// The current tab name.
        /// </summary>
        private string _currentTabName;
        /// <summary>
        /// The buttons component. Manage the current state of a tab.
        /// </summary>
        private ComponentListComponentRenderer _buttons;
        /// <summary>
        /// The empty component used to create tab.
        /// That way, every tab will have this component type after the emptyComponent.
        /// </summary>
        private ComponentRenderer _noComponent;
        /// <summary>
        /// The ID used to create tab component without name.
        /// It is incremented for every tabs created/added.
        /// </summary>
        private int _tabNextId;
        private string _disabledColor;
        private string _usedColor;
        private bool _disable;

        #endregion

        #region Nested classes
        /// <summary>
        /// A class to keep the button and component from the same tab.
        /// </summary>
        private class TabComponent
        {
            public ButtonComponentRenderer Button { get; private set; }
            public ComponentRenderer Component { get; private set; }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="button">Button of the tab.</param>
            /// <param name="component">Component of the tab.</param>
            public TabComponent(ButtonComponentRenderer button, ComponentRenderer component)
            {
                Button = button;
                Component = component;
            }
        }
        #endregion

        #region Constructor
        public TabsComponent(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
            XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            _tabs = new Dictionary<string, TabComponent>();
            _currentTabName = null;
            // The layout must provide the "panels" placeholder, because Initialize reads it and
            // every AddTab copies it.
            SetLayout("DefaultTabsLayout");
        }

        public override void Initialize()
        {
            base.Initialize();
            // Falls back to the first list component when the layout has none named "buttons";
            // AddTab fails if neither exists.
            _buttons = GetComponent<ComponentListComponentRenderer>("buttons") ?? GetFirstComponentOfType<ComponentListComponentRenderer>();
            _noComponent = GetComponent("panels");
            // The placeholder is kept at the lowest stacking level so tab pages drawn over it stay
            // visible.
            _noComponent.AddCSSProperty("z-index", "0");
        }

        #endregion

        #region Add Tab
        /// <summary>
        /// Create a component with his type and add it on a new tab.
        /// </summary>
        /// <typeparam name="T">Type of component.</typeparam>
        /// <param name="tabName">Name of the new tab.</param>
        /// <param name="margin">Margin to add component on the tab.</param>
        /// <param name="callInitialize">Indicate if the component need to be initialized. By default, is <code>true</code></param>
        /// <returns>The created component.</returns>
        public T AddTab<T>(string tabName, int margin = 0, bool callInitialize = true) where T : ComponentRenderer
        {
            return (T) AddTab(tabName, typeof (T), margin, callInitialize);
        }

        /// <summary>
        /// Create a component with his type and add it on a new tab
        /// </summary>
        /// <param name="tabName">Name the new tab.</param>
        /// <param name="componentType">Type of component.</param>
        /// <param name="margin">Margin to add component on the tab.</param>
        /// <param name="callInitialize">Indicate if the component need to be initialize. By default, is <code>true</code></param>
        /// <returns>The created component.</returns>
        public ComponentRenderer AddTab(string tabName, Type componentType, int margin = 0, bool callInitialize = true)
        {
            // The definition is copied from the "panels" placeholder so each tab page inherits its
            // layout and attachments; only the type and name change.
            XmlDataModel.UI.Component componentDefinition = (XmlDataModel.UI.Component) _noComponent.DataModel.Copy();
            componentDefinition.ComponentFullType = componentType;
            // Cleared so the full type set above decides which component is built rather than a
            // type name left over from the placeholder.
            componentDefinition.ComponentType = null;
            return AddTab(tabName, componentDefinition, margin, callInitialize);
        }

        /// <summary>
        /// Create a component with his type and add it on a new tab.
        /// </summary>
        /// <typeparam name="T">Type of component.</typeparam>
        /// <param name="tabName">Name of the new tab.</param>
        /// <param name="margin">Margin to add component on the tab.</param>
        /// <param name="callInitialize">Indicate if the component need to be initialized. By default, is <code>true</code></param>
        /// <returns>The created component.</returns>
        public T AddTab<T>(string tabName, string componentType, int margin = 0, bool callInitialize = true) where T : ComponentRenderer
        {
            return (T)AddTab(tabName, componentType, margin, callInitialize);
        }

        /// <summary>
        /// Create a component with his type and add it on a new tab
        /// </summary>
        /// <param name="tabName">Name the new tab.</param>
        /// <param name="componentType">Type of component.</param>
        /// <param name="margin">Margin to add component on the tab.</param>
        /// <param name="callInitialize">Indicate if the component need to be initialize. By default, is <code>true</code></param>
        /// <returns>The created component.</returns>
        public ComponentRenderer AddTab(string tabName, string componentType, int margin = 0, bool callInitialize = true)
        {
            XmlDataModel.UI.Component componentDefinition = (XmlDataModel.UI.Component)_noComponent.DataModel.Copy();
            componentDefinition.ComponentType = componentType;
            return AddTab(tabName, componentDefinition, margin, callInitialize);
        }

        /// <summary>
        /// Create a tab
        /// </summary>
        /// <param name="tabName">Name the new tab.</param>
        /// <param name="componentDefinition">Data model of component to create.</param>
        /// <param name="margin">Margin to add component on the tab.</param>
        /// <param name="callInitialize">Indicate if the component need to be initialize. By default, is <code>true</code></param>
        /// <returns>A tab with a button and page create with given data model</returns>
        private ComponentRenderer AddTab(string tabName, Component componentDefinition, int margin = 0, bool callInitialize = true)
        {
            // Ids only grow (reset only by Clear), so button and component names stay unique even
            // after tabs are removed or renamed; the tab name itself is not used in them.
            int id = _tabNextId++;
            string buttonName = Name + "_button_" + id;
            string componentName = Name + "_comp_" + id;
            ButtonComponentRenderer button = _buttons.AddComponent<ButtonComponentRenderer>(buttonName);
            button.SetBasicDatas(tabName, null, null);
            button.BackgroundColor = DisabledColor;
            button.UsedBackgroundColor = UsedColor;
            componentDefinition.Name = componentName;
            // Every tab page starts hidden; only ShowTab makes one visible.
            componentDefinition.Visible = false;
            ComponentRenderer component = AddIndependantComponent(componentDefinition, callInitialize);
            // Dictionary.Add throws on a duplicate tab name, but only after the button and
            // component were already added, so callers must keep tab names unique.
            _tabs.Add(tabName, new TabComponent(button, component));
            // The button carries the tab name so OnButtonClick can find its tab; ChangeTabName
            // updates this tag together with the dictionary key.
            button.Tag = tabName;
            button.ButtonClicked += OnButtonClick;
            // The first tab added becomes the shown one; later tabs stay hidden until selected.
            if (_currentTabName == null)
            {
                ShowTab(tabName);
            }
            _buttons.Refresh();
            Refresh();
            return component;
        }

        #endregion

        #region Remove Tab
        /// <summary>
        /// Remove a tab.
        /// </summary>
        /// <param name="tabName">Name of the tab to remove.</param>
        public void RemoveTab(string tabName)
        {
            TabComponent tab = _tabs[tabName];
            _buttons.RemoveComponentByName(tab.Button.Name);
            RemoveComponent(tab.Component.Name);
            _buttons.Refresh();
            Refresh();
            // The entry is removed before choosing the next tab so the removed tab cannot be
            // picked again.
            _tabs.Remove(tabName);
            if (tabName == _currentTabName)
            {
                // Reset first so ShowTab does not look up and hide the tab that was just removed;
                // it would throw KeyNotFoundException.
                _currentTabName = null;
                // The next tab is the first in dictionary enumeration order, which is not
                // guaranteed to be the order tabs were added, and it may be a disabled tab.
                string currentTab = _tabs.Count == 0 ? null : _tabs.First().Key;
                ShowTab(currentTab);
            }
        }

        /// <summary>
        /// Remove all tabs.
        /// </summary>
        public void Clear()
        {
            foreach (var tab in _tabs.Values)
            {
                _buttons.RemoveComponentByName(tab.Button.Name);
                RemoveComponent(tab.Component.Name);
            }
            _buttons.Refresh();
            Refresh();
            _tabs.Clear();
            // Restarting ids is only possible here because every component that used the old names
            // has just been removed.
            _tabNextId = 0;
            _currentTabName = null;
            // With the current name already null this call returns at once; no tab is hidden or
            // shown.
            ShowTab(null);
        }

        #endregion

        #region Manage showing tab
        /// <summary>
        /// Called when tab button clicked.
        /// </summary>
        /// <param name="sender">Componant Button clicked</param>
        /// <param name="e">Not used</param>
        private void OnButtonClick(IComponentRenderer sender, ButtonClickedEventArgs e)
        {
            ButtonComponentRenderer button = (ButtonComponentRenderer)sender;
            string tabName = (string)button.Tag;
            ShowTab(tabName);
        }

        /// <summary>
        /// Called when the tab will be shown.
        /// </summary>
        public event EventHandler<ShowTabEventArgs> OnBeforeShow;
        /// <summary>
        /// Called when the tab has been shown.
        /// </summary>
        public event EventHandler<ShowTabEventArgs> OnAfterShow;

        /// <summary>
        /// Show a tab.
        /// </summary>
        /// <param name="tabName">Name of the tab to show.</param>
        public void ShowTab(string tabName)
        {
            // Showing the already shown tab does nothing and raises no events; passing null while
            // nothing is shown also stops here.
            if (_currentTabName == tabName) return;

            string oldTab = _currentTabName;
            if (oldTab != null)
            {
                // Throws KeyNotFoundException if the current tab has been removed from the
                // dictionary without resetting _currentTabName, which is why callers clear it
                // first.
                TabComponent oldTabComponent = _tabs[oldTab];
                oldTabComponent.Button.Used = false;
                oldTabComponent.Component.Hide();
            }
            // A null name only hides the current tab and leaves _currentTabName unchanged; callers
            // reset it themselves.
            if (tabName == null) return;

            // An unknown tab name throws KeyNotFoundException after the old tab has already been
            // hidden.
            TabComponent tab = _tabs[tabName];
            // OnBeforeShow runs before _currentTabName changes, so handlers calling
            // GetCurrentTabName still see the previous tab.
            OnBeforeShow?.Invoke(this, new ShowTabEventArgs(tabName, tab.Component));
            tab.Button.Used = true;
            _currentTabName = tabName;
            tab.Component.Show();
            OnAfterShow?.Invoke(this, new ShowTabEventArgs(tabName, tab.Component));
        }

        /// <summary>
        /// Enable a tab to be show it, and enable the button if necessary.
        /// </summary>
        /// <param name="tabName">Name of the tab to enable.</param>
        public void EnableTab(string tabName)
        {
            TabComponent tab = _tabs[tabName];
            tab.Button.Disabled = false;
        }

        /// <summary>
        /// Disable a tab to prevent it to be shown, and disable the button if necessary.
        /// It also change the shown tab.
        /// </summary>
        /// <param name="tabName">Name of the tab to disable.</param>
        public void DisableTab(string tabName)
        {
            TabComponent tab = _tabs[tabName];
            tab.Button.Disabled = true;
            if (tabName == _currentTabName)
            {
                // The tab is hidden here and _currentTabName cleared, so the ShowTab call below
                // does not hide it again.
                tab.Button.Used = false;
                _tabs[_currentTabName].Component.Hide();
                _currentTabName = null;
                // With only this tab left nothing is shown. Otherwise the first other tab is
                // picked, which may itself be disabled; two tabs give the other one.
                string currentTab = _tabs.Count == 1 ? null : _tabs.First(t => t.Key != tabName).Key;
                ShowTab(currentTab);
            }
        }
        #endregion

        #region Get Informations
        /// <summary>
        /// Get the current tab name or <code>null</code> if no tab shown.
        /// </summary>
        /// <returns>The current tab name.</returns>
        public string GetCurrentTabName()
        {
            return _currentTabName;
        }

        /// <summary>
        /// Get the current tab component or <code>null</code> if no tab is shown.
        /// </summary>
        /// <returns>The current tab component.</returns>
        public ComponentRenderer GetCurrentTab()
        {
            return _currentTabName == null ? null : _tabs[_currentTabName].Component;
        }

        /// <summary>
        /// Get a tab component.
        /// </summary>
        /// <param name="tabName">Name of the tab to retrieve.</param>
        /// <returns>The tab component with tabName name or <code>null</code> if tab is not exists.</returns>
        public ComponentRenderer GetTab(string tabName)
        {
            if (!_tabs.ContainsKey(tabName))
            {
                return null;
            }
            return _tabs[tabName].Component;
        }

        /// <summary>
        /// Get the button of a tab.
        /// </summary>
        /// <param name="tabName">Name of the tab to retrieve.</param>
        /// <returns>The button tab with tabName name or <code>null</code> if tab is not exists.</returns>
        public ButtonComponentRenderer GetButtonTab(string tabName)
        {
            if (!_tabs.ContainsKey(tabName))
            {
                return null;
            }
            return _tabs[tabName].Button;
        }

        /// <summary>
        /// Change a tab name, and the associated button caption.
        /// </summary>
        /// <param name="oldName">Name of the tab to change.</param>
        /// <param name="newName">New name for the tab.</param>
        public void ChangeTabName(string oldName, string newName)
        {
            TabComponent tab = _tabs[oldName];
            tab.Button.Caption = newName;
            tab.Button.Tag = newName;
            // Removing and re-adding moves the tab to the end of dictionary enumeration, which
            // changes which tab RemoveTab and DisableTab pick next. Renaming to an existing name
            // throws after the caption and tag were already changed.
            _tabs.Remove(oldName);
            _tabs.Add(newName, tab);
            if (_currentTabName == oldName)
            {
                _currentTabName = newName;
            }
        }
        /// <summary>
        /// Returns all tabs.
        /// </summary>
        /// <returns>Set of tabs.</returns>
        public IEnumerable<ComponentRenderer> GetTabs()
        {
            return _tabs.Select(v => v.Value.Component);
        }

        /// <summary>
        /// Returns all tabs names.
        /// </summary>
        /// <returns>Set of tabs names.</returns>
        public IEnumerable<string> GetTabsNames()
        {
            return _tabs.Select(v => v.Key);
        }

        #endregion

        protected override void ChildNeedToShow(ComponentRenderer child)
        {
            base.ChildNeedToShow(child);
            // A child that is not a tab page gives the default pair, whose null Key skips the
            // switch; a tab page asking to be shown becomes the current tab.
            string tab = _tabs.FirstOrDefault(t => t.Value.Component == child).Key;
            if (tab != null)
            {
                ShowTab(tab);
            }
        }

        #region Colors
        /// <summary>
        /// Buttons of tabs added later take this color in AddTab, so setting it before adding tabs
        /// is enough.
        /// </summary>
        public string DisabledColor
        {
            get
            {
                return _disabledColor;
            }
            set
            {
                _disabledColor = value;
                foreach (ButtonComponentRenderer tabButton in _tabs.Values.Select(v => v.Button))
                {
                    tabButton.BackgroundColor = _disabledColor;
                }
                // Only the placeholder is refreshed, not the buttons list.
                _noComponent.Refresh();
            }
        }

        public string UsedColor
        {
            get
            {
                return _usedColor;
            }
            set
            {
                _usedColor = value;
                foreach (ButtonComponentRenderer tabButton in _tabs.Values.Select(v => v.Button))
                {
                    tabButton.UsedBackgroundColor = _usedColor;
                }
            }
        }
        #endregion

        /// <summary>
        /// Applies to the buttons existing now; tabs added later are not disabled by this flag.
        /// </summary>
        public bool Disabled
        {
            get { return _disable; }
            set
            {
                // Setting the same value again does not touch the buttons, so per-tab
                // EnableTab/DisableTab states are kept.
                if (value == _disable) return;
                _disable = value;
                foreach (ButtonComponentRenderer tabButton in _tabs.Values.Select(v => v.Button))
                {
                    tabButton.Disabled = value;
                }
            }
        }

        public ComponentListComponentRenderer GetButtonsComponent()
        {
            return _buttons;
        }

        public void SetButtonsAlignement(ComponentListAlignment alignment)
        {
            _buttons.Alignment = alignment;
        }
    }
}
