namespace Melmedex.ExternalLoad.Common.DataModel
{
    /// <summary>
    /// Provides names of the Key's used for CDB input file options.
    /// </summary>
    public static class CDBFileOptions
    {
        /// <summary>
        /// Indicates if any nodal components in the CDB file should be imported into Mechanical as Named Selections
        /// </summary>
        public const string ProcessNodalComponents = "ProcessNodalComponents";

        /// <summary>
        /// Regular expression used to identify nodal components in the CDB file that should be imported into Mechanical as Named Selections
        /// </summary>
        public const string NodalComponentKey = "NodalComponentKey";

        /// <summary>
        /// Indicates if any element components in the CDB file should be imported into Mechanical as Named Selections
        /// </summary>
        public const string ProcessElementComponents = "ProcessElementComponents";

        /// <summary>
        /// Regular expression used to identify element components in the CDB file that should be imported into Mechanical as Named Selections
        /// </summary>
        public const string ElementComponentKey = "ElementComponentKey";

        /// <summary>
        /// Indicates if any face components in the CDB file should be imported into Mechanical as Named Selections
        /// </summary>
        public const string ProcessFaceComponents = "ProcessFaceComponents";

        /// <summary>
        /// Regular expression used to identify face components in the CDB file that should be imported into Mechanical as Named Selections
        /// </summary>
        public const string FaceComponentKey = "FaceComponentKey";
    }
}
