/*
 * Internal string constants for the message kinds: command, event, file and filelist.
 */
namespace Melmedex.Fluent.Common
{
    internal class CortexMessageType
    {
        public const string Command = "command";

        public const string Event = "event";

        public const string File = "file";

        public const string FileList = "filelist";
    }
}
