namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Utils;

    /// <summary>
    /// Define inter-commands dictionnaries keys
    /// </summary>
    public static class EventSources
    {
        /// <summary>
        /// Event source for chart progress monitoring
        /// </summary>
        public const string StartProgressMonitorChart = "StartProgressMonitorChart";
        /// <summary>
        /// End progress monitoring chart
        /// </summary>
        public const string EndProgressMonitorChart = "EndProgressMonitorChart";
        /// <summary>
        /// The chart cleared event source.
        /// </summary>
        public const string Cleared = "Cleared";

        /// <summary>
        /// The chart selected event source.
        /// </summary>
        public const string Selected = "Selected";

        /// <summary>
        /// The about to update chart data event source.
        /// </summary>
        public const string AboutToUpdateChart = "AboutToUpdateChart";

        /// <summary>
        /// The chart data updated event source.
        /// </summary>
        public const string ChartUpdated = "ChartUpdated";

        /// <summary>
        /// The Create Chart event source.
        /// </summary>
        public const string CreateChart = "CreateChart";

        /// <summary>
        /// The Delete Chart event source.
        /// </summary>
        public const string DeleteChart = "DeleteChart";

        /// <summary>
        /// The Update Chart event source.
        /// </summary>
        public const string UpdateChart = "UpdateChart";

        /// <summary>
        /// The Create Goodness Of Fit event source.
        /// </summary>
        public const string CreateGoodnessOfFit = "CreateGoodnessOfFit";

        /// <summary>
        /// The Delete Goodness Of Fit event source.
        /// </summary>
        public const string DeleteGoodnessOfFit = "DeleteGoodnessOfFit";

        /// <summary>
        /// The Set Parameters In Goodness Of Fit event source.
        /// </summary>
        public const string SetParametersInGoodnessOfFit = "SetParametersInGoodnessOfFit";

        /// <summary>
        /// The Update Goodness Of Fit event source.
        /// </summary>
        public const string UpdateGoodnessOfFit = "UpdateGoodnessOfFit";

        /// <summary>
        /// The Create Response Point event source.
        /// </summary>
        public const string CreateResponsePoint = "CreateResponsePoint";

        /// <summary>
        /// The Delete Response Point event source.
        /// </summary>
        public const string DeleteResponsePoint = "DeleteResponsePoint";

        /// <summary>
        /// The Set Parameters In Response Point event source.
        /// </summary>
        public const string SetParametersInResponsePoint = "SetParametersInResponsePoint";

        /// <summary>
        /// The Update Response Point event source.
        /// </summary>
        public const string UpdateResponsePoint = "UpdateResponsePoint";

        /// <summary>
        /// The Units Change event source.
        /// </summary>
        public const string UnitsChange = "UnitsChange";

        /// <summary>
        /// The Update Units event source.
        /// </summary>
        public const string UpdateUnits = "UpdateUnits";

        /// <summary>
        /// The ModelContainer.Receive(InputParam change) event source.
        /// </summary>
        public const string InputParameterChange = "ModelContainer.Receive(InputParam change)";

        /// <summary>
        /// The Start Monitoring event source.
        /// </summary>
        public const string StartMonitoring = "StartMonitoring";

        /// <summary>
        /// The Stop Monitoring event source.
        /// </summary>
        public const string StopMonitoring = "StopMonitoring";

        /// <summary>
        /// The Monitoring Data Updated event source.
        /// </summary>
        public const string MonitoringDataUpdated = "DataUpdated";

        /// <summary>
        /// The PointDeleted event source.
        /// </summary>
        public const string PointDeleted = "PointDeleted";

        /// <summary>
        /// The CleanSystem event source.
        /// </summary>
        public const string CleanSystem = "CleanSystem";

        /// <summary>
        /// The derived parameter added deleted event source.
        /// </summary>
        public const string DerivedParameterAddedOrDeleted = "DerivedParameterAddedOrDeleted";

        /// <summary>
        /// The NonParametric event source.
        /// </summary>
        public const string NonParametricChange = "NonParametricChange";

        /// <summary>
        /// The ParameterAdditionDeletionOrUnitChanged event source.
        /// </summary>
        public const string ParameterAdditionDeletionOrUnitChanged = "ParameterAdditionDeletionOrUnitChanged";

        /// <summary>
        /// The NewParameterSet event source.
        /// </summary>
        public const string NewParameterSet = "NewParameterSet";

        /// <summary>
        /// The ApplyPreferences event source.
        /// </summary>
        public const string ApplyPreferences = "ApplyPreferences";

        /// <summary>
        /// The CreateDesignPointsPreview source.
        /// </summary>
        public const string CreateDesignPointsPreview = "CreateDesignPointsPreview";

        /// <summary>
        /// The VerifyCandidatePoints source.
        /// </summary>
        public const string VerifyCandidatePoints = "VerifyCandidatePoints";

        /// <summary>
        /// The NewLink source.
        /// </summary>
        public const string NewLink = "NewLink";

        /// <summary>
        /// The SetupTables source.
        /// </summary>
        public const string SetupTables = "SetupTables";

        /// <summary>
        /// The ChangeDOEType source.
        /// </summary>
        public const string ChangeDOEType = "ChangeDOEType";

        /// <summary>
        /// The UpdateExtensions source.
        /// </summary>
        public const string UpdateExtensions = "UpdateExtensions";

        /// <summary>
        /// The OptimizationModelChanged source.
        /// </summary>
        public const string OptimizationModelChanged = "OptimizationModelChanged";

        /// <summary>
        /// The ResponseSurfaceModelChanged source.
        /// </summary>
        public const string ResponseSurfaceModelChanged = "ResponseSurfaceModelChanged";

        /// <summary>
        /// The OnParameterModified source.
        /// </summary>
        public const string OnParameterModified = "OnParameterModified";
    }

}
