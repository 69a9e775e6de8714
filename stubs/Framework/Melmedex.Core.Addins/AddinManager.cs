// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Framework;

namespace Melmedex.Core.Addins
{
    /// <summary>Loads add-in objects into the current session.</summary>
    public static partial class AddinManager
    {
        public static void LoadAddinObject(AddinBase addin)
        {
            Session session = Session.Current;
            addin.Load(new AddinLoadContext(session));
            session.Addins.Add(addin);
        }

        public static void UnloadAddinObject(AddinBase addin)
        {
            Session session = Session.Current;
            addin.Unload(new AddinUnloadContext(session));
            session.Addins.Remove(addin);
        }
    }
}
