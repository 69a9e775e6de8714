/*
 * Lists three message kinds; errors take value zero, the enum's default.
 */
namespace Melmedex.AUTODYN.Commands
{
    public enum CAERepMessageType
    {
        eError = 0,
        eWarning = 1,
        eOther = 2,
    }
}
