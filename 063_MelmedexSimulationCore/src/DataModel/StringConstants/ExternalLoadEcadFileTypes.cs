/*
 * Identifiers for the Ecad file types used with external loads. Values are compared as exact text,
 * which for some constants differs from the constant name, as with INFOFileType.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class ExternalLoadEcadFileTypes
    {
        public const string ANFFileType = "ANFFileType";
        public const string TGZFileType = "TGZFileType";
        public const string BRDFileType = "BRDFileType";
        public const string MCMFileType = "MCMFileType";
        public const string SIPFileType = "SIPFileType";
        public const string BOOLFileType = "BOOLFieType";
        public const string CONDFileType = "CONDFileType";
        public const string INFOFileType = "InfoFileType";
    }
}
