// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.Locale
{
    /// <summary>Messages of the system itself (not shown to users as such): formatted as the other messages are.</summary>
    public static class SystemMessage
    {
        public static string Format(string format, params object[] arguments)
        {
            return Message.Format(format, arguments);
        }
    }
}
