using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Class DygraphComponentRenderer.
    /// Implements the <see cref="Melmedex.ACT.Core.UI.HTMLRenderer.ComponentRenderer" />
    /// Implements the <see cref="Melmedex.ACT.Interfaces.UserInterface.Components.IDygraphComponent" />
    /// </summary>
    /// <seealso cref="Melmedex.ACT.Core.UI.HTMLRenderer.ComponentRenderer" />
    /// <seealso cref="Melmedex.ACT.Interfaces.UserInterface.Components.IDygraphComponent" />
    [UIComponent("dygraphComponent",true)]
    public class DygraphComponentRenderer : ComponentRenderer, IDygraphComponent
    {
        #region Fields
        /// <summary>
        /// Set only by SynchronizeWith and cleared by Desynchronize on this instance. Charts passed
        /// to SynchronizeWith do not have their own flag changed.
        /// </summary>
        private bool _isSynchronized = false;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DygraphComponentRenderer"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="layoutDefinition">The layout definition.</param>
        /// <param name="definition">The definition.</param>
        /// <param name="component">The component.</param>
        public DygraphComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // Runs in the constructor so Series is a non-null list before any AddSeries or
            // ShowSeries call. This relies on the base constructor having already created _data
            // through InternalCreateData.
            Reset();
        }

        #region IDygraphComponent

        #region Methods

        /// <summary>
        /// Resets this instance. Use to clear data before adding series to plot.
        /// </summary>
        public void Reset()
        {
            // The cast holds because InternalCreateData always creates a DygraphWebObject.
            var data = (DygraphWebObject)_data;
            data.XLabel = "";
            data.YLabel = "";
            data.Y2Label = "";
            data.Title = "";
            // A new list is assigned rather than clearing the old one, so any series list obtained
            // before Reset keeps its contents.
            data.Series = new List<DygraphSeries>();
            // Reset puts the zoom-bar colors back to these values, not to null. Setting them to
            // null afterwards is what selects the renderer's default.
            data.RangeSelectorPlotFillColor = "#A7B1C4";
            data.ShowRangeSelector = false;
            data.RangeSelectorPlotStrokeColor = "#808FAB";
            data.DrawPoints= false;
        }

        /// <summary>
        /// Adds the series.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="label">The label.</param>
        /// <param name="color">The color.</param>
        public void AddSeries(IDictionary<double, double> values, string label, string color = null)
        {
            var data = (DygraphWebObject)_data;

            // when adding a series without label, label is set to the current number of series + 1
            if (string.IsNullOrEmpty(label))
            {
                // The label is based on the count, for example "3" when two series exist. If a
                // series is already labelled "3", the existence check below overwrites that
                // series' values instead of adding a new one.
                label = (data.Series.Count + 1).ToString();
            }

            // check if a series with the same label already exists
            var serieExists = data.Series.FirstOrDefault(s => s.Label == label);
            if (serieExists != null)
            {
                // Only the values are replaced. The existing series keeps its color, visibility
                // and point setting, and the color argument is ignored in this case.
                serieExists.Values = values;
                return;
            }

            // New series start visible with points off, whatever the chart-wide DrawPoints default
            // is.
            var serie = new DygraphSeries
            {
                Values = values,
                Label = label,
                Color = color,
                DrawPoints = false,
                IsVisible = true
            };
            // Nothing reaches the browser until UpdateData or UpdateOptions sends the object.
            data.Series.Add(serie);
        }

        /// <summary>
        /// Removes the specified series by its label.
        /// </summary>
        /// <param name="label">The label.</param>
        public void RemoveSeries(string label)
        {
            var data = (DygraphWebObject)_data;
            
            // to remove all series, label is set to null
            if (string.IsNullOrEmpty(label))
            {
                // After clearing, the lookup below finds nothing, so a null or empty label always
                // leaves an empty list.
                data.Series.Clear();
            }

            // Only the first matching series is removed. AddSeries never creates two series with
            // the same label.
            var serie = data.Series.FirstOrDefault(series => series.Label == label);
            if (serie != null)
            {
                data.Series.Remove(serie);
            }
        }

        /// <summary>
        /// Updates the options of dygraph to render properly
        /// </summary>
        public void UpdateOptions()
        {
            // Property setters only change the local object. The whole object has to be sent for
            // the browser to see label, title or zoom-bar changes.
            SendMessage("UpdateOptions", _data);
        }

        /// <summary>
        /// Updates the data.
        /// </summary>
        public void UpdateData()
        {
            // Sends the same full object as UpdateOptions, under a different message name.
            SendMessage("UpdateData", _data);
        }

        /// <summary>
        /// Gets the <see cref="Melmedex.ACT.Core.UI.HTMLRenderer.DygraphWebObject"/> that contains the dygraph data to render.
        /// </summary>
        /// <value>The dygraph web object.</value>
        public DygraphWebObject DygraphWebObject
        {
            get 
            {
                return (DygraphWebObject)_data;
            }
        }

        /// <summary>
        /// Creates a new <see cref="DygraphWebObject"/> to communicate with the BrowserControl for rendering.
        /// <remarks>Use <see cref="Data"/> property to access this instance.</remarks>
        /// </summary>
        /// <returns>The <see cref="DygraphWebObject"/> used to comunicate with the browser.</returns>
        protected override DataWebObject InternalCreateData()
        {
            // Uses the component's name so messages are routed to the matching browser element.
            return new DygraphWebObject(_componentWebObject.Name);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the X label.
        /// </summary>
        /// <value>The X label.</value>
        public string XLabel
        {
            get { return DygraphWebObject.XLabel; }
            set { DygraphWebObject.XLabel = value; }
        }

        /// <summary>
        /// Gets or sets the Y label.
        /// </summary>
        /// <value>The Y label.</value>
        public string YLabel
        {
            get { return DygraphWebObject.YLabel; }
            set { DygraphWebObject.YLabel = value; }
        }

        /// <summary>
        /// Gets or sets the Y2 label for the second Y-Axis.
        /// </summary>
        /// <value>The Y2 label.</value>
        public string Y2Label
        {
            get { return DygraphWebObject.Y2Label; }
            set { DygraphWebObject.Y2Label = value; }
        }

        /// <summary>
        /// Gets or sets the graph title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return DygraphWebObject.Title; }
            set { DygraphWebObject.Title = value; }
        }

        /// <summary>
        /// If set to true, the plot has a zoom bar <br />
        /// </summary>
        /// <value><c>true</c> if [show range selector]; otherwise, <c>false</c>.</value>
        public bool ShowRangeSelector
        {
            get { return DygraphWebObject.ShowRangeSelector; }
            set { DygraphWebObject.ShowRangeSelector = value; }
        }

        /// <summary>
        /// Gets or sets the color of the range selector plot fill.
        /// <para>Data series inside the zoom bar</para>
        /// Can be web color names (like red, green etc.), hex color value (like #0000FF, #A9A9A9) <br />
        /// Set to null to use default color<br />
        /// Only used if <see cref="ShowRangeSelector"/> is set to true <br />
        /// </summary>
        /// <value>The color of the range selector plot fill.</value>
        public string RangeSelectorPlotFillColor
        {
            get { return DygraphWebObject.RangeSelectorPlotFillColor; }
            set { DygraphWebObject.RangeSelectorPlotFillColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the range selector plot stroke.
        /// <para>The frame that is introducted to surround the zoom bar</para>
        /// Can be web color names (like red, green etc.), hex color value (like #0000FF, #A9A9A9) <br />
        /// Set to null to use default color<br />
        /// Only used if <see cref="ShowRangeSelector"/> is set to true <br />
        /// </summary>
        /// <value>The color of the range selector plot stroke.</value>
        public string RangeSelectorPlotStrokeColor
        {
            get { return DygraphWebObject.RangeSelectorPlotStrokeColor; }
            set { DygraphWebObject.RangeSelectorPlotStrokeColor = value; }
        }

        #endregion

        /// <summary>
        /// Call this method to use data markers on the plot. <br />
        /// If <paramref name="label"/> is set, then the options will only apply to the given series <br />
        /// Leave <paramref name="label"/> to null to apply to default options
        /// </summary>
        /// <param name="areDrawn">if set to <c>true</c>, the plot will have points at each value<br /></param>
        /// <param name="label">The label.</param>
        public void DrawPoints(bool areDrawn, string label = "")
        {
            //first try to find serie
            var series = DygraphWebObject.Series.FirstOrDefault(s => s.Label == label);
            // AddSeries never creates an empty label, so the default empty or null label always
            // falls through to the chart-wide setting. An unknown label does the same.
            if (series != null)
            {
                series.DrawPoints = areDrawn;
            }
            else // not found or null, set to default
            {
                ((DygraphWebObject)_data).DrawPoints = areDrawn;
            }
        }

        /// <summary>
        /// Synchronizes the current plot with the given component(s). <br />
        /// Zoom will be synchronized on both axes for all components <br />
        /// Call <see cref="Desynchronize"/> to stop the synchronization
        /// </summary>
        /// <param name="components">The components to synchronize with.</param>
        public void SynchronizeWith(List<IDygraphComponent> components)
        {
            var data = DygraphWebObject;
            // An existing synchronizer is reused, so repeated calls add to the group instead of
            // replacing it.
            if (data.Synchronizer == null)
                 data.Synchronizer = new DygraphSynchronizer();
            // Every component must be a DygraphComponentRenderer, or the cast throws
            // InvalidCastException. A null list throws. UnionWith ignores components that are
            // already present.
            data.Synchronizer.SynchronizedComponents.UnionWith(components.Cast<DygraphComponentRenderer>());
            // Sent after the set is updated, so the browser receives the full group.
            SendMessage("Synchronize", _data);
            _isSynchronized = true;
        }

        /// <summary>
        /// Detaches synchronizations with all components. <br />
        /// This component will no longer respond to other components' zooming and data loading. <br />
        /// Call <see cref="SynchronizeWith"/> to re-synchronize.
        /// </summary>
        public void Desynchronize()
        {
            // The Detach message is sent while Synchronizer is still set, so the payload still
            // describes the group being left.
            SendMessage("Detach", _data);
            _isSynchronized = false;
            // Clearing it makes the next SynchronizeWith start a new, empty group.
            DygraphWebObject.Synchronizer = null;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is synchronized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is synchronized; otherwise, <c>false</c>.
        /// </value>
        public bool IsSynchronized
        {
            get
            {
                return _isSynchronized;
            }
        }

        /// <summary>
        /// If <paramref name="label"/> is set, will set the visibility of the related plot. <br />
        /// If <paramref name="label"/> is not set, will set the visibility of all the plots of the graph
        /// </summary>
        /// <param name="isShown">if set to <c>true</c>, the plot will be visible.</param>
        /// <param name="label">The label.</param>
        public void ShowSeries(bool isShown, string label = "")
        {
            var data = (DygraphWebObject)_data;
            // no label: show/hide all plots
            if (string.IsNullOrEmpty(label))
            {
                // An empty list makes this a no-op.
                foreach (var series in data.Series)
                {
                    series.IsVisible = isShown;
                }
            }
            else
            {
                // An unknown label changes nothing and raises no error.
                var sourceSeries = data.Series.FirstOrDefault(series => series.Label == label);
                if (sourceSeries != null)
                {
                    sourceSeries.IsVisible = isShown;
                }
            }
        }
        #endregion
    }
}
