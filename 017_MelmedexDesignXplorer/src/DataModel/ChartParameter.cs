/*
 * Describes one parameter placed on a response chart axis. The constructor binds the given data
 * reference to a DXParameterDataObject. It then works out how the axis is sampled, from the
 * chart's X or Y resolution or slice count and from the parameter's own definition. Last, it
 * fetches the display label. Unit, quantity and ID all read through the bound object. Bounds and
 * levels exist only when that object is an InputParameterDataObject; otherwise they throw
 * InvalidOperationException.
 */
using System;
using System.Globalization;
namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.Core.DataModel;
    internal class ChartParameter
    {
        /// <summary>
        /// Stays null when no reference is passed or TryBind finds no match. In that case
        /// DetermineAxisNatureAndPointCount leaves a continuous axis with zero counts, and Label is
        /// empty.
        /// </summary>
        private readonly DXParameterDataObject _dxParamObj;

        internal ChartParameter(Melmedex.Core.Commands.IProtectedContext context, Melmedex.DesignXplorer.Commands.ChartAxes axis,
                                Melmedex.Core.DataModel.DataReference param, ResponseChartDataObject responseChart)
        {
            Parameter = param;

            if (Parameter != null)
            {
                _dxParamObj = context.Project.TryBind<DXParameterDataObject>(Parameter);
            }

            // Must run after the binding above, because it inspects _dxParamObj. All three chart
            // resolutions are passed in, and the method picks the one that matches the axis.
            DetermineAxisNatureAndPointCount(axis, responseChart.ChartResolutionAlongX, responseChart.ChartResolutionAlongY,
                                             responseChart.NumberOfSlices);
            Label = _dxParamObj != null ? _dxParamObj.GetDisplayName(responseChart.DisplayParameterFullName) : string.Empty;
        }

        public string Label { get; private set; } // display name
        public Melmedex.Core.DataModel.DataReference Parameter { get; private set; } // input parameter container name + ':' + input parameter name
        public ParamAxisNature AxisNature { get; private set; }

        public int SupportPointsCount { get; private set; }
        /// <summary>
        /// Number of distinct values the parameter takes on this axis. It is the discrete level
        /// count, the manufacturable value count, or equal to SupportPointsCount for a plain
        /// continuous parameter.
        /// </summary>
        public int LevelsCount { get; private set; }
        public Melmedex.DesignXplorer.ParameterManager.IParameterItf UnmanagedParameter { get { return _dxParamObj.AdaptedObject; } }
        public string Unit { get { return _dxParamObj.DataUnits; } }
        public string QuantityName { get { return _dxParamObj.QuantityName; } }
        public string IMID { get { return _dxParamObj.IMID; } }
        public string ID { get { return _dxParamObj.ID; } }
        public double LowerBound
        {
            get
            {
                var inputParameterDataObject = _dxParamObj as InputParameterDataObject;
                if (inputParameterDataObject != null)
                {
                    return inputParameterDataObject.LowerBound;
                }
                throw new InvalidOperationException("The parameter is not an input parameter.");
            }
        }
        public double UpperBound
        {
            get
            {
                var inputParameterDataObject = _dxParamObj as InputParameterDataObject;
                if (inputParameterDataObject != null)
                {
                    return inputParameterDataObject.UpperBound;
                }
                throw new InvalidOperationException("The parameter is not an input parameter.");
            }
        }

        /// <summary>
        /// idx must be a boxed int, because it is unboxed with a cast. The level is converted to
        /// double with invariant culture.
        /// </summary>
        public double GetLevel(object idx)
        {
            var inputParameterDataObject = _dxParamObj as InputParameterDataObject;
            if (inputParameterDataObject != null)
            {
                return Convert.ToDouble(inputParameterDataObject.GetLevel((int)idx), CultureInfo.InvariantCulture);
            }
            throw new InvalidOperationException("The parameter is not an input parameter.");
        }

        private void DetermineAxisNatureAndPointCount(Melmedex.DesignXplorer.Commands.ChartAxes axis, int resolutionAlongX,
                                                      int resolutionAlongY, int numberOfSlices)
        {
            // Default for references that are not input parameters; those return below with both
            // counts still zero.
            this.AxisNature = ParamAxisNature.Continuous;

            var inputParameterDataObject = _dxParamObj as InputParameterDataObject;
            if (inputParameterDataObject == null)
            {
                return;
            }

            if (inputParameterDataObject.IsDiscrete)
            {
                this.AxisNature = ParamAxisNature.Discrete;
                // Discrete parameters are sampled exactly at their levels, so the chart resolution
                // and the axis are ignored.
                this.LevelsCount = this.SupportPointsCount = inputParameterDataObject.DiscreteLevelValues.Count;
                return;
            }

            if (axis == Melmedex.DesignXplorer.Commands.ChartAxes.XAxis)
            {
                this.SupportPointsCount = resolutionAlongX;
            }
            else if (axis == Melmedex.DesignXplorer.Commands.ChartAxes.YAxis)
            {
                this.SupportPointsCount = resolutionAlongY;
            }
            else if (axis == Melmedex.DesignXplorer.Commands.ChartAxes.SweepAxis)
            {
                this.SupportPointsCount = numberOfSlices;
            }

            // If axis matches none of the three cases above, SupportPointsCount stays 0, and for a
            // plain continuous parameter LevelsCount is 0 as well.
            if (inputParameterDataObject.IsContinuousUsingLevels)
            {
                this.AxisNature = ParamAxisNature.ManufacturableValues;
                this.LevelsCount = inputParameterDataObject.ManufacturableValues.Count;
                if (axis == Melmedex.DesignXplorer.Commands.ChartAxes.SweepAxis)
                {
                    // A sweep draws one slice per manufacturable value, so this replaces the slice
                    // count.
                    this.SupportPointsCount = this.LevelsCount;
                }
                else
                {
                    // Off the sweep axis there must be room for every manufacturable value plus
                    // two more points. A resolution of 10 with 12 values gives 14 support points,
                    // while a resolution of 20 with 12 values stays at 20.
                    if (this.SupportPointsCount < this.LevelsCount + 2)
                    {
                        this.SupportPointsCount = this.LevelsCount + 2;
                    }
                }
            }
            else
            {
                this.AxisNature = ParamAxisNature.Continuous;
                this.LevelsCount = this.SupportPointsCount;
            }
        }
    }
}
