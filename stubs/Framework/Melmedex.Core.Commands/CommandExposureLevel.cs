// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>Who may invoke a command given only this level.</summary>
    public enum CommandExposureLevel
    {
        Public,
        OnlyForMelmedex
    }
}
