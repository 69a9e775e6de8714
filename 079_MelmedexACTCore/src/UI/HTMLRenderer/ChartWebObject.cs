/*
 * Builds the serializable state of a chart component: a ChartWebObject holding display settings
 * and a list of keyed data groups, where each group is a list of point dictionaries. Plot, Bar,
 * Pie and Bubble each OR their flag into Type and then add a group or replace one with the same
 * key. GetValue and AddOrSetValue find a point in one group by its label. Reset restores the
 * defaults with no groups and calls Refresh. ClearData empties the points of each group and sends
 * a "Clear" message. The display setters change only the stored object and do not refresh it.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	public class GroupDescription
	{
		/// <summary>
		/// Point keys depend on the call that built the group: x/y for Plot, plus color for Bar and
		/// size, color or shape for Bubble, and label/value for Pie.
		/// </summary>
		public List<Dictionary<string, object>> values;
		public string key;
		public string color;
		public bool bar;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ChartWebObject : DataWebObject
	{
		/// <summary>
		/// Values are bit flags combined with |=; LINE_BAR equals LINE | BAR, so a chart given both
		/// Plot and Bar calls has Type 3.
		/// </summary>
		public enum CharWebType
		{
			NONE = 0,
			LINE =1,
			BAR=2,
			LINE_BAR = 3,
			PIE = 0x8,
			BUBBLE = 0x10
		}

		public ChartWebObject(string name) : base(name) { }

		[JsonProperty]
		public CharWebType Type { get; set; }

		[JsonProperty]
		public bool ShowLegend { get; set; }

		[JsonProperty]
		public string XLabel { get; set; }

		[JsonProperty]
		public string YLabel { get; set; }

		[JsonProperty]
		public string Y2Label { get; set; }

		[JsonProperty]
		public string XTickFormat { get; set; }

		[JsonProperty]
		public string YTickFormat { get; set; }

		[JsonProperty]
		public string Y2TickFormat { get; set; }

		[JsonProperty]
		public List<GroupDescription> Groups { get; set; }

		[JsonProperty]
		public string Title { get; set; }
	}

	[UIComponent("chartComponent", true)]
	public class ChartComponentRenderer : ComponentRenderer,IChartComponent
	{
		public ChartComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Core.XmlDataModel.UI.Component component) :
		  base(container, parent, layoutDefinition, definition, component)
		{
			Reset();
		}

		public void Reset()
		{
			// Every member reads _data as the ChartWebObject that InternalCreateData creates.
			var chartdata = _data as ChartWebObject;
			chartdata.Groups = new List<GroupDescription>();

			chartdata.ShowLegend = true;
			chartdata.XLabel = "";
			chartdata.YLabel = "";
			chartdata.Y2Label = "";

			chartdata.XTickFormat = "";
			chartdata.YTickFormat = "";
			chartdata.Y2TickFormat = "";

			// Type goes back to NONE, so the flags ORed in by later chart calls start fresh.
			chartdata.Type = ChartWebObject.CharWebType.NONE;
			Refresh();
		}

		public void ClearData()
		{
			var chartdata = _data as ChartWebObject;
			// Groups and their keys stay; only their points are dropped.
			foreach (var group in chartdata.Groups)
				group.values.Clear();
			SendMessage("Clear", null, true);
		}

		protected override DataWebObject InternalCreateData()
		{
			return new ChartWebObject(_componentWebObject.Name);
		}

		#region adjusting display param

		public void ShowLegend(bool b)
		{
			var chartdata = _data as ChartWebObject;
			chartdata.ShowLegend = b;
		}

		public void XLabel(string name)
		{
			var chartdata = _data as ChartWebObject;
			chartdata.XLabel = name;
		}

		public void YLabel(string name)
		{
			var chartdata = _data as ChartWebObject;
			chartdata.YLabel = name;
		}

		public void Y2Label(string name)
		{
			var chartdata = _data as ChartWebObject;
			chartdata.Y2Label = name;
		}

		public void XTickFormat(string f)
		{
			var chartdata = _data as ChartWebObject;
			chartdata.XTickFormat = f;
		}

		public void YTickFormat(string f)
		{
			var chartdata = _data as ChartWebObject;
			chartdata.YTickFormat = f;
		}

		public void Y2TickFormat(string f)
		{
			var chartdata = _data as ChartWebObject;
			chartdata.Y2TickFormat = f;
		}

		public void Title(string title)
		{
			var chartdata = _data as ChartWebObject;
			chartdata.Title = title;
		}
		#endregion

		#region color and group description
		/// <summary>
		/// Maps the one-letter codes to fixed colors; any other string, such as "#FF0000" or "", is
		/// returned unchanged.
		/// </summary>
		private string GetHexaColor(string col)
		{
			string coldata = col;
			switch(col)
			{
			case "b":coldata = "#3333BB";
				break;
			case "g":coldata = "#33BB33";
				break;
			case "r":coldata = "#BB3333";
				break;
			case "c":coldata = "#33BBBB";
				break;
			case "m":coldata = "#BB33BB";
				break;
			case "y":coldata = "#BBBB33";
				break;
			case "w":coldata = "#BBBBBB";
				break;
			case "k":coldata = "#000000";
				break;
			default:
				break;
			}
			return coldata;
		}

		private GroupDescription GetGroup(string key = null)
		{
			GroupDescription group = null;

			var chartdata = _data as ChartWebObject;
			// With no key the first group is used, so a chart with a single series can be
			// addressed without a key.
			if (key != null)
				group = chartdata.Groups.FirstOrDefault(g => g.key == key);
			else
				group = chartdata.Groups.FirstOrDefault();

			return group;
		}

		private void AddGroup(List<Dictionary<string, object>> values, string key = "", string color = "",bool bar = false)
		{
			var chartdata = _data as ChartWebObject;

			color = GetHexaColor(color);

			// An empty or null key becomes the current group count; for example, on a chart with
			// two groups the key becomes "2".
			if (string.IsNullOrEmpty(key))
				key = chartdata.Groups.Count().ToString();

			var group = GetGroup(key);

			// A group with the same key keeps its position, and its points, color and bar flag are
			// overwritten.
			if (group != null)
			{
				group.values = values;
				group.color = color;
				group.bar = bar;
			}
			else
			{
				var newGroup = new GroupDescription()
				{
					values = values,
					key = key,
					color = color,
					bar = bar
				};
				chartdata.Groups.Add(newGroup);
			}
		}

		#endregion

		public void Plot(IList<object> xValues, IList<object> yValues, string color = "", string key = "")
		{
			var chartdata = _data as ChartWebObject;
			// ORing keeps the flags of earlier calls, so Type covers every kind of series added
			// since Reset.
			chartdata.Type |= ChartWebObject.CharWebType.LINE;

			var values = new List<Dictionary<string, object>>();

			// xValues sets the number of points, so yValues needs at least as many items.
			for (int i = 0; i < xValues.Count; i++)
			{
				var dict = new Dictionary<string, object>();
				dict.Add("x", xValues[i]);
				dict.Add("y", yValues[i]);
				values.Add(dict);
			}

			AddGroup(values,key,color,false);
		}

		public void Bar(IList<object> labels, IList<object> values, IList<string> colors = null, string key = null)
		{
			var chartdata = _data as ChartWebObject;
			chartdata.Type |= ChartWebObject.CharWebType.BAR;

			var barvalues = new List<Dictionary<string, object>>();

			// values sets the count, and labels and colors (when given) are indexed alongside it.
			for (int i = 0; i < values.Count; i++)
			{
				var dict = new Dictionary<string, object>();
				dict.Add("x", labels[i]);
				dict.Add("y", values[i]);
				if (colors != null)
					dict.Add("color", GetHexaColor(colors[i]));
				barvalues.Add(dict);
			}

			// Bars give the group an empty color; per-bar colors go into each point instead.
			AddGroup(barvalues, key,"",true);
		}

		#region value modification
		private string GetLabelKey(ChartWebObject.CharWebType chartType)
		{
			// Only a Type of exactly PIE uses label/value keys; once PIE is combined with another
			// flag, lookups use x/y.
			if(chartType == ChartWebObject.CharWebType.PIE)
				return "label";
			else
				return "x";
		}

		private string GetValueKey(ChartWebObject.CharWebType chartType)
		{
			if (chartType == ChartWebObject.CharWebType.PIE)
				return "value";
			else
				return "y";
		}

		public object GetValue(object label, string key = null)
		{
			var chartdata = _data as ChartWebObject;
			var group = GetGroup(key);
			if(group == null)
				throw new Exception(chartdata.Groups.Count == 0 ? "Call Pie,Plot,Bar or Bubble before that" : "invalid key");
			var labelKey = GetLabelKey(chartdata.Type);
			var valueKey = GetValueKey(chartdata.Type);
			// Equals compares by value, so a boxed 3 matches another boxed 3; null is returned
			// both when no point matches and when the stored value is null.
			var valuePair = group.values.FirstOrDefault(dict => Equals(dict[labelKey], label));
			if (valuePair != null)
				return valuePair[valueKey];
			return null;
		}

		public void AddOrSetValue(object label,object value, string key = null)
		{
			var chartdata = _data as ChartWebObject;
			var group = GetGroup(key);
			if(group == null)
				throw new Exception(chartdata.Groups.Count == 0 ? "Call Pie,Plot,Bar or Bubble before that" : "invalid key");
			var labelKey = GetLabelKey(chartdata.Type);
			var valueKey = GetValueKey(chartdata.Type);
			var valuePair = group.values.FirstOrDefault(dict => Equals(dict[labelKey], label));
			// A new label is appended to the end of the group, and unlike the display setters this
			// method refreshes at once.
			if (valuePair != null)
				valuePair[valueKey] = value;
			else
				group.values.Add(new Dictionary<string, object>() { { labelKey, label }, { valueKey, value } } );
			Refresh();
		}
		#endregion

		#region building pie
		public void Pie(IList<object> values, IList<object> labels = null)
		{
			// Every pie uses this fixed key, so a second Pie call replaces the first pie's points
			// instead of adding a group.
			string key = "__default__";

			var chartdata = _data as ChartWebObject;
			chartdata.Type |= ChartWebObject.CharWebType.PIE;

			var pievalues = new List<Dictionary<string, object>>();

			for (int i = 0; i < values.Count; i++)
			{
				var dict = new Dictionary<string, object>();
				dict.Add("value", values[i]);
				if (labels != null)
					dict.Add("label", labels[i]);
				else
					dict.Add("label", i);
				pievalues.Add(dict);
			}

			// Color defaults to "", which GetHexaColor returns unchanged, and bar defaults to
			// false.
			AddGroup(pievalues, key);
		}
		#endregion

		#region bulding bubble chart
		public void Bubble(IList<object> xValues, IList<object> yValues, IList<object> sizeValues = null, IList<string> shapeValues = null, IList<string> colorsValues = null, string color = "", string key = "")
		{
			var chartdata = _data as ChartWebObject;
			chartdata.Type |= ChartWebObject.CharWebType.BUBBLE;

			var values = new List<Dictionary<string, object>>();

			// Size, color and shape are added per point only when their lists are supplied; colors
			// go through the same letter mapping as Plot and Bar.
			for (int i = 0; i < xValues.Count; i++)
			{
				var dict = new Dictionary<string, object>();
				dict.Add("x", xValues[i]);
				dict.Add("y", yValues[i]);
				if (sizeValues != null)
					dict.Add("size", sizeValues[i]);
				if(colorsValues != null)
					dict.Add("color", GetHexaColor(colorsValues[i]));
				if(shapeValues != null)
					dict.Add("shape", shapeValues[i]);
				values.Add(dict);
			}

			AddGroup(values, key, color, false);
		}
		#endregion
	}
}
