using System;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

using Melmedex.DesignXplorer.Interop;
using Melmedex.DesignXplorer.DataModel;

using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.UI.Toolkit;

using Melmedex.Graphics.Model;
using Melmedex.Graphics.Controller;
using Melmedex.ParameterManager.Models;

namespace Melmedex.DesignXplorer.GUI.Synchronizers
{
    /// <summary>
    /// The chart controller.
    /// </summary>
    public class ChartController : Melmedex.Graphics.Model.IGraphicsController
    {
        /// <summary>
        /// The Graph model access where this controller applies.
        /// </summary>
        public IChartDataModelAccess ChartDataModelAccess { get; private set; }

        /// <summary>
        /// The protected context on which this controller is attach.
        /// </summary>
        private IProtectedContext _context;


        public ReportImageManagerBase ReportImageManagerBase { get; set; }

        /// <summary>
        /// The entity and point index last selected under the mouse. An index of -1 together with a
        /// null entity means nothing is tracked.
        /// </summary>
        private DataReference _currentMouseOverEntity;
        private int _currentMouseOverPointIndex = -1;

        /// <summary>
        /// Constructor of the chart controller.
        /// </summary>
        /// <param name="context">Context that gives this controller access to execute commands in DataModel.</param>
        /// <param name="chart">The chart that this controller interprets.</param>
        public ChartController(IProtectedContext context, IChartDataModelAccess chart)
        {
            ChartDataModelAccess = chart;
            _context = context;
            ReportImageManagerBase = new ReportImageManagerBase();
        }

        #region interface IGraphicsController Members

        /// <summary>
        /// Allows to send a selection command when new Selection is added.
        /// </summary>
        public DataReference OnAddSelected(DataReference p_item, IQualifier p_qualifier)
        {
            // Nothing to do when a new point is added to the selection.
            return null;
        }

        /// <summary>
        /// Allows to send a selection command when a Selection is removed.
        /// </summary>
        public DataReference OnRemSelected(DataReference p_item, IQualifier p_qualifier)
        {
            // Return the removed selection item.
            return p_item;
        }

        /// <summary>
        /// Allows to clear the selection.
        /// </summary>
        public void OnClearSelection()
        {
            ChartDataModelAccess.ClearSingleSelectedPoint();
        }

        /// <summary>
        /// Processes a new context state.
        /// </summary>
        public DataReference OnContextChange(DataReference p_current, IQualifier p_qualifier)
        {
            DataPointQualifier dataPointQualifier = p_qualifier as DataPointQualifier;
            PositionQualifier pointQualifier = p_qualifier as PositionQualifier;

            if (p_current != null && pointQualifier != null)
            {
                // Highlight the point when the controller provide a mouse-over feedback to it
                if (ChartDataModelAccess.ProvidesMouseOverFeedback(p_current))
                {
                    // The highlight event uses the hovered entity, because this branch
                    // never updates _currentMouseOverEntity.
                    DXChartControllerEvent chartControllerEvent = new DXChartControllerEvent((ChartDataModelAccess as DataObject).GetDataReference(), p_current, p_qualifier, "OnContextChange.SetCurrentPoint");
                    _context.EventManager.PublishAndWait(chartControllerEvent);
                    
                }

                ChartDataModelAccess.ClearSingleSelectedPoint();
                bool onPointSelected = ChartDataModelAccess.SetSingleSelectedPoint(_context, p_current, p_qualifier);

                if (!onPointSelected)
                {
                    CleanUp();
                }
            }
            else if (p_current != null && dataPointQualifier != null)
            {
                bool onPointSelected = false;

                // The point is re-selected only when the mouse moves to another entity or index.
                // For example, staying on index 3 of the same entity skips this work.
                if (_currentMouseOverEntity != p_current || _currentMouseOverPointIndex != dataPointQualifier.Index)
                {
                    ChartDataModelAccess.ClearSingleSelectedPoint();

                    onPointSelected = ChartDataModelAccess.SetSingleSelectedPoint(_context, p_current, p_qualifier);
                    if (onPointSelected)
                    {
                        _currentMouseOverEntity = p_current;
                        _currentMouseOverPointIndex = (int)dataPointQualifier.Index;
                    }
                    else
                    {
                        CleanUp();
                    }
                }

                if (onPointSelected)
                {
                    // Highlight the point when the controller provide a mouse-over feedback to it
                    if (ChartDataModelAccess.ProvidesMouseOverFeedback(p_current))
                    {
                        DXChartControllerEvent chartControllerEvent = new DXChartControllerEvent((ChartDataModelAccess as DataObject).GetDataReference(), _currentMouseOverEntity, p_qualifier, "OnContextChange.SetCurrentPoint");
                        _context.EventManager.PublishAndWait(chartControllerEvent);
                    }
                }
                else
                {
                    // When the point is unchanged or selection failed, the point is set again
                    // without clearing it first.
                    ChartDataModelAccess.SetSingleSelectedPoint(_context, p_current, p_qualifier);
                }
            }
            else if (p_current != null)
            {
                ChartDataModelAccess.ClearSingleSelectedPoint();
                ChartDataModelAccess.SetSingleSelectedPoint(_context, p_current, p_qualifier);
            }
            else if (_currentMouseOverEntity != null)
            {
                CleanUp();
            }

            return p_current;
        }

        /// <summary>
        /// Called when all selections are cleared via OUI.
        /// </summary>
        public void OnContextClear()
        {
        }

        /// <summary>
        /// Called when the controller is removed from the stack.
        /// </summary>
        public void OnDetached()
        {
            _context = null;
        }

        /// <summary>
        /// Resets the tracking so the next data-point event is treated as a change, and publishes a
        /// clear event with a null entity. This needs a context, so it must not run after
        /// OnDetached.
        /// </summary>
        private void CleanUp()
        {
            _currentMouseOverEntity = null;
            _currentMouseOverPointIndex = -1;

            DXChartControllerEvent chartControllerEvent = new DXChartControllerEvent((ChartDataModelAccess as DataObject).GetDataReference(), null, null, "OnContextChange.CleanUp");
            _context.EventManager.PublishAndWait(chartControllerEvent);
        }

        #endregion
    }
}
