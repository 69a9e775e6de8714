// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Optimization
{
    /// <summary>How a gradient optimizer approximates derivatives.</summary>
    public enum enumDerivativeApproximationType
    {
        Central,
        ID_DERIVATIVE_APPROXIMATIONTYPE_CENTRAL = Central,
        dtCentral = Central,
        Forward,
        ID_DERIVATIVE_APPROXIMATIONTYPE_FORWARD = Forward,
        dtForward = Forward
    }
}
