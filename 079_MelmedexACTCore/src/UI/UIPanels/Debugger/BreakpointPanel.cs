/*
 * Shows breakpoints as rows of a one-column tree grid and turns each row's check box into the
 * breakpoint's enabled flag. The constructor applies the layout, Initialize builds the model, the
 * row-to-breakpoint map and the grid handlers, and assigning Breakpoints rebuilds the rows and map
 * together. Initialize must run before Breakpoints is assigned or Clear is called, since both use
 * the model and map it creates.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using ComponentDefinition = Melmedex.ACT.Core.XmlDataModel.UI.ComponentDefinition;
using PanelComponentRenderer = Melmedex.ACT.Core.UI.HTMLRenderer.PanelComponentRenderer;

namespace Melmedex.ACT.Core.UI.UIPanels.Debugger
{
	/// <summary>
	/// Panel that display all known breakpoints.
	/// </summary>
	[UIComponent(null, false)]
	partial class BreakpointPanel : PanelComponentRenderer
	{
		/// <summary>
		/// Held by reference as assigned, so Clear empties the caller's own list too.
		/// </summary>
		private IList<IBreakpoint> _breakpoints;
		private TreeGridComponentRenderer _breakpointGridComponent;
		private TreeGridModel _model;
		/// <summary>
		/// Lets row events find their breakpoint; cleared and refilled together with the root's
		/// children so rows and entries stay in step.
		/// </summary>
		private Dictionary<ITreeGridRow, IBreakpoint> _breakpointByRow;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="container"></param>
		/// <param name="parent"></param>
		/// <param name="layoutDefinition"></param>
		/// <param name="definition"></param>
		/// <param name="component"></param>
		public BreakpointPanel(UIContainer container, PanelComponentRenderer parent,
			LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component) :
			base(container, parent, layoutDefinition, definition, component)
		{
			SetLayout("BreakpointsLayout");
		}

		/// <summary>
		/// See <see cref="ContentPanelComponentRenderer" />
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			_breakpointGridComponent = GetComponent<TreeGridComponentRenderer>("BreakpointList");
			// One column headed "Name", later filled with "file: line" text.
			_model = new TreeGridModel(1);
			var nameHeader = new TreeGridHeader {Text = "Name"};
			_model.Headers[0] = nameHeader;
			_breakpointByRow = new Dictionary<ITreeGridRow, IBreakpoint>();
			_breakpointGridComponent.SetModel(_model);
			// Checking or unchecking a row writes straight to that breakpoint's IsEnabled;
			// double-clicks go to OnVisitBreakpoint.
			_breakpointGridComponent.RowChecked += OnBreakpointEnabled;
			_breakpointGridComponent.RowUnChecked += OnBreakpointDisabled;
			_breakpointGridComponent.RowDoubleClicked += OnVisitBreakpoint;
		}

		/// <summary>
		/// Clear the list of known breakpoints.
		/// </summary>
		public void Clear()
		{
			// Breakpoints must have been set first, otherwise this call meets a null list.
			_breakpoints.Clear();
			var root = (TreeGridRow) _model.Root;
			root.Children.Clear();
			_breakpointByRow.Clear();
			_breakpointGridComponent.Refresh();
		}

		/// <summary>
		/// List of known breakpoints.
		/// </summary>
		public IList<IBreakpoint> Breakpoints
		{
			get { return _breakpoints; }
			set
			{
				_breakpoints = value;
				// Every assignment discards all existing rows and rebuilds them from the new list.
				PopulateList();
			}
		}

		private void PopulateList()
		{
			var root = (TreeGridRow) _model.Root;
			root.Children.Clear();
			_breakpointByRow.Clear();
			foreach (var breakpoint in _breakpoints)
			{
				var row = root.AddChild();
				row.Columns[0] = breakpoint.SourceFile + ": " + breakpoint.Line;
				_breakpointByRow.Add(row, breakpoint);
			}
			_breakpointGridComponent.Refresh();
		}

		private void OnBreakpointEnabled(object sender, TreeGridRowEventArgs e)
		{
			// The dictionary indexer throws if the row was not added by PopulateList.
			var breakpoint = _breakpointByRow[e.Row];
			breakpoint.IsEnabled = true;
		}

		private void OnBreakpointDisabled(object sender, TreeGridRowEventArgs e)
		{
			var breakpoint = _breakpointByRow[e.Row];
			breakpoint.IsEnabled = false;
		}
	}
}
