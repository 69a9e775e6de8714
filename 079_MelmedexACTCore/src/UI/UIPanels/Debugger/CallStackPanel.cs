/*
 * Shows a debugger call stack as a vertical list of clickable HTML items, one per stack frame, and
 * reports which frame the user picks. Assigning CallStack rebuilds the list and marks the first
 * item "activated". Clicking an item moves the "activated" class to it and raises
 * StackFrameSelected with the frame kept in the item's Tag. Initialize must run before CallStack
 * is assigned, because PopulateList uses the list component that Initialize looks up.
 */
using System;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Debugger;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.UI.UIPanels.Debugger
{
    [UIComponent()]
    internal class CallStackPanel : PanelComponentRenderer
    {
        private IList<StackFrame> _callStack;
        private ComponentListComponentRenderer _listComponent;

        public event EventHandler<StackFrameSelectedEventArgs> StackFrameSelected;

        public CallStackPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            SetLayout("OnlyListLayout");
        }

        public override void Initialize()
        {
            base.Initialize();

            _listComponent = GetComponent<ComponentListComponentRenderer>("List");
            _listComponent.Alignment = ComponentListAlignment.VerticalLeft;
            _listComponent.Refresh();
        }

        private void OnStackFrameClicked(object sender, EventArgs e)
        {
            // Clearing every item first keeps at most one item marked "activated".
            RemoveActivatedClass();

            HtmlComponentRenderer comp = (HtmlComponentRenderer) sender;
            comp.AddClassName("activated");

            // Tag holds the frame stored by PopulateList.
            StackFrame frame = (StackFrame) comp.Tag;

            if (StackFrameSelected != null)
            {
                StackFrameSelected(sender, new StackFrameSelectedEventArgs() { StackFrame = frame });
            }
        }

        public IList<StackFrame> CallStack
        {
            get
            {
                return _callStack;
            }

            set
            {
                _callStack = value;
                PopulateList();
            }
        }

        private void RemoveActivatedClass()
        {
            // ToList collects the matches before any class is removed.
            _listComponent.GetComponents().Cast<HtmlComponentRenderer>().Where(component => component.HasClassName("activated")).ToList().ForEach(component => 
            {
                component.RemoveClassName("activated");
            });            
        }

        private void PopulateList()
        {
            int i = 0;
            // Old items are cleared before rebuilding; an empty stack leaves no items, and a null
            // one throws at the foreach.
            _listComponent.ClearComponents(true);

            bool first = true;

            foreach(StackFrame frame in _callStack)
            {
                // Item names follow list position: stackFrame0, stackFrame1 and so on.
                HtmlComponentRenderer listItem = _listComponent.AddComponent<HtmlComponentRenderer>("htmlComponent", "stackFrame" + i, -1);

                listItem.WidthType = ComponentLengthType.Percentage;
                listItem.Width = 100f;
                listItem.Tag = frame;
                listItem.Clicked += OnStackFrameClicked;
                listItem.Content = @"<div>" + System.Net.WebUtility.HtmlEncode(Convert.ToString(frame.SourceFile)) + ", " + System.Net.WebUtility.HtmlEncode(Convert.ToString(frame.CodeName)) + " line " + frame.Line + "</div>";
                listItem.AddClassName("listComponent");

                // The first frame is highlighted without raising StackFrameSelected.
                if (first)
                {
                    listItem.AddClassName("activated");
                    first = false;
                }
                listItem.Refresh();

                i++;
            }

            _listComponent.Refresh();
        }
    }
}
