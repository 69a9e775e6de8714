// Stand-in of the host framework (see README): the message catalogue the ACT core sets up
// (translation provider and language); the stand-in has one language.
namespace Melmedex.Core.Locale
{
    public static partial class Message
    {
        public static MessageCatalog Default { get; } = new MessageCatalog();
    }
}
