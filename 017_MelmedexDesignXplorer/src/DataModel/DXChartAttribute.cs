namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.MetaModelManager;

    /// <summary>
    /// DesignXplorer extension attribute for specifying a particular
    /// chart. Its IconName property must be a resource name in the
    /// .dll of the class being attributed.
    /// An example attribute declaration:
    /// [
    ///     Melmedex.ACT.Automation.ExtensionAttributeAttribute(
    ///          "Melmedex.DesignXplorer.DataModel.DXChartAttribute",
    ///          ChartType=enumChartType.ResponseSurface,
    ///         IconName="MyIcon.bmp"
    ///     )
    /// ]
    /// </summary> 
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class DXChartAttribute : Attribute
    {
        /// <summary>
        /// Charts are not response-point dependent unless that property is set, and IconName stays
        /// null unless given. Inherited is false, so a subclass of an attributed chart does not
        /// report the chart type unless it declares the attribute itself.
        /// </summary>
        public DXChartAttribute(enumChartType chartType)
        {
            IsResponsePointDependent = false;
            ChartType = chartType;
        }

        /// <summary>
        /// The chart type. <see cref="enumChartType"/>
        /// </summary>
        public enumChartType ChartType
        {
            get;
            // The chart type can be set only through the constructor.
            private set;
        }

        /// <summary>
        /// The name of the icon resource.
        /// </summary>
        public string IconName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether this chart depends on a response point.
        /// </summary>
        public bool IsResponsePointDependent
        {
            get;
            set;
        }
    }
}
