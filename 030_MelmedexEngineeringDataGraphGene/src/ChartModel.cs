using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;
using Melmedex.Graphics.Model;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.GraphGeneration
{
    /// <summary>
    /// Model class for creating and maintaining data for the engineering data charts.
    /// </summary>
    public class ChartModel : IGraphicsModel
    {
        #region storage 
        /// <summary>
        /// Reference of the single chart this model shows; Scene hands it out only for grid cell
        /// (0,0).
        /// </summary>
        protected DataReference _chartReference;
        private GraphingController _controller;
        protected string _appendTitle = string.Empty;
        #endregion

        public ChartModel(GraphingController controller)
        {
            _controller = controller;
        }

        #region IGraphicsModel implementation

        /// <summary>
        /// Accessor for the chart reference.
        /// </summary>
        internal DataReference ChartReference
        {
            get { return _chartReference; }
            set
            {
                // Assigns only when a different instance is given; setting the same reference
                // again is a no-op.
                if (!object.ReferenceEquals(_chartReference, value))
                {
                    _chartReference = value;
                }
            }
        }

        internal string AppendTitle
        {
            get { return _appendTitle; }
            set { _appendTitle = value; }
        }

        /// <summary>
        /// Handle the dirty event.
        /// </summary>
        public event GraphicModelSetDirtyDelegate Dirty;

        /// <summary>
        /// Return the chart for a particular location.
        /// </summary>
        /// <param name="context">Protected context.</param>
        /// <param name="p_xLocation">The x location.</param>
        /// <param name="p_yLocation">The y location.</param>
        /// <returns>The chart's data reference or null.</returns>
        public DataReference Scene(IProtectedContext context, uint p_xLocation, uint p_yLocation)
        {
            // The viewport grid is 1x1 (see ViewportGridSize), so only cell (0,0) holds a chart
            // and any other cell yields null.
            if (p_xLocation == 0 && p_yLocation == 0)
            {
                return _chartReference;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Title for the chart.
        /// </summary>
        public string Title
        {
            get
            {
                // Display the source table name and the cell name (including selection) in the title.
                UI.Views.View sView = _controller.ChartView.Workspace.GetView("Property", true);
                // Falls back to the no-data title when the "Property" view is absent or nothing is
                // selected in its grid.
                if (sView != null)
                {
                    // Assumes the "Property" view is a TableView; any other view type makes this
                    // cast null and the next line throws.
                    GridView sGridView = (sView as UI.Views.TableView).GridView;
                    if (sGridView.SelectedCells.Count > 0)
                    {
                        // The row is shifted by one so the title shows a 1-based row; a first
                        // selected cell at row index 4 gives "5".
                        UI.Coordinate sCoord = new UI.Coordinate()
                        {
                            Row = sGridView.SelectedCells[0].StartRowIndex + 1,
                            Column = sGridView.SelectedCells[0].StartColumnIndex
                        };
                        return Locale.ChartTitle(sCoord.Row.ToString()) + _appendTitle;
                    }
                }
                return Melmedex.UI.Views.View.NoData;
            }
        }

        /// <summary>
        /// Periodic update of the chart.
        /// </summary>
        public void Touch()
        { }

        /// <summary>
        /// The grid size of the viewport.
        /// </summary>
        /// <returns>A pair of uints.</returns>
        public Pair<uint, uint> ViewportGridSize()
        {
            // One column by one row, matching the single chart returned by Scene.
            return Pair.Make(1U, 1U);
        }

        /// <summary>
        /// Return a IGraphicsController for a particular location.
        /// </summary>
        /// <param name="context">A protected context.</param>
        /// <param name="p_xLocation">The x location</param>
        /// <param name="p_yLocation">The y location.</param>
        /// <returns>An IGraphicsController or null.</returns>
        public IGraphicsController Controller(IProtectedContext context, uint p_xLocation, uint p_yLocation)
        {
            // This model supplies no graphics controller for any cell.
            return null;
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public void OnDetached()
        {
        }
        #endregion
    }
}
