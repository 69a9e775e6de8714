using Newtonsoft.Json;

namespace Melmedex.ACT.AppLauncher
{
#if PANEL_SERVER_IPC_REQUESTS // AppRequestEnum stands twice: the copy in AppRequestEnum.cs is built.
    /// <summary>
    /// These are the request kinds an app can send through AppWebObject.
    /// </summary>
    public enum AppRequestEnum
    {
        Launch,
        LaunchWithArgs,
        Kill,
        KillAll,
        Focus,
        KillandLaunch
    }
#endif

    /// <summary>
    /// With OptIn, only Request and ApplicationName are serialized from this type. Request is
    /// written as its numeric value unless a converter is set elsewhere.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AppWebObject : Melmedex.ACT.Core.UI.WebObject
    {
        [JsonProperty]
        public AppRequestEnum Request { get; set; }

        [JsonProperty]
        public string ApplicationName { get; set; }
    }
}
