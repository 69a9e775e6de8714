/*
 * Four distinct integer task codes from 1 to 4; ParameterUpdateOption.AllowDependencies reuses
 * ReadAll's value 1.
 */
namespace Melmedex.ICEMCFD
{
    /// <summary>The tasks of RetrieveParameterCommand.</summary>
    public static class ParameterCommandMode
    {
        public const int ReadAll = 1;
        public const int Delete = 2;
        public const int Read = 3;
        public const int DeleteAll = 4;
    }
}
