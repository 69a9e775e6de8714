using System;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// The form of an ActionInstanceArgument that travels between repositories.
    /// </summary>
    [Serializable]
    public class RemoteActionInstanceArgument
    {
        public IRemoteInstance ActionInstance { get; set; }
        public string OutputName { get; set; }
    }
}
