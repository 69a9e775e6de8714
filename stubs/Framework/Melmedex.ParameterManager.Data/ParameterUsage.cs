// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ParameterManager.Data
{
    public enum ParameterUsage
    {
        Input,
        Output,
        AssignAndOutput,
        Reserved,
        DesignPoint,
        NotExported,
        // Other spellings (017).
        OutputParameter = Output
    }
}
