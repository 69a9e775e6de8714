/*
 * Six short uppercase system coupling variable names, each value identical to its constant name.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class SystemCouplingVariables
    {
        public const string FORC = "FORC";
        public const string INCD = "INCD";
        public const string TEMP = "TEMP";
        public const string HFLW = "HFLW";
        public const string HCOEF = "HCOEF";
        public const string TBULK = "TBULK";
    }
}
