/*
 * Declares a chart renderer set up through method calls rather than properties: legend visibility,
 * labels and tick formats for the X, Y and Y2 axes, and a title. Series are added through Plot,
 * Bar, Pie or Bubble, whose optional colors and keys default to empty strings or null.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities;
using Melmedex.Utilities.Sdk;

using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
    [Published]
    [PublishedApplication("All")]
    public interface IChartComponent : IComponentRenderer
    {
        [Published]
        void Reset();

        [Published]
        void ShowLegend(bool isVisible);

        /// <summary>
        /// The label methods and the tick format methods below each come in X, Y and Y2 forms, so
        /// every axis is set by its own call.
        /// </summary>
        [Published]
        void XLabel(string name);

        [Published]
        void YLabel(string name);

        [Published]
        void Y2Label(string name);

		[Published]
		void XTickFormat(string format);

		[Published]
		void YTickFormat(string format);

		[Published]
		void Y2TickFormat(string format);

		[Published]
        void Title(string title);

        /// <summary>
        /// implemented only for HTML
        /// </summary>
        [Published]
        void Plot(IList<object> xValues, IList<object> yValues, string color = "", string key = "");

		/// <summary>
		/// implemented only for HTML
		/// </summary>
		[Published]
		void Bar(IList<object> labels, IList<object> values, IList<string> colors = null, string key=null);


		/// <summary>
		/// implemented only for HTML
		/// </summary>
		[Published]
		void Pie(IList<object> values, IList<object> labels = null);

		/// <summary>
		/// implemented only for HTML
		/// </summary>
		[Published]
        void Bubble(IList<object> xValues, IList<object> yValues, IList<object> sizeValues=null, IList<string> shapeValues=null, IList<string> colorsValues=null, string color="", string key="");

	}
}
