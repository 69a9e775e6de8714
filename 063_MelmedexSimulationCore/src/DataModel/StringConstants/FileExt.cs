namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    /// <summary>
    /// Extensions include the leading dot, so compare them directly with Path.GetExtension results.
    /// </summary>
    public class FileExt
    {
        public const string SimDBOld = ".dsdb"; //Old Mechanical database format.
        public const string SimDBNew = ".mechdb"; //New Mechanical database format.
        public const string SimDBNewDat = ".mechdat";
        public const string SimCMDB = ".cmdb";
        public const string Resources = ".engd"; //Engine Data
        public const string xmlFiles = ".xml";
    }
}
