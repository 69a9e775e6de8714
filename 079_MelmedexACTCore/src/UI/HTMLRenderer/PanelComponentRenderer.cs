/*
 * Renders a panel that hosts child renderers, builds them from a layout definition and passes
 * lifecycle calls down to them. Children live in two places. A concurrent name map is filled
 * through RegisterComponent and serves lookups, removal and the calls passed down. The panel web
 * object's Components list holds what gets sent to the client. When a child is added while a
 * refresh is needed, a flag is set that WillSendChildren reports until OnAfterRefresh clears it.
 * Dialogs are created as independent children whose own single-child layout is built here.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core.XmlDataModel.UI;
using System.Reflection;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.UI.Panels;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("panelComponent", true)]
    public class PanelComponentRenderer : ComponentRenderer, IPanelComponent
    {
        bool _componentListChange; // true if a component is added to the web object.
        /// <summary>
        /// Keyed by renderer name. AddComponentToWebObject does not write here, so name lookups see
        /// only children passed to RegisterComponent.
        /// </summary>
        ConcurrentDictionary<String, ComponentRenderer> _components = new ConcurrentDictionary<string, ComponentRenderer>();

        public PanelComponentRenderer(UIContainer container, PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // A "layout" attribute on the data model replaces the inherited layout definition. If
            // no definition has that name, the panel keeps the layout the base constructor
            // received.
            if(DataModel.Attributes != null && DataModel.Attributes.Values.ContainsKey("layout"))
            {
                string layoutName = DataModel.Attributes.Values["layout"];
                LayoutDefinition newLayoutDefinition = UIFactories.GetLayoutDefinitionByName(layoutName);
                if (newLayoutDefinition != null)
                    SetLayout(newLayoutDefinition);
            }
        }
        
        /// <summary>
        /// Adds only the child's web object; the flag is set just when NeedToCallRefreshToBeRefresh
        /// says a refresh is pending.
        /// </summary>
        void AddComponentToWebObject(ComponentRenderer comp)
        {
            (_data as PanelComponentWebObject).Components.Add(comp.ComponentWebObject);
            if (NeedToCallRefreshToBeRefresh())
                _componentListChange = true;
        }

        public override bool WillSendChildren()
        {
            // Children go out whenever this component itself will be sent, and otherwise only if
            // the child list changed since the last refresh.
            if (ComponentWillBeSend())
                return true;

            return _componentListChange;
        }

        /// <summary>
        /// Clears the change flag, then lets each registered child finish its own refresh, down
        /// through nested panels.
        /// </summary>
        public override void OnAfterRefresh()
        {
            base.OnAfterRefresh();
            _componentListChange = false;
            foreach (KeyValuePair<String, ComponentRenderer> pair in _components)
                pair.Value.OnAfterRefresh();
        }

        protected override DataWebObject InternalCreateData()
        {
            return new PanelComponentWebObject(_componentWebObject.Name);
        }

        public void SetLayout(Layout layout)
        {
            SetLayout(new LayoutDefinition() { Layout = layout });
        }

        /// <summary>
        /// Both collections are emptied first, so children of an earlier layout are dropped. A
        /// definition whose Layout is null leaves the panel empty and keeps the previous Layout
        /// name and LayoutObject.
        /// </summary>
        public void SetLayout(LayoutDefinition layoutDefinition)
        {
            ((PanelComponentWebObject)_data).Components.Clear();
            _components.Clear();

            if (layoutDefinition.Layout == null)
                return;

            Layout layout = layoutDefinition.Layout as Layout;

            // Properties marked with UILayoutComponentAttribute become extra components appended
            // to a local copy of the layout's list, and each created renderer is written back into its
            // property below. If two properties share an attribute name, the later one wins in
            // this map.
            List<XmlDataModel.UI.Component> allComponents = new List<XmlDataModel.UI.Component>(layout.Components);
            // Maps an attribute name to the property that receives the renderer created for it.
            Dictionary<string, PropertyInfo> layoutComponents = new Dictionary<string, PropertyInfo>();
            IEnumerable<PropertyInfo> propertyComponents = layout.GetType().GetProperties();
            foreach (PropertyInfo propInfo in propertyComponents)
            {
                UILayoutComponentAttribute attribute = propInfo.GetSingleAttribute<UILayoutComponentAttribute>();
                if (attribute != null)
                {
                    allComponents.Add(
                        new XmlDataModel.UI.Component()
                        {
                            Name = attribute.Name,
                            Visible = attribute.Visible,
                            LeftAttachment = attribute.LeftAttachment,
                            LeftOffset = attribute.LeftOffset,
                            TopAttachment = attribute.TopAttachment,
                            TopOffset = attribute.TopOffset,
                            RightAttachment = attribute.RightAttachment,
                            RightOffset = attribute.RightOffset,
                            BottomAttachment = attribute.BottomAttachment,
                            BottomOffset = attribute.BottomOffset,
                            HeightType = attribute.HeightType,
                            HeightValue = attribute.HeightValue,
                            MaxHeight = attribute.MaxHeight,
                            MinHeight = attribute.MinHeight,
                            WidthType = attribute.WidthType,
                            WidthValue = attribute.WidthValue,
                            MaxWidth = attribute.MaxWidth,
                            MinWidth = attribute.MinWidth,
                            ComponentFullType = propInfo.PropertyType
                        }
                    );
                    layoutComponents[attribute.Name] = propInfo;
                }
            }

            
            // Iterates the local component list, which includes the attribute-built entries
            // added above.
            foreach (XmlDataModel.UI.Component comp in allComponents)
            {
                // For each entry the renderer is created with this panel as parent, its web object
                // is attached, and then it is initialized.
                ComponentRenderer compRend = (_container.Renderer as UIRenderer).CreateComponentRenderer(_container, this,
                    layoutDefinition, comp);
                AddComponentToWebObject(compRend);
                compRend.Initialize();
                // Matches by component name, so a layout-list entry with the same name as an
                // attributed property also gets written into that property.
                if (layoutComponents.ContainsKey(comp.Name))
                {
                    layoutComponents[comp.Name].SetValue(layout, compRend);
                }
            }

            {
                string name = layoutDefinition.Layout.Name;
                // An unnamed layout is recorded under its runtime type name, as happens with the
                // blank Layout objects built for dialogs below.
                if (string.IsNullOrEmpty(name))
                    name = layout.GetType().ToString();
                Layout = name;
                LayoutObject = layout;
            }
        }

        /// <summary>
        /// If no definition has this name, the null lookup result is passed straight on to
        /// SetLayout.
        /// </summary>
        public void SetLayout(string layoutName)
        {
            SetLayout(UIFactories.GetLayoutDefinitionByName(layoutName));
        }

        public string Layout
        {
            get; private set;
        }

        public Layout LayoutObject
        {
            get; private set;
        }

        IComponentRenderer IPanel.GetComponent(string name)
        {
            return GetComponent(name);
        }

        /// <summary>
        /// Resolves each name on the panel reached so far. For path ["a","b"], "a" is looked up
        /// here and "b" in the panel found under "a". An empty path returns this panel. A missing
        /// name in the middle gives null, which is not an IPanel, so the next step throws. A
        /// missing last name returns null.
        /// </summary>
        public IComponentRenderer GetComponent(IEnumerable<String> path)
        {
            IComponentRenderer current = this;

            foreach (string elem in path)
            {
                if(current is IPanel)
                {
                    current = (current as IPanel).GetComponent(elem);
                }
                else
                {
                    throw new Exception("Can't find the component.");
                }
            }
            
            return current;
        }

        public void RegisterComponent(ComponentRenderer componentRenderer)
        {
            // Registering a second renderer under an existing name replaces the first.
            _components.AddOrUpdate(componentRenderer.Name, componentRenderer, (k, v) => { return componentRenderer; } );
        }

        public ComponentRenderer GetComponent(string name)
        {
            ComponentRenderer compRend;
            // Returns null when the name is not registered.
            _components.TryGetValue(name, out compRend);
            return compRend;
        }

        public T GetComponent<T>(string name) where T : ComponentRenderer
        {
            // A null result passes through the cast; a renderer of another type throws
            // InvalidCastException.
            return (T)(object)GetComponent(name);
        }

        public IDictionary<string, ComponentRenderer> GetComponents()
        {
            return _components;
        }

        public ComponentRenderer GetFirstOrDefaultComponent()
        {
            // On an empty panel the default pair gives null. The dialogs below call this when
            // their panel holds a single child.
            return _components.FirstOrDefault().Value;
        }

        public ComponentRenderer GetFirstComponentOfType(Type t)
        {
            // Compares exact runtime types, so subclasses of t are not matched.
            return _components.Values.FirstOrDefault(comp => comp.GetType() == t);
        }

        public T GetFirstComponentOfType<T>() where T : ComponentRenderer
        {
            return (T)(object)GetFirstComponentOfType(typeof(T));
        }

        public IEnumerable<ComponentRenderer> GetComponentsOfType(Type t)
        {
            return _components.Values.Where(comp => comp.GetType() == t);
        }

        public IEnumerable<ComponentRenderer> GetComponentsOfType(string typeName)
        {
            // Matches on the definition name, not on the CLR type.
            return _components.Values.Where(comp => comp.ComponentDefinition.Name == typeName);
        }

        public IEnumerable<T> GetComponentsOfType<T>()  where T : ComponentRenderer
        {
            // The filter above keeps only exact instances of T, so the Cast cannot fail.
            return GetComponentsOfType(typeof(T)).Cast<T>();
        }


        public ComponentRenderer AddIndependantComponent(Type componentType, string componentName, bool callInitialize = false)
        {
            Component component = new Component() { Name = componentName, ComponentFullType = componentType };
            return AddIndependantComponent(component, callInitialize);
        }
        public T AddIndependantComponent<T>(string componentName, bool callInitialize = false) where T : ComponentRenderer
        {
            return (T)(object)AddIndependantComponent(typeof(T), componentName, callInitialize);
        }

        public T AddIndependantComponent<T>(string componentType, string componentName, bool callInitialize = false) where T : ComponentRenderer
        {
            return (T)(object)AddIndependantComponent(componentType, componentName, callInitialize);
        }

        public ComponentRenderer AddIndependantComponent(string componentType, string componentName, bool callInitialize = false)
        {
            Component component = new Component() { Name = componentName, ComponentType = componentType };
            return AddIndependantComponent(component, callInitialize);
        }

        /// <summary>
        /// The renderer gets this panel as parent and no layout definition. It is not initialized
        /// unless callInitialize is true.
        /// </summary>
        public ComponentRenderer AddIndependantComponent(XmlDataModel.UI.Component component, bool callInitialize = false)
        {
            ComponentRenderer newComp = ((UIRenderer)_container.Renderer).CreateComponentRenderer(_container, this,
                null, component);
            AddComponentToWebObject(newComp);
            if (callInitialize)
                newComp.Initialize();
            return newComp;
        }

        /// <summary>
        /// Removes only the web object entry; any registration under the renderer's name stays.
        /// </summary>
        public void RemoveIndependantComponent(ComponentRenderer component)
        {
            ((PanelComponentWebObject)_data).Components.Remove(component.ComponentWebObject);
        }

        public void RemoveComponent(string componentName)
        {
            ComponentRenderer comp;
            // An unknown name is a no-op; a found one is removed from both collections.
            var isRemove = _components.TryRemove(componentName, out comp);
            if (isRemove)
            {
                ((PanelComponentWebObject)_data).Components.Remove(comp.ComponentWebObject);
            }
        }

        public void RemoveComponent(ComponentRenderer component )
        {
            ComponentRenderer comp;
            // Returns early when the name is registered with a null value, so RemoveComponent
            // never reads a web object from null. Removal is by name, so whatever renderer is
            // registered under that name is removed.
            if (_components.TryGetValue(component.Name, out comp) && comp == null)
                return;

            RemoveComponent(component.Name);
        }

        public DialogComponentRenderer CreateDialog(string dialogCompName, string caption, int width, int height)
        {
            // The dialog is created as an independent child of type "dialogComponent" and is not
            // initialized here.
            DialogComponentRenderer dialog = (DialogComponentRenderer)AddIndependantComponent("dialogComponent", dialogCompName);
            dialog.SetDatas(caption, width, height);
            return dialog;
        }

        public IDialogComponent CreateDialog(string dialogCompName, string componentType, string componentName, string caption, int width, int height, int margin = 0)
        {
            DialogComponentRenderer dialog = CreateDialog(dialogCompName, caption, width, height);
            LayoutDefinition layoutDefinition = new LayoutDefinition() { Layout = new Layout() };
            // A single child that fills the whole dialog, inset by margin on all four sides.
            Component component = new XmlDataModel.UI.Component()
            {
                Name = componentName,
                TopOffset = margin,
                BottomOffset = margin,
                LeftOffset = margin,
                RightOffset = margin,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = componentType
            };
            layoutDefinition.Layout.Components = new List<Component>() { component };
            dialog.SetLayout(layoutDefinition);
            return dialog;
        }

        /// <summary>
        /// With a layout name the child is a panel that references that layout; otherwise it is a
        /// plain component. The name is prefixed, so "settings" gives "__dialogComp__settings".
        /// </summary>
        private Component CreateDialogComponent(string dialogCompName, string layoutName, int margin)
        {
            XmlDataModel.UI.Component component;
            if (layoutName == null)
                component = new XmlDataModel.UI.Component();
            else
                component = new PanelComponent() { RefLayout = layoutName };
            component.Name = "__dialogComp__" + dialogCompName;
            component.TopOffset = margin;
            component.BottomOffset = margin;
            component.LeftOffset = margin;
            component.RightOffset = margin;
            component.WidthType = ComponentLengthType.Percentage;
            component.WidthValue = 100;
            component.HeightType = ComponentLengthType.Percentage;
            component.HeightValue = 100;
            return component;
        }

        public DialogComponentRenderer CreateDialog<T>(string dialogCompName, string caption, int width, int height, out T createdComp, int margin = 0, string layoutName = null) where T : ComponentRenderer
        {
            DialogComponentRenderer dialog = CreateDialog(dialogCompName, caption, width, height);
            LayoutDefinition layoutDefinition = new LayoutDefinition() { Layout = new Layout() };
            Component component = CreateDialogComponent(dialogCompName, layoutName, margin);
            // The child's type is taken from T, so the cast of the first component back to T below
            // matches.
            component.ComponentFullType = typeof(T);
            layoutDefinition.Layout.Components = new List<Component>() { component };
            dialog.SetLayout(layoutDefinition);
            createdComp = (T)(dialog.GetFirstOrDefaultComponent());
            return dialog;
        }

        public DialogComponentRenderer CreateDialog<T>(string dialogCompName, string componentName, string caption, int width, int height, out T createdComp, int margin = 0, string layoutName = null) where T : ComponentRenderer
        {
            DialogComponentRenderer dialog = CreateDialog(dialogCompName, caption, width, height);
            LayoutDefinition layoutDefinition = new LayoutDefinition() { Layout = new Layout() };
            Component component = CreateDialogComponent(dialogCompName, layoutName, margin);
            // Despite its name, componentName sets the child's type. The child's name still comes
            // from CreateDialogComponent, and T only sets the cast of the returned child.
            component.ComponentType = componentName;
            layoutDefinition.Layout.Components = new List<Component>() { component };
            dialog.SetLayout(layoutDefinition);
            createdComp = (T)(dialog.GetFirstOrDefaultComponent());
            return dialog;
        }

        public DialogComponentRenderer CreateDialog<T>(string dialogCompName, string caption, int width, int height, int margin = 0, string layoutName = null) where T : ComponentRenderer
        {
            T compRend;
            // Discards the created child and keeps only the dialog.
            return CreateDialog<T>(dialogCompName, caption, width, height, out compRend, margin, layoutName);
        }

        public DialogComponentRenderer CreateDialog(string dialogCompName, string componentName, string caption, int width, int height, int margin = 0, string layoutName = null)
        {
            ComponentRenderer compRend;
            // Uses ComponentRenderer as T, so the cast of the created child always holds.
            return CreateDialog<ComponentRenderer>(dialogCompName, componentName, caption, width, height, out compRend, margin, layoutName);
        }

        public void DestroyDialog(DialogComponentRenderer dialog)
        {
            // Destroying a dialog only detaches its web object from this panel.
            RemoveIndependantComponent(dialog);
        }

        public OkCancelDialog CreateOKCancelDialog(string name, string caption, int width = 300, int height = -1)
        {
            return new OkCancelDialog(this, name, caption, width, height);
        }

        public override void SetIgnoreRefresh(bool ignore)
        {
            // This component is updated first and then each registered child, which passes the
            // setting down through nested panels.
            base.SetIgnoreRefresh(ignore);
            foreach (ComponentRenderer component in _components.Values)
                component.SetIgnoreRefresh(ignore);
        }

        public override void SuspendRefresh()
        {
            base.SuspendRefresh();
            foreach (var comp in _components.Values)
                comp.SuspendRefresh();
        }
        public override void AllowRefresh()
        {
            // Children are resumed before this panel, the reverse of SuspendRefresh, so they are
            // already resumed when the panel itself resumes.
            foreach (var comp in _components.Values)
                comp.AllowRefresh();
            base.AllowRefresh();
        }
 
        public override void ShowGroup(string groupName)
        {
            // Applied to this component and then to each child, so nested panels pass the group on
            // to their own children.
            base.ShowGroup(groupName);
            foreach (var comp in _components.Values)
                comp.ShowGroup(groupName);
        }

        public override void HideGroup(string groupName)
        {
            base.HideGroup(groupName);
            foreach (var comp in _components.Values)
                comp.HideGroup(groupName);
        }

        public override void OnPrepareShow()
        {
            // Runs the base step first, then each child's, down through nested panels;
            // OnPrepareHide uses the same order.
            base.OnPrepareShow();
            foreach (var comp in _components)
                comp.Value.OnPrepareShow();
        }
        public override void OnPrepareHide()
        {
            base.OnPrepareHide();
            foreach (var comp in _components)
                comp.Value.OnPrepareHide();
        }

    }
}
