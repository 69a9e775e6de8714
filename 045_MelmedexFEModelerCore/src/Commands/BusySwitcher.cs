/*
 * Counts pending busy scopes with the editor: each instance raises the editor's overall busy
 * counter when it gets a connection and lowers it on Dispose. A switcher created without a
 * connection waits in a shared static list. A later PublishEditorConnection call hands a
 * connection to every waiting switcher made for the same container.
 */
namespace Melmedex.FEModeler.Core.Commands
{
    using System;
    using System.Collections.Generic;

    using DataModel;

    using Melmedex.Core.DataModel.ProjectSystem;


    class BusySwitcher : IDisposable
    {
        EditorConnection m_EditorConnection;
        DataContainerReference m_Container;
        bool m_Disposed;

        /// <summary>
        /// Each new instance is added here and removed in Dispose, so PublishEditorConnection
        /// reaches every switcher not yet disposed.
        /// </summary>
        static List<BusySwitcher> m_BusySwitchers;

        static BusySwitcher()
        {
            m_BusySwitchers = new List<BusySwitcher>();
        }

        public BusySwitcher(EditorConnection connection, DataContainerReference container)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            m_EditorConnection = connection;
            m_Container = container;
            m_Disposed = false;
            // A null connection is accepted; the increment then waits until a connection is
            // published.
            if (m_EditorConnection != null)
            {
                m_EditorConnection.CallEditorMember("AddOverallBusyCounter");
            }
            m_BusySwitchers.Add(this);
        }

        ~BusySwitcher()
        {
            Dispose(false);
        }

        public static void PublishEditorConnection(EditorConnection editorConnection, DataContainerReference container)
        {
            foreach (var switcher in m_BusySwitchers)
            {
                switcher.TrySettingEditorConnection(editorConnection, container);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The decrement runs only on an explicit Dispose, at most once, and is skipped when the
        /// editor is no longer running.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (! m_Disposed)
            {
                if (disposing)
                {
                    if (m_EditorConnection != null && m_EditorConnection.IsRunning)
                    {
                        m_EditorConnection.CallEditorMember("RemoveOverallBusyCounter");
                    }
                }
            }
            m_Disposed = true;
            m_BusySwitchers.Remove(this);
        }

        private bool TrySettingEditorConnection(EditorConnection editorConnection, DataContainerReference container)
        {
            if (editorConnection == null)
                throw new ArgumentNullException("editorConnection");

            if (container == null)
                throw new ArgumentNullException("container");

            if (m_EditorConnection != null)
                return false;

            // This is a reference comparison, so only switchers created with this same container
            // object take the connection.
            if (m_Container != container)
                return false;

            // After this, further publishes return false at the earlier null check, so each
            // switcher adds the counter at most once.
            m_EditorConnection = editorConnection;
            m_EditorConnection.CallEditorMember("AddOverallBusyCounter");
            
            return true;
        }
    }
}
