namespace Melmedex.TurboSystem.AFDCore
{
    /// <summary>
    /// Run control of one throughflow case. The throughflow class keeps it for its caller and reads
    /// nothing from it; every solver setting it writes is fixed in WriteAirFile.
    /// </summary>
    internal class control
    {
    }
}
