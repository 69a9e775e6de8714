/*
 * Declares a line graph that holds named series, each a map from x to y. It also sets axis labels
 * and a title, a range selector, per-series point and visibility switches, and synchronization
 * with other graphs. Unlike most components here, it does not extend IComponentRenderer.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities;
using Melmedex.Utilities.Sdk;

using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
    [Published]
    [PublishedApplication("All")]
    public interface IDygraphComponent
    {
        [Published]
        void Reset();

        [Published]
        string XLabel { get; set; }

        [Published]
        string YLabel { get; set; }

        [Published]
        string Y2Label { get; set; }

        [Published]
        string Title { get; set; }

        /// <summary>
        /// Because values is a dictionary, a series can hold only one y per x, and the label is
        /// what RemoveSeries later matches.
        /// </summary>
        [Published]
        void AddSeries(IDictionary<double, double> values, string label, string color = null);

        [Published]
        void RemoveSeries(string label);

        [Published]
        bool ShowRangeSelector { get; set; }

        [Published]
        string RangeSelectorPlotFillColor { get; set; }

		[Published]
		string RangeSelectorPlotStrokeColor { get; set; }

		[Published]
        void DrawPoints(bool areDrawn, string label = "");

        void UpdateOptions();

        void UpdateData();

        bool IsSynchronized { get; }
        void SynchronizeWith(List<IDygraphComponent> graphs);
        void Desynchronize();

        void ShowSeries(bool isShown, string label = "");
    }
}
