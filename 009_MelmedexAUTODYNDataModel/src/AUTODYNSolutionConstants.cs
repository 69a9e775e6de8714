namespace Melmedex.AUTODYN.DataModel.GlobalWizardData
{
    /// <summary>
    /// Constants of the AUTODYN setup.
    /// </summary>
    public static class AUTODYNSolutionConstants
    {
        /// <summary>
        /// The key the AUTODYN commands pass when they fetch a container object.
        /// </summary>
        public const string WorkingDirectoryKey = "AUTODYN internal string constant";
    }
}
