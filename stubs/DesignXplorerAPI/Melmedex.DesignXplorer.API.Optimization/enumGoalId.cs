// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Optimization
{
    /// <summary>A goal or constraint of a criterion.</summary>
    public enum enumGoalId
    {
        eGI_Nothing,
        INVALID_OBJECTIVE = eGI_Nothing,
        eGI_Minimum,
        eGI_Maximum,
        eGI_Target,
        eGI_Lower,
        eGI_Upper,
        eGI_Equal,
        eGI_Window
    }
}
