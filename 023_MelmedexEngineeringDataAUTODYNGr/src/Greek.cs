// Missing from the first commit: the Greek letters the AUTODYN charts build their parameter names with, written from
// their callers (the names 024's AUTODYN reader gives the same parameters).
namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    internal static class Greek
    {
        internal const char lower_alpha = '\u03B1';
        internal const char lower_gamma = '\u03B3';
        internal const char lower_delta = '\u03B4';
    }
}
