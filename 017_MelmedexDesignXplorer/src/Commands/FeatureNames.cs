using System;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Names of features in DX that will be registered with FeatureManager.
    /// </summary>
    public static class FeatureNames
    {
        /// <summary>
        /// Name of feature "Export as Response Surface"
        /// </summary>
        public const string ExportResponseSurface = "DesignXplorer.ExportResponseSurface";

        /// <summary>
        /// Name of feature "Export as Response Surface as VHDL"
        /// </summary>
        public const string ExportResponseSurfaceAsVHDL = "DesignXplorer.ExportResponseSurfaceAsVHDL";

        /// <summary>
        /// Name of feature "Export as Reduced Order Model Database"
        /// </summary>
        public const string ExportRomDatabase = "DesignXplorer.ExportRomDatabase";

        /// <summary>
        /// Name of feature "Fitting Distribution Type"
        /// </summary>
        public const string FittingDistributionType = "DesignXplorer.FittingDistributionType";

        /// <summary>
        /// Name of feature "F Testing Filtering".
        /// </summary>
        public const string FTestFiltering = "DesignXplorer.FTestFiltering";

        /// <summary>
        /// Name of feature "DumpDesignSetCache".
        /// </summary>
        public const string DumpDesignSetCache = "DesignXplorer.DumpDesignSetCache";

        /// <summary>
        /// Name of feature "DumpLinkDictionary".
        /// </summary>
        public const string DumpLinkDictionary = "DesignXplorer.DumpLinkDictionary";

        /// <summary>
        /// Name of feature "DesignPointActions".
        /// </summary>
        public const string DesignPointAction = "DesignXplorer.DesignPointAction";

        /// <summary>
        /// Name of feature "Sparklines".
        /// </summary>
        public const string Sparklines = "DesignXplorer.Sparklines";
        /// <summary>
        /// Name of feature "ParameterSetDataBaseObserver".
        /// </summary>
        public const string ParameterSetDataBaseObserver = "DesignXplorer.ParameterSetDataBaseObserver";

        /// <summary>
        /// Name of feature "GARSScreeningMode".
        /// </summary>
        public const string GARSScreeningMode = "DesignXplorer.GARSScreeningMode";

        /// <summary>
        /// Name of feature "RomBuilder". Making warnings during ROM construction silent (not turning the log level to error during setup).
        /// The log level is still changed during export.
        /// </summary>
        public const string RomBuilder = "DesignXplorer.RomBuilder";

        /// <summary>
        /// Name of feature "GARSMultiPointRefinement".
        /// </summary>
        public const string GARSMultiPointRefinement = "DesignXplorer.GARSMultiPointRefinement";

        /// <summary>
        /// Name of feature "SnapToGrid".
        /// If installed, the optimization input grid snapping option appears in quality pane when user select optimization task.
        /// </summary>
        public const string SnapToGrid = "DesignXplorer.SnapToGrid";

        /// <summary>
        /// Name of feature "DebugRomViewer".
        /// If installed, the RomViewer can be fired in debug.
        /// </summary>
        public const string DebugRomViewer = "DesignXplorer.DebugRomViewer";

        /// <summary>
        /// Name of feature "ApprovalStateForNonParametricChange".
        /// If installed, the user can be prompted for approval in case of non-parametric change that are not allowed by IS.
        /// </summary>
        public const string ApprovalStateForNonParametricChange = "DesignXplorer.ApprovalStateForNonParametricChange";

        /// <summary>
        /// Name of feature "RomBuilderApi".
        /// </summary>
        public const string RomBuilderApi = "DesignXplorer.RomApi";
    }
}
