namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel.DataObjects;

     /// <summary>
     /// Contains the names of the data entities that are used for persisting Icepak data.
     /// </summary>
    public class IcepakDataEntityNames
    {
        /// <summary>
        /// Entity type name for the Icepro model.
        /// </summary>
        public const string IceproModel = "IceProModel";

        /// <summary>
        /// Entity type name for the IceproProjectEntity.
        /// </summary>
        public const string IcePakProject = "IcePakProject";

        /// <summary>
        /// Entity type name for the Results.
        /// </summary>
        public const string Results = "IcePakResults";

        /// <summary>
        /// Entity type name for the results data transfer
        /// </summary>
        public const string ResultsDataTransfer = "ResultsDataTransfer";

        /// <summary>
        /// Entity type for the DMGeometry
        /// </summary>
        public const string DMGeometry = "DMGeometry";

        /// <summary>
        /// The IcePak setup type.
        /// </summary>
        public const string IcePakSetupType = "IcePakSetup";

        /// <summary>
        /// Property of load result file.
        /// </summary>
        public const string PrirezaLoad = "PrirezaLoad";

        /// <summary>
        /// Property of load result file.
        /// </summary>
        public const string ResultSummary = "IcePakResultSummary";

    }
}
