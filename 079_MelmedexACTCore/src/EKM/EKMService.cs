using Melmedex.ACT.Core.Messages;

namespace Melmedex.ACT.Core.EKM
{
    /// <summary>
    /// Wrapper class for the available EKM (Engineering Knowledge Manager) services that execute in the server (the context that the app executes).
    /// </summary>
    public class EKMService
    {
        private com.melmedex.ingress.client.api.Connection _ekm;

        /// <summary>
        /// The default EKM service instance.
        /// </summary>
        public static EKMService Default { get; private set; }

        /// <summary>
        /// Create the default EKM service (on the server context) using the token as a credential.
        /// </summary>
        /// <param name="serverUrl">The parent URL.</param>
        /// <param name="user">The identifier of the user to log in as.</param>
        /// <param name="token">The token of the user to log in as.</param>
        /// <param name="workspace">The EKM workspace to connect to. This parameter might not be used by later versions of EKM.</param>
        public static void CreateDefaultServiceFromToken(string serverUrl, string user, string token, string workspace)
        {
            Log.WriteMessage("Create default EKM connection...");
            // The workspace argument is not passed on; the connection always uses the "Default"
            // workspace. If Connect throws, Default keeps its previous value and the second log
            // line is not written.
            com.melmedex.ingress.client.api.Connection ekm = com.melmedex.ingress.client.api.ConnectionFactory.Connect(serverUrl, user, token, "Default");
            Log.WriteMessage("Connection done.");

            // Replaces any earlier default instance; the previous connection is not closed here.
            Default = new EKMService(ekm);
        }

        /// <summary>
        /// The constructor of the wrapper class.
        /// </summary>
        /// <param name="ekm">The EKM service to be wrapped.</param>
        public EKMService(com.melmedex.ingress.client.api.Connection ekm)
        {
            _ekm = ekm;
        }

        /// <summary>
        /// The object to wrap.
        /// </summary>
        public com.melmedex.ingress.client.api.Connection InternalObject { get { return _ekm; } }
    }
}
