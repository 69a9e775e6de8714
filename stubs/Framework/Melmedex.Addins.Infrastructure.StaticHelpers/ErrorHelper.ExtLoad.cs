// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class ErrorHelper
    {
        public static void PublishInfoMessage(string message, string source, string details, DataContainerReference container)
        {
            PublishInfoMessage(message);
        }
    }
}
