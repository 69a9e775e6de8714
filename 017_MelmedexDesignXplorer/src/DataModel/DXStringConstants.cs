namespace Melmedex.DesignXplorer.DataModel
{

    /// <summary>
    /// DesignXplorer-specific constants.
    /// </summary>
    public static class DXStringConstants
    {
        /// <summary>
        /// The magic key used to mark a file as DesignXplorer file
        /// </summary>
        public const string szMagicKey = "DesignXplorer_MagicKey";

        /// <summary>
        /// The DesignXplorer Collection Command Namespace
        /// </summary>
        public const string szCommandNamespace = "Parameters";

        /// <summary>
        /// The managed Parameter Attribute.
        /// </summary>
        public const string Attrib_ManagedParam = "ManagedParameter";

        /// <summary>
        /// The managed Parameter ID for WB1.
        /// </summary>
        public const string Attrib_ManagedParamId = "ID";

        /// <summary>
        /// The managed Parameter ID for WB2.
        /// </summary>
        public const string Attrib_ImmutableId = "immutableID";

        /// <summary>
        /// Project tree display name.
        /// </summary>
        public const string Attrib_ProjectDisplayText = "ProjectDisplayText";

        /// <summary>
        /// The managed parameter's quantity
        /// </summary>
        public const string Attrib_Quantity = "WB2Quantity";

        /// <summary>
        /// The managed parameter's unit
        /// </summary>
        public const string Attrib_Unit = "WB2Units";

        /// <summary>
        /// The managed parameter's DirectCustom attribute
        /// </summary>
        public const string Attrib_DirectCustom = "DirectCustom";

        ///<summary>
        ///Attribute indicating that one output parameter is equal to any remanning ones
        ///</summary>
        public const string Attrib_InheritFromModelSettings = "InheritFromModelSettings";

        ///<summary>
        ///Attribute holding the name of an output parameter to be used as the predicted relative error source (max)
        ///</summary>
        public const string Attrib_MaximumPredictedRelativeErrorOutput = "MaximumPredictedRelativeErrorOutput";

        ///<summary>
        ///Attribute holding the name of an output parameter to be used as the predicted relative error source (current)
        ///</summary>
        public const string Attrib_CurrentPredictedRelativeErrorOutput = "CurrentPredictedRelativeErrorOutput";

        ///<summary>
        ///Attribute holding an error message regarding this parameter
        ///</summary>
        public const string Attrib_ParameterErrorMessage = "ParameterErrorMessage";

        ///<summary>
        ///Attribute indicating which output parameter the owning parameter depends on
        ///</summary>
        public const string Attrib_DerivedDependsFromOutput = "DerivedDependsFromOutput";

        /// <summary>
        /// The IgnoreForFiltering attribute.
        /// </summary>
        public const string Attrib_IgnoreForFiltering = "IgnoreForFiltering";

        /// <summary>
        /// The MaximumPredictedError attribute.
        /// </summary>
        public const string Attrib_MaximumPredictedError = "MaximumPredictedErrorOutput";

        /// <summary>
        /// The TargetedTolerance attribute.
        /// </summary>
        public const string Attrib_TargetedTolerance = "TargetedTolerance";

        /// <summary>
        /// The EnableRefinement attribute.
        /// </summary>
        public const string Attrib_EnableAutoRefinement = "EnableRefinement";

        /// <summary>
        /// Name of the archive file.
        /// </summary>
        public const string paramsFilename = "parameters.params";

        /// <summary>
        /// Name of the DesignSetCache file.
        /// </summary>
        public const string dxdbFilename = "parameters.dxdb";

        /// <summary>
        /// Name of the DesignSets file.
        /// </summary>
        public const string designsetsCacheFilename = "dscache.dxdb";

        /// <summary>
        /// Exported CSV file type
        /// </summary>
        public const string szCSVFileType = "CSVFileType";

        /// <summary>
        /// Archved DX File Type
        /// </summary>
        public const string szDesignXplorerFileType = "DesignXplorerFileType";

        /// <summary>
        /// Archved Parameter File Type
        /// </summary>
        public const string szParametersFileType = "ParametersFileType";

        /// <summary>
        /// Archved DesignXplorer ROM File Type
        /// </summary>
        public const string szDesignXplorerROMFileType = "DesignXplorerROMFileType";

        /// <summary>
        /// Archved DesignXplorer Snapshot File Type
        /// </summary>
        public const string szDesignXplorerSnapshotFileType = "DesignXplorerSnapshotFileType";

        /// <summary>
        /// Archved DesignXplorer RB File Type
        /// </summary>
        public const string szDesignXplorerRBFileType = "DesignXplorerRBFileType";

        /// <summary>
        /// Distribution type tag name.
        /// </summary>
        public const string DISTRIBUTIONTYPE = "DistributionType";

        /// <summary>
        /// Log file extension.
        /// </summary>
        public const string LOGFILE = "LogFile";

        /// <summary>
        /// Case-sensitive indicator for the ALL parameters key.
        /// </summary>
        public const string AllParameters = "All";

        /// <summary>
        /// General reference for a new level key.
        /// </summary>
        public const string NewLevel = "NewLevel";

        /// <summary>
        /// Update order (similar to DRIVEN SYSTEMS).
        /// </summary>
        public const string UpdateOrder = "Update Order";

        /// <summary>
        /// Rom builder key.
        /// </summary>
        public const string RomBuilderKey = "VOLATILE:DX_ROM_BUILDER:";

        /// <summary>
        /// Snapshots Parameter ID.
        /// </summary>
        public const string SnapshotParameterId = "ParameterId";

        /// <summary>
        /// RomBuilder skipped files data id.
        /// </summary>
        public const string RomBuilderSkippedFilesDataId = "DX_RBU_SkippedFiles";

        /// <summary>
        /// Design point points interrupted tag.
        /// </summary>
        public const string DesignPointInterruptedTag = "Interrupted";

        /// <summary>
        /// Design point snapshot path tag.
        /// </summary>
        public const string DesignPointSnapshotPathTag = "SnapshotPath";
    }
}
