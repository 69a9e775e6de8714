// Stand-in of the native engine's object manager (see Engine.cs): finds the engine's objects by their ID in the
// sessions made (their data tables, contexts, the contexts' parameter sets, models, design sets and optimization goals).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.ObjectManager;
using Melviren.ComponentSystem;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("9a26c715-f389-4c37-bafe-906d346bedb9")]
    public class ObjectMgr : IObjectMgr
    {
        /// <summary>The object of the ID, or null; the sessions are searched from the last made (IDs are unique within a session).</summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public object GetObject(string id)
        {
            List<SessionMgr> sessions;
            lock (SessionMgr.Sessions) sessions = SessionMgr.Sessions.Select(s => s.Target as SessionMgr).Where(s => s != null).Reverse().ToList();
            DXDataTable table = sessions.SelectMany(s => s.Tables).FirstOrDefault(t => t.PersistentID == id);
            if (table != null) return table;
            foreach (DXContext context in sessions.SelectMany(s => s.Contexts))
            {
                if (context.ID == id) return context;
                if (context.ParameterSet?.ID == id) return context.ParameterSet;
                object found = ((MetaModelCollection)context.MetaModelManager.MetaModels).Items.FirstOrDefault(m => m.ID == id)
                    ?? (object)((DesignSetMgr)context.DesignSetManager).All.FirstOrDefault(d => d.ID == id)
                    ?? ((MetaModelCollection)context.MetaModelManager.MetaModels).Items.OfType<MetaModel>().Select(m => m.GoalByPersistentID(id)).FirstOrDefault(g => g != null);
                if (found != null) return found;
            }
            return null;
        }
        public IListCpp GetObjectsByType(string type) => throw Unused();
    }
}
