namespace Melmedex.MELMEDEX.Core
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.MELMEDEX.Commands;

    /// <summary>
    /// Keeps the solver connection of each setup (by setup hash). When the current design point
    /// changes, the solver sessions opened on the previous one are closed.
    /// </summary>
    internal class DesignPointChangedEventHandler
    {
        private readonly Dictionary<string, Guid> connections = new Dictionary<string, Guid>();

        internal void AddConnectionReference(string setupHash, Guid connectionGuid)
        {
            lock (connections)
            {
                connections[setupHash] = connectionGuid;
            }
        }

        internal void DesignPointChanged(object sender, FrameworkEventArgs e)
        {
            List<Guid> guids;
            lock (connections)
            {
                guids = new List<Guid>(connections.Values);
                connections.Clear();
            }
            foreach (Guid guid in guids)
            {
                Connection connection = Connection.GetConnection(guid);
                if (connection != null)
                {
                    connection.Kill();
                }
            }
        }
    }
}
