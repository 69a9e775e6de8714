/*
 * Two enums classify a parameter by direction (input or output) and by value type.
 */
namespace Melmedex.AQWA.DataModel.Parameters
{
    public enum ParameterAccess
    {
        eAQWAParameterInput,
        eAQWAParameterOutput
    }

    public enum ParameterType
    {
        eAQWAParameterDouble,
        eAQWAParameterInteger,
        eAQWAParameterString,
        eAQWAParameterBool,
    }
}
