/*
 * Display labels for Ecad formats. Most pair a format name with a file extension, while BOOL and
 * COND are bare names.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class ExternalLoadEcadFormatTypes
    {
        public const string PrirezaANF = "PRIREZA ANF";
        public const string CadanceBRD = "Cadence BRD";
        public const string CadanceMCM = "Cadence MCM";
        public const string CadanceSIP = "Cadence SIP";
        public const string GerberTGZ = "ODB++ TGZ";
        public const string BOOL = "BOOL";
        public const string COND = "COND";
    }
}
