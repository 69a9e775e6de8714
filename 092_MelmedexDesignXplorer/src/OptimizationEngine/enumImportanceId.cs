namespace Melmedex.DesignXplorer.OptimizationEngine
{
    /// <summary>How important a goal is against the others. Not in the code base: written from the calls of 017, whose importance levels it takes the values of.</summary>
    public enum enumImportanceId
    {
        eGI_MediumImportant = 4001,
        eGI_LowImportant = 4002,
        eGI_HighImportant = 4003
    }
}
