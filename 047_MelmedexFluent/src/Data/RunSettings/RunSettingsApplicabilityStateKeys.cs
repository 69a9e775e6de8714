namespace Melmedex.Fluent.Data.RunSettings
{
    /// <summary>The keys of the run settings' state that the applicability evaluators read.</summary>
    public static class RunSettingsApplicabilityStateKeys
    {
    }
}
