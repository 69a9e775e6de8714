/*
 * Renders a list of child components that is sent to the client as one ComponentListWebObject.
 * Children live in two places kept in step: a name-keyed dictionary of renderers for lookup, and
 * the ordered Datas list of their web objects that fixes display order. The plain AddComponent and
 * RemoveComponentByName paths change both and set a flag so the next refresh resends the children.
 * The QK paths change both and push one message at once. Sort stores a comparer that UpdateSort
 * applies to a range of Datas, and Refresh reapplies it while automatic sorting is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("componentListComponent", true)]
    public class ComponentListComponentRenderer : ComponentRenderer, IListComponent
    {

        /// <summary>
        /// Keyed by component Name, so names must be unique: Dictionary.Add throws
        /// ArgumentException on a duplicate. Enumeration order here is not the display order; Datas
        /// holds that.
        /// </summary>
        private Dictionary<String, ComponentRenderer> _components;
        /// <summary>
        /// Set after a list change so WillSendChildren returns true; OnAfterRefresh clears it once
        /// the refresh has gone out.
        /// </summary>
        private Boolean _listChange;

        /// <summary>
        /// Adapts a Comparison delegate to a Comparer, because List.Sort with an index and count
        /// only accepts an IComparer.
        /// </summary>
        private sealed class ComparerFromComparison : Comparer<ComponentWebObject>
        {
            private readonly Comparison<ComponentWebObject> _comparison;

            public ComparerFromComparison(Comparison<ComponentWebObject> comp)
            {
                _comparison = comp;
            }

            public override int Compare(ComponentWebObject x, ComponentWebObject y)
            {
                return _comparison(x, y);
            }
        }

        /// <summary>
        /// Sort state stored by Sort; a null comparer makes UpdateSort do nothing, and
        /// _automaticSort makes Refresh re-sort first.
        /// </summary>
        private ComparerFromComparison _sortComparer;
        private int _sortStartIndex;
        private int _sortCount;
        private bool _automaticSort;

        public ComponentListComponentRenderer(UIContainer container, PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            _components = new Dictionary<String, ComponentRenderer>();
        }

        protected override DataWebObject InternalCreateData()
        {
            return new ComponentListWebObject(_componentWebObject.Name);
        }

        public ComponentListAlignment Alignment
        {
            get { return ((ComponentListWebObject)_data).Alignment; }
            set { ((ComponentListWebObject)_data).Alignment = value; }
        }

        public int MaxColumnCount
        {
            get { return ((ComponentListWebObject)_data).MaxColumnCount; }
            set { ((ComponentListWebObject)_data).MaxColumnCount = value; }
        }

        /// <summary>
        /// The width type defaults to percentage, so SetWidth(50) means 50 percent.
        /// </summary>
        public void SetWidth(float value, ComponentLengthType type = ComponentLengthType.Percentage)
        {
            var data = (ComponentListWebObject)_data;
            data.WidthValue = value;
            data.WidthType = type;
        }

        public void SetMargin(Int32 top)
        {
            var data = (ComponentListWebObject)_data;
            data.TopMargin = top;
        }

        /// <summary>
        /// Inserts this list's Name just before the last entry of the child's web object path, e.g.
        /// [panel, button] becomes [panel, list, button]. The path must hold at least one entry. It
        /// returns early when the component's Path already contains Name; the private adders call
        /// it again after AddComponent or QKAddComponent has already called it through
        /// InitAddNewComp.
        /// </summary>
        private void SetComponentPath(ComponentRenderer component)
        {
            if (component.Path.Contains(Name))
                return;

            var compPath = component.ComponentWebObject.Path;
            var lastCompNameInPath = compPath[compPath.Count - 1];
            compPath[compPath.Count - 1] = Name;
            compPath.Add(lastCompNameInPath);
        }

        public int ComponentCount
        {
            get { return _components.Count; }
        }

        /// <summary>
        /// Children are resent either when the real parent sends its own components or when this
        /// list changed since the last refresh.
        /// </summary>
        public override bool WillSendChildren()
        {
            return RealParent.ComponentWillBeSend() || _listChange;
        }

        #region AddComponent

        /// <summary>
        /// A negative index appends; any other index inserts at that position, and List.Insert
        /// throws if it is greater than the current count. The child is initialized before the name
        /// is registered, so a duplicate name throws after InitAddNewComp has run and before Datas
        /// is touched.
        /// </summary>
        public void AddComponent(IComponentRenderer component, int index=-1)
        {
            InitAddNewComp(component);
            var rend = (ComponentRenderer)component;
            var data = (ComponentListWebObject)_data;

            _components.Add(rend.Name, rend);
            if (index < 0)
                data.Datas.Add(rend.ComponentWebObject);
            else
                data.Datas.Insert(index, rend.ComponentWebObject);

            // When NeedToCallRefreshToBeRefresh returns true, the change is flagged so the next
            // refresh sends the children.
            if (NeedToCallRefreshToBeRefresh())
                _listChange = true;
        }

        /// <summary>
        /// RealParent becomes this list, while the parent passed at creation by the private adders
        /// is this list's own Parent.
        /// </summary>
        private void InitAddNewComp(IComponentRenderer component)
        {
            var rend = (ComponentRenderer)component;
            SetComponentPath(rend);
            rend.Initialize();
            rend.RealParent = this;
        }

        #endregion

        #region QKAddComponent (QuickKit methods)
        /// <summary>
        /// Appends at the end only, and sends the new child's web object in a "QKAddComponent"
        /// message instead of flagging _listChange.
        /// </summary>
        public void QKAddComponent(IComponentRenderer component)
        {
            //Used by the quicKit to add a component and send only this component 

            InitAddNewComp(component);
            var rend = (ComponentRenderer)component;
            var data = (ComponentListWebObject)_data;

            _components.Add(rend.Name, rend);
            data.Datas.Add(rend.ComponentWebObject);
            SendMessage("QKAddComponent", rend.ComponentWebObject, true);
        }

        /// <summary>
        /// The width and height types are set to percentage; the type is given as a Type through
        /// ComponentFullType.
        /// </summary>
        public ComponentRenderer QKAddComponent(Type componentType, String componentName)
        {
            var component = new Component()
            {
                Name = componentName,
                ComponentFullType = componentType,
                WidthType = ComponentLengthType.Percentage,
                HeightType = ComponentLengthType.Percentage,
            };

            return QKAddComponent<ComponentRenderer>(component);
        }

        public T QKAddComponent<T>(String componentName) where T : ComponentRenderer
        {
            return (T)QKAddComponent(typeof(T), componentName);
        }

        /// <summary>
        /// Here the type is given as a string through ComponentType instead of a Type.
        /// </summary>
        public T QKAddComponent<T>(String componentType, String componentName) where T : ComponentRenderer
        {
            var component = new Component()
            {
                Name = componentName,
                ComponentType = componentType,
                WidthType = ComponentLengthType.Percentage,
                HeightType = ComponentLengthType.Percentage,
            };

            return QKAddComponent<T>(component);
        }

        /// <summary>
        /// Creates the renderer through the container's UIRenderer, with this list's Parent and no
        /// layout definition, then adds it by the message path.
        /// </summary>
        private T QKAddComponent<T>(Component component) where T : ComponentRenderer
        {
            var container = (UIRenderer)_container.Renderer;
            var parent = Parent;

            var comp = (T)container.CreateComponentRenderer(_container, parent, null,
                component);

            QKAddComponent(comp);
            SetComponentPath(comp);
            return comp;
        }

        /// <summary>
        /// Removes the last entry of Datas and its renderer, then sends "QKPopComponent" with no
        /// data. Last throws InvalidOperationException when the list is empty. If target is given
        /// and is not the last child, nothing changes and null is returned. For example, with
        /// children [a, b], QKPopComponent(a) returns null, and QKPopComponent(b) removes b and
        /// returns it.
        /// </summary>
        public ComponentRenderer QKPopComponent(ComponentRenderer target=null)
        {
            //Remove the top component from the list    
            var data = (ComponentListWebObject) _data;
            var lastCompName = data.Datas.Last().Name;
            var comp = _components[lastCompName];

            //Pop only if the component is the one given in parameter
            if (target != null && comp != target)
                return null;

            _components.Remove(lastCompName);
            data.Datas.RemoveAt(data.Datas.Count-1);
            SendMessage("QKPopComponent", null, true);

            return comp;
        }

        #endregion

        #region AddComponent (RefreshAll)

        /// <summary>
        /// These adders go through AddComponent(IComponentRenderer, int), so they flag _listChange
        /// rather than sending a message.
        /// </summary>
        public T AddComponent<T>(String componentName, int index = -1) where T : ComponentRenderer
        {
            return (T)AddComponent(typeof (T), componentName, index);
        }

        public ComponentRenderer AddComponent(Type componentType, String componentName, int index = -1)
        {
            var component = new Component()
            {
                Name = componentName,
                ComponentFullType = componentType,
                WidthType = ComponentLengthType.Percentage,
                HeightType = ComponentLengthType.Percentage,
            };

            return AddComponent(component, index);
        }

        public ComponentRenderer AddComponent(String componentType, String componentName, int index = -1)
        {
            return AddComponent<ComponentRenderer>(componentType, componentName, index);
        }

        public ComponentRenderer AddComponent(Component component, int index = -1)
        {
            return AddComponent<ComponentRenderer>(component, index);
        }

        public T AddComponent<T>(String componentType, String componentName, int index = -1
            ) where T : ComponentRenderer
        {
            var component = new Component()
            {
                Name = componentName,
                ComponentType = componentType,
                WidthType = ComponentLengthType.Percentage,
                HeightType = ComponentLengthType.Percentage,
            };

            return AddComponent<T>(component, index);
        }

        /// <summary>
        /// Same creation as the QK variant, but it inserts at index through the flagging
        /// AddComponent.
        /// </summary>
        private T AddComponent<T>(Component component, int index = -1) where T : ComponentRenderer
        {
            var container = (UIRenderer) _container.Renderer;
            var parent = Parent;

            var comp = (T) container.CreateComponentRenderer(_container, parent, null, component);
            AddComponent(comp, index);
            SetComponentPath(comp);
            return comp;
        }

        #endregion

        /// <summary>
        /// Returns null for an unknown name instead of throwing.
        /// </summary>
        public IComponentRenderer GetComponent(String name)
        {
            if (!_components.ContainsKey(name))
                return null;

            return _components[name];
        }

        /// <summary>
        /// Casts the result, so asking for the wrong type throws InvalidCastException.
        /// </summary>
        public T GetComponent<T>(String name) where T : IComponentRenderer
        {
            return (T)GetComponent(name);
        }

        /// <summary>
        /// Returns the live dictionary values in dictionary order, which need not match the display
        /// order in Datas.
        /// </summary>
        public IEnumerable<IComponentRenderer> GetComponents()
        {
            return _components.Values;
        }

        public void RemoveComponent(ComponentRenderer component)
        {
            RemoveComponentByName(component.Name);
        }

        /// <summary>
        /// An unknown name is ignored. Otherwise the renderer is removed and Datas is searched in
        /// order; the first entry with that name is removed.
        /// </summary>
        public void RemoveComponentByName(String name)
        {
            if (!_components.ContainsKey(name))
                return;

            var data = (ComponentListWebObject)_data;
            _components.Remove(name);

            int index = 0;
            for (; index < data.Datas.Count; index++)
            {
                var webObj = data.Datas[index];
                if (webObj.Name == name)
                    break;
            }

            if (index < data.Datas.Count)
                data.Datas.RemoveAt(index);

            if (NeedToCallRefreshToBeRefresh())
                _listChange = true;
        }

        /// <summary>
        /// With clearSort true, the stored comparer is dropped too, so later refreshes do not sort.
        /// </summary>
        public void ClearComponents(bool clearSort = true)
        {
            _components.Clear();
            ((ComponentListWebObject)_data).Datas.Clear();

            if(clearSort)
                StopAutomaticSort();
        }

        public void SetOffset(float horizontal, float vertical)
        {
            var dt = (ComponentListWebObject)_data;
            dt.VerticalOffset = vertical;
            dt.HorizontalOffset = horizontal;
        }

        /// <summary>
        /// Sorting happens before base.Refresh so the data sent already has the sorted order.
        /// </summary>
        public override void Refresh()
        {
            if(_automaticSort)
                UpdateSort();
            base.Refresh();
        }

        /// <summary>
        /// Clears the change flag after the refresh, then lets each child run its own after-refresh
        /// step.
        /// </summary>
        public override void OnAfterRefresh()
        {
            base.OnAfterRefresh();
            _listChange = false;
            foreach (var comp in _components)
            {
                comp.Value.OnAfterRefresh();
            }
        }

        /// <summary>
        /// The group is shown on the list and then on each child renderer.
        /// </summary>
        public override void ShowGroup(String groupName)
        {
            base.ShowGroup(groupName);
            foreach (var comp in _components.Values)
            {
                comp.ShowGroup(groupName);
            }
        }

        /// <summary>
        /// The group is hidden on the list and then on each child renderer.
        /// </summary>
        public override void HideGroup(String groupName)
        {
            base.HideGroup(groupName);
            foreach (var comp in _components.Values)
            {
                comp.HideGroup(groupName);
            }
        }

        /// <summary>
        /// The comparison works on renderers looked up by each web object's Name, and its result is
        /// multiplied by -1 for descending order. When alwaysSort is false, the comparer stays
        /// stored and UpdateSort can still be called directly, but Refresh will not call it.
        /// </summary>
        public void Sort(bool ascending, Comparison<ComponentRenderer> comparison, int startIndex = 0,
            int count = -1, bool alwaysSort = true)
        {
            _sortComparer = new ComparerFromComparison((a, b) => (ascending ? 1 : -1) * comparison(_components[a.Name], _components[b.Name]));
            _automaticSort = alwaysSort;

            _sortStartIndex = startIndex;
            _sortCount = count;

            UpdateSort();
            Refresh();
        }

        public void UpdateSort()
        {
            if (_sortComparer == null)
                return;
            var data = (ComponentListWebObject)_data;
            var datas = data.Datas;

            //If the count is invalid
            var count = _sortCount;
            // A negative count, or a range that reaches the end, becomes "to the end". With 5
            // entries and start 1, a count of 10 becomes 4, while a count of 2 stays 2 because 1 +
            // 2 < 5. The start index must not exceed Datas.Count, or the count goes negative and
            // List.Sort throws.
            if (count == -1 || count < 0 || count + _sortStartIndex >= datas.Count)
                count = datas.Count - _sortStartIndex;

            data.Datas.Sort(_sortStartIndex, count, _sortComparer);
        }

        /// <summary>
        /// Clearing the comparer makes UpdateSort a no-op until Sort is called again.
        /// </summary>
        public void StopAutomaticSort()
        {
            _automaticSort = false;
            _sortComparer = null;
        }

        #region Style
        /// <summary>
        /// Style filter built from the component name, with the Class prefix and the Children
        /// hierarchy.
        /// </summary>
        public static Filter Filter = new Filter("componentListComponent", Filter.Prefix.Class, Filter.Hierarchy.Children);
        #endregion
    }
}
